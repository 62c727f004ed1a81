/*
 * Forces the sibling Scrollbar's handle size to a fixed 0–1 value, reapplied each LateUpdate so
 * earlier changes that frame are overridden.
 */
using UnityEngine;
using UnityEngine.UI; // Requires this using statement to be added

public class ScrollBarSizeController : MonoBehaviour
{
    [Range(0.0f,1.0f)]
    public float size;

    private Scrollbar scrollbar;

    void Awake()
    {
        scrollbar = GetComponent<Scrollbar>();
    }
    void LateUpdate()
    {
        scrollbar.size = size;
    }
}
