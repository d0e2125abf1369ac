/*
 * Holds a shelf's score and a passed-front flag, which is cleared at Start.
 */
using UnityEngine;

public class Shelf : MonoBehaviour {

    public int score;
    public bool hasPassedFront;

    void Start () {
		hasPassedFront = false;
    }
}
