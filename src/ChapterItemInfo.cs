/*
 * Pairs a chapter ID with the GameData_mc chapter that ChapterWindow assigns to it.
 */
using UnityEngine;

public class ChapterItemInfo : MonoBehaviour
{
    public GameData_mc.Chapter chapter;

    public int ID;
}
