// Stand-in for HedgehogTeam EasyTouch: gestures raised by the host (no touch screen here); not the vendor's code.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 position;
        public GameObject pickedObject;
        public GameObject pickedUIElement;
        public bool isOverGui;
        public GameObject GetCurrentFirstPickedUIElement(bool isTwoFinger = false) => pickedUIElement;
    }

    public class EasyTouch : MonoBehaviour
    {
        public delegate void TouchDownHandler(Gesture gesture);
        public delegate void TouchUpHandler(Gesture gesture);
        public delegate void OverUIElementHandler(Gesture gesture);
        public delegate void UIElementTouchUpHandler(Gesture gesture);
        public static event TouchDownHandler On_TouchDown;
        public static event TouchUpHandler On_TouchUp;
        public static event OverUIElementHandler On_OverUIElement;
        public static event UIElementTouchUpHandler On_UIElementTouchUp;

        static bool uiCompatibility = true;
        public static void SetUICompatibily(bool value) => uiCompatibility = value;

        // Host side: a finger goes down at a screen position over the given scene object and/or UI element.
        public static Gesture RaiseTouchDown(Vector2 position, GameObject pickedObject = null, GameObject pickedUIElement = null)
        {
            var g = new Gesture { position = position, pickedObject = pickedObject, pickedUIElement = pickedUIElement, isOverGui = pickedUIElement != null };
            if (g.isOverGui) On_OverUIElement?.Invoke(g);
            if (!g.isOverGui || uiCompatibility) On_TouchDown?.Invoke(g);
            return g;
        }

        // Host side: the finger of a touch goes up, possibly after moving.
        public static void RaiseTouchUp(Gesture g, Vector2 position)
        {
            g.position = position;
            if (g.isOverGui) On_UIElementTouchUp?.Invoke(g);
            if (!g.isOverGui || uiCompatibility) On_TouchUp?.Invoke(g);
        }

        // Host side: a tap (down then up at one place).
        public static void RaiseTap(Vector2 position, GameObject pickedObject = null, GameObject pickedUIElement = null)
            => RaiseTouchUp(RaiseTouchDown(position, pickedObject, pickedUIElement), position);

        // Host side: drags the element by its QuickDrag (if enabled) from one screen position to another through the given points.
        public static bool RaiseDrag(GameObject element, Vector2 from, Vector2 to, int steps = 3)
        {
            var qd = element != null ? element.GetComponent<QuickDrag>() : null;
            if (qd == null || !qd.isActiveAndEnabled) return false;
            var g = new Gesture { position = from, pickedObject = element, pickedUIElement = element, isOverGui = element.GetComponent<RectTransform>() != null };
            qd.onDragStart.Invoke(g);
            for (int i = 1; i <= Math.Max(1, steps); i++)
            {
                g.position = Vector2.Lerp(from, to, (float)i / Math.Max(1, steps));
                qd.onDrag.Invoke(g);
            }
            qd.onDragEnd.Invoke(g);
            return true;
        }
    }

    public class QuickDrag : MonoBehaviour
    {
        [Serializable] public class OnDragStart : UnityEvent<Gesture> { }
        [Serializable] public class OnDrag : UnityEvent<Gesture> { }
        [Serializable] public class OnDragEnd : UnityEvent<Gesture> { }
        public OnDragStart onDragStart = new OnDragStart();
        public OnDrag onDrag = new OnDrag();
        public OnDragEnd onDragEnd = new OnDragEnd();
    }
}
