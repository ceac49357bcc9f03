/*
 * Resets the stored Soldier value to 1 on load. Once another script raises it to 4, it shows the
 * animated helicopter and its camera, stores GUIDisable as 1 and hides the game HUD.
 */
using UnityEngine;

public class HeliScheduler : MonoBehaviour {
	
	public GameObject AnimHeli;
	public GameObject AnimationCamera;
	
	void Awake()
	{
		PlayerPrefs.SetInt("Soldier", 1);
	}
	
	void Update () {	
		
		if(PlayerPrefs.GetInt("Soldier") == 4)
		{
			AnimHeli.SetActive(true);
			AnimationCamera.SetActive(true);	
			PlayerPrefs.SetInt("GUIDisable",1);
			GUI_Controller.gamegui = false;
		}
	}
}
