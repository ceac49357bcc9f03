/*
 * Spins the blades and plays their sound once the game starts, then stops the sound when the
 * HeliDistroy flag is set and, five seconds later, stops the spin.
 */
using UnityEngine;
using System.Collections;

public class FHeliBlades : MonoBehaviour {

	bool helidrop;
	bool startSound;
	// Use this for initialization
	void Start () {
		startSound=true;
		helidrop=false;
	}
	
	// Update is called once per frame
	void Update () {

		if (GUI_Controller.start && startSound)
		{
			audio.Play();
			startSound=false;
		}
		if(!helidrop)
		{
			transform.Rotate(0, 500 * Time.deltaTime, 0);
		}
		if(PlayerPrefs.GetInt("HeliDistroy")==1)
		{
			audio.Stop();
			StartCoroutine(Wait());
		}
    }
    IEnumerator Wait() 
	{
		yield return new WaitForSeconds(5.0f);
		helidrop=true;
	}
}
