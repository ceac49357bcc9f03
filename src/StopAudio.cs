/*
 * Silences this object's audio each frame after mission failure or completion.
 */
using UnityEngine;

public class StopAudio : MonoBehaviour {
	void Update(){
		if (GUI_Controller.missionfailed || GUI_Controller.missioncomplete) {
			audio.Stop();
		}
	}
}
