using UnityEngine;

public static class GameObjectUtils
{
    /// <summary>
    /// Finds the named descendant at any depth, searching each level before the next; null when
    /// there is none.
    /// </summary>
    public static Transform FindChildByName(Transform inTransform, string inName)
    {
        foreach (Transform child in inTransform)
        {
            if (child.name == inName)
            {
                return child;
            }
        }
        foreach (Transform child in inTransform)
        {
            Transform found = FindChildByName(child, inName);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The object's hierarchy path, e.g. "Root/Panel/Button"; "null" for a missing object.
    /// </summary>
    public static string GetFullName(GameObject inGameObject)
    {
        if (inGameObject == null)
        {
            return "null";
        }
        Transform parent = inGameObject.transform.parent;
        return parent == null ? inGameObject.name : GetFullName(parent.gameObject) + "/" + inGameObject.name;
    }
}
