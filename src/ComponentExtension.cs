/*
 * Joins the owner's full name from GameObjectUtils with the component's type name, or "Invalid
 * Component" when the component is null or destroyed.
 */
using UnityEngine;

public static class ComponentExtension
{
    public static string GetFullName(this Component inComponent)
    {
        return GameObjectUtils.GetFullName(inComponent ? inComponent.gameObject : null) + ", " + (inComponent ? inComponent.GetType().Name : "Invalid Component");
    }
}
