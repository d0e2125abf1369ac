/*
 * Stores the level number and forwards it to its LevelSetter for display.
 */
using UnityEngine;

public class LevelPanel : MonoBehaviour {

    public LevelSetter LevelBoard;
    public int LevelNum = 3;

    public void SetLevel(int levelnum)
    {
        LevelNum = levelnum;
        LevelBoard.SetLevel(levelnum);
    }

}
