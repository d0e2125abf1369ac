/*
 * Holds a global flag that Splash sets when a viewer-purchase query returns any purchases.
 */
using UnityEngine;
using Assets.Scripts;
public class csGameSettings{
    public static bool itemsNotDelivered = false;
}
