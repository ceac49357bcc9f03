/*
 * Sets FirePos when an Enemy-tagged collider enters while HeliDistroy is 0, and Awake clears it
 * first.
 */
using UnityEngine;

public class FighterHeliFirePosition : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		PlayerPrefs.SetInt("FirePos", 0);
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Enemy" && PlayerPrefs.GetInt("HeliDistroy") ==0)
		{
			PlayerPrefs.SetInt("FirePos", 1);
		}
	}
}
