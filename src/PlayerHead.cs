using UnityEngine;

public class PlayerHead : MonoBehaviour {
	
	public Transform m_Target;

    private Transform thisT;

    // Use this for initialization
	void Awake () {
        thisT = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
        // The target's world rotation becomes this local rotation, so the parent's rotation still
        // applies on top.
        thisT.localRotation = m_Target.rotation;
	}
}
