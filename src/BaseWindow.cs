/*
 * Base UI window: showing one marks the game as in-UI and activates its object, while hiding only
 * deactivates it.
 */
using UnityEngine;

public class BaseWindow : MonoBehaviour {

	public BaseWindow()
    {
	}
	
	public virtual void Show()
    {
        GameData_mc.g_gameState = GameData_mc.GameState.InUI;
		gameObject.SetActive(true);
	}

	public virtual void Hide()
    {
		gameObject.SetActive(false);
	}

	public virtual void BackPress()
    {
	}
}
