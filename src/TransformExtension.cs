/*
 * Thin wrappers that look up a named child through GameObjectUtils.
 */
using UnityEngine;

public static class TransformExtension
{
    public static Transform FindChildByName(this Transform inTransform, string inName)
    {
        return GameObjectUtils.FindChildByName(inTransform, inName);
    }

    public static T GetChildComponent<T>(this Transform inTransform, string inName) where T : Component
    {
        Transform mTrans = GameObjectUtils.FindChildByName(inTransform, inName);
        // Returns the component of type T on the found child, as GetComponent does.
        return mTrans.GetComponent<T>();
    }
}
