/*
 * Fades a full-screen sprite from opaque to transparent starting half a second after start, and
 * Restart ramps it back to opaque; the instance is kept statically so other scripts can call
 * Restart.
 */
using UnityEngine;

public class Cover : MonoBehaviour {

	public static Cover	 m_Instance;
	public SpriteRenderer cover;
	private Color color;
	private float i;
	private bool isFading;
	private bool isRestart;

	void Awake(){
		m_Instance = this;
	}

	// Use this for initialization
	void Start () {
		color = cover.color;
		i = 1;
		isFading = false;
		isRestart = false;
		Invoke ("Fading", 0.5f);
	}

	public void Restart()
	{
		isRestart = true;
		i = 0;
	}

	private void Fading()
	{
		isFading = true;
	}

	// Update is called once per frame
	void Update () {
		if (isFading) {
			// At two units per second, a fade from alpha 1 drops below zero after about half a
			// second.
			i -= 2 * Time.deltaTime;
			color.a = i;
			cover.color = color;
			if (i < 0) {
				isFading = false;
			}
		}
		if (isRestart) {
			i += 5 * Time.deltaTime;
			color.a = i;
			cover.color = color;
			if (i > 1) {
				isRestart = false;
			}
		}
	}
}
