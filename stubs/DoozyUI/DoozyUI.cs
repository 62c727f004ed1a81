// Stand-in for DoozyUI's UIElement and UIManager: elements shown and hidden at once, by reference or by name and category; not the vendor's code.
using UnityEngine;

namespace DoozyUI
{
    public class UIElement : MonoBehaviour
    {
        [System.Serializable] public class Move { public bool enabled; public Vector3 customPosition; }
        [System.Serializable] public class Anim { public Move move = new Move(); }

        public string elementName = "";
        public string elementCategory = "";
        public bool isVisible = true;
        public bool useCustomStartAnchoredPosition;
        public Vector3 customStartAnchoredPosition;
        public Anim inAnimations = new Anim();
        public Anim outAnimations = new Anim();
        Vector3? startAnchoredPosition;

        RectTransform Rect => transform as RectTransform;
        Vector3 StartPosition => useCustomStartAnchoredPosition ? customStartAnchoredPosition : startAnchoredPosition ?? (Rect != null ? Rect.anchoredPosition3D : Vector3.zero);

        void Awake() { if (Rect != null) startAnchoredPosition = Rect.anchoredPosition3D; }

        public void Show(bool instantAction)
        {
            gameObject.SetActive(true);
            if (Rect != null) Rect.anchoredPosition3D = StartPosition;
            isVisible = true;
        }

        public void Hide(bool instantAction, bool shouldDisable = true)
        {
            if (Rect != null && outAnimations.move.enabled) Rect.anchoredPosition3D = outAnimations.move.customPosition;
            isVisible = false;
            if (shouldDisable) gameObject.SetActive(false);
        }
    }

    public static class UIManager
    {
        public static void ShowUiElement(string elementName, string elementCategory = "")
        {
            foreach (var e in Object.FindObjectsOfType<UIElement>(true))
                if (e.elementName == elementName && e.elementCategory == elementCategory) e.Show(false);
        }

        public static void HideUiElement(string elementName, string elementCategory = "", bool instantAction = false, bool shouldDisable = true)
        {
            foreach (var e in Object.FindObjectsOfType<UIElement>(true))
                if (e.elementName == elementName && e.elementCategory == elementCategory) e.Hide(instantAction, shouldDisable);
        }
    }
}
