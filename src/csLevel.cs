using UnityEngine;

public class csLevel : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        UIManager.Instance.StartGame();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
