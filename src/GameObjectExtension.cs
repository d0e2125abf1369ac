using UnityEngine;

public static class GameObjectExtension
{
    /// <summary>
    /// Sets the object and all of its children active or inactive.
    /// </summary>
    public static void _SetActiveRecursively(this GameObject inGameObject, bool inActive)
    {
        inGameObject.SetActiveRecursively(inActive);
    }
}
