/*
 * Faces Tank each frame and stops its audio after mission completion.
 */
using UnityEngine;

public class CameraLook : MonoBehaviour
{
	public Transform Tank;

	
	void  Update ()
	{
		transform.LookAt (Tank);
		if (GUI_Controller.missioncomplete)
		{
			audio.Stop();
		}
	}
}
