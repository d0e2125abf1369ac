using UnityEngine;

public class rotate : MonoBehaviour {

    public float rotateSpeed = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns rotateSpeed degrees every frame, so the speed depends on frame rate.
        transform.Rotate(0, 0, rotateSpeed);
	}
}
