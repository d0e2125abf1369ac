/*
 * Holds a chance count and pushes each change to its ChancesSetter; ReduceChance has no lower
 * limit, so 0 becomes -1.
 */
using UnityEngine;

public class ChancePanel : MonoBehaviour {

    public ChancesSetter ChanceBoard;
    public int ChanceNum=3;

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
