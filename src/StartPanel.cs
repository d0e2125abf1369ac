/*
 * Forwards a start request to UIManager.StartGame.
 */
using UnityEngine;

public class StartPanel : MonoBehaviour {

    public void StartGame()
    {
        UIManager.Instance.StartGame();
    }
}
