/*
 * Stores a count and shows each change through a ChancesSetter; ReduceChance has no floor, so 0
 * becomes -1.
 */
using UnityEngine;

public class TimePanel : MonoBehaviour {

    public ChancesSetter ChanceBoard;
    public int ChanceNum = 3;

    public void SetChance(int chancenum)
    {
        ChanceNum = chancenum;
        ChanceBoard.SetLife(ChanceNum);
    }

    public void ReduceChance()
    {
        ChanceNum--;
        ChanceBoard.SetLife(ChanceNum);
    }

}
