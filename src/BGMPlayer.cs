/*
 * After WaitTime seconds, loops the "BGM" clip at the loudness volume through the sibling
 * xmAudioCtrl when PlayerOnStart is set, and publishes itself as instance.
 */
using UnityEngine;
using System.Collections;

public class BGMPlayer : MonoBehaviour {
	
	public xmAudioCtrl m_audioCtrl;
	
	public static BGMPlayer instance;

	public bool PlayerOnStart = true;
	
	public float WaitTime = 2;
	
	public float loudness = 0.45f;

	IEnumerator Start(){
		instance = this;
		if (PlayerOnStart) {
			m_audioCtrl = this.GetComponent<xmAudioCtrl>();
			
			yield return new WaitForSeconds(WaitTime);
			
			m_audioCtrl.PlaySoundWithVol("BGM", loudness, true);
		} else {
			yield return null;
		}
	}
}
