/*
 * Moves the object along x from the Horizontal axis, scaled by speed and frame time.
 */
using UnityEngine;

public class PlayerMoving : MonoBehaviour {

	public float speed = 10.0F;

    Transform thisT;
	Vector3 joyAndPcMovedir;

	void Awake()
	{
		thisT = gameObject.transform;
	}

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () 
	{
		joyAndPcMovedir = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		
		// The combined input vector must exceed 0.5 as a dead zone, and then only its x part is
		// used.
		if(joyAndPcMovedir.magnitude > 0.5f)
        {
			joyAndPcMovedir = new Vector3(joyAndPcMovedir.x, 0, 0);
			thisT.position += joyAndPcMovedir * speed * Time.deltaTime;
		}
    }
}
