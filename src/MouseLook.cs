/*
 * Rotates this transform from mouse movement each frame around yaw, pitch or both, depending on
 * axes. Pitch is accumulated in rotationY and clamped to minimumY..maximumY, while yaw is added to
 * the current local rotation.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}

	public RotationAxes axes;

	public float sensitivityX = 8f;

	public float sensitivityY = 8f;

	public float minimumX = -360f;

	public float maximumX = 360f;

	public float minimumY = -60f;

	public float maximumY = 60f;

	private float rotationY;

	private void Update()
	{
		if (this.axes == RotationAxes.MouseXAndY)
		{
			float rotationX = base.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * this.sensitivityX;
			// Pitch lives in its own field instead of being read back from localEulerAngles, which
			// reports angles in 0..360, so -10 would come back as 350 and break the clamp.
			this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
			this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
			// The pitch is negated, so positive Mouse Y input gives a negative x rotation.
			base.transform.localEulerAngles = new Vector3(-this.rotationY, rotationX, 0f);
		}
		else if (this.axes == RotationAxes.MouseX)
		{
			base.transform.Rotate(0f, Input.GetAxis("Mouse X") * this.sensitivityX, 0f);
		}
		else
		{
			this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
			this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
			base.transform.localEulerAngles = new Vector3(-this.rotationY, base.transform.localEulerAngles.y, 0f);
		}
	}

	private void Start()
	{
		// Freezing physics rotation stops a Rigidbody from turning the object against the
		// mouse-set orientation.
		if (base.GetComponent<Rigidbody>())
		{
			base.GetComponent<Rigidbody>().freezeRotation = true;
		}
	}
}
