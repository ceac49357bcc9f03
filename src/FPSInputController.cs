using UnityEngine;

/// <summary>
/// Flags the player's first shot of the mission; the soldiers start their attack once it is set.
/// </summary>
public class FPSInputController : MonoBehaviour {

	// Static, so Start clears it on each scene load; it stays set until the next load.
	public static bool firestatus;

	void Start () {
		firestatus = false;
	}

	void Update () {
		if(GUI_Controller.start && Input.GetMouseButtonDown(0))
		{
			firestatus = true;
		}
	}
}
