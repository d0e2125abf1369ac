/*
 * When a football leaves the back trigger after passing the shelf front, the shelf's score is
 * added through both GameManger_garnodex and AddScoreManager.
 */
using UnityEngine;
using System;

public class ShelfTriggerBack : MonoBehaviour {
    public Shelf shelf;

    void OnTriggerExit(Collider ote)
    {
		if(ote.tag.Equals("Football") && shelf.hasPassedFront)
		{
			// Clearing the flag first keeps one pass from scoring twice.
			shelf.hasPassedFront = false;
			GameManger_garnodex.m_Instance.AddScore(shelf.score);
			AddScoreManager.m_Instance.AddScore(shelf.score, transform.position);
		}
    }
}
