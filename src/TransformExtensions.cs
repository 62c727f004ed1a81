using UnityEngine;

/// <summary>
/// FindComponentInParents checks the transform's own GameObject, then walks the parents up to the
/// root and returns the first match, or null if none has one. GetOrAddComponent returns the
/// existing component or adds one. CalculateAngleTowardTarget gives the signed angle to a target in
/// the transform's local frame.
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// 부모 게임 오브젝트의 컴포넌트 반환
    /// </summary>
    public static T FindComponentInParents<T>(this Transform tr) where T : Component
    {
        var component = tr.gameObject.GetComponent<T>();
        if (component != null)
        {
            return component;
        }
        
        for (var trans = tr.gameObject.transform.parent; trans != null && component == null; trans = trans.parent)
        {
            component = trans.gameObject.GetComponent<T>();
        }
        
        return component;
    }

    public static T GetOrAddComponent<T>(this Component child) where T : Component
    {
        T result = child.GetComponent<T>();
        if (result == null)
        {
            result = child.gameObject.AddComponent<T>();
        }
        return result;
    }

    /// <summary>
    /// returns angle to a target position from a given transform.
    /// </summary>
    public static float CalculateAngleTowardTarget(this Transform transform, Vector3 targetPos)
    {
        Vector3 relativePosition = new Vector3(targetPos.x - transform.position.x, targetPos.y - transform.position.y, targetPos.z - transform.position.z);
        Vector3 localTargetPosition = transform.InverseTransformDirection(relativePosition);
        // Atan2(x, y) measures from the local up axis toward local right, ignoring local z. A
        // target straight along local up gives 0, along local right 90, and along local left -90.
        return Mathf.Atan2(localTargetPosition.x, localTargetPosition.y) * Mathf.Rad2Deg;
    }
}
