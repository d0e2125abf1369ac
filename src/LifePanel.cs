/*
 * Holds a life count and sends each change to an AimSetter's SetScore; ReduceHealth has no lower
 * bound.
 */
using UnityEngine;

public class LifePanel : MonoBehaviour {

    public AimSetter LifeBoard;
    public int LifeNum=3;
    
    public void SetLife(int lifenum)
    {
        LifeNum = lifenum;
        LifeBoard.SetScore(LifeNum);
    }

    public void ReduceHealth()
    {
        LifeNum--;
        LifeBoard.SetScore(LifeNum);
    }
}
