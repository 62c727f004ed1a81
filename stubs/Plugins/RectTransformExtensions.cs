// Stand-in for the common RectTransform helper extensions (rectTransform(), Get/Set Width, Height, Size); not any vendor's code.
using UnityEngine;

public static class RectTransformExtensions
{
    public static RectTransform rectTransform(this Component component) => component.transform as RectTransform;
    public static float GetWidth(this RectTransform rt) => rt.rect.width;
    public static float GetHeight(this RectTransform rt) => rt.rect.height;
    public static Vector2 GetSize(this RectTransform rt) => rt.rect.size;
    public static void SetWidth(this RectTransform rt, float width) => rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
    public static void SetHeight(this RectTransform rt, float height) => rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    public static void SetSize(this RectTransform rt, Vector2 size) { rt.SetWidth(size.x); rt.SetHeight(size.y); }
}
