/*
 * Plays this object's sound once the game starts and, when struck, spawns an explosion, shows fire
 * and stops the sound.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	public GameObject explosion;
	public GameObject Fire;
	bool startSound;
	
	public static bool MissileDestroy=false;
	// Use this for initialization
	void Start () {
		startSound=true;
		MissileDestroy=false;
		Fire.SetActive(false);
	}

	void OnTriggerEnter(Collider other)
	{
		// A bullet triggers the blast only once Heli_Hit.bullethit reaches 4, while a missile
		// needs no count and also raises MissileDestroy.
		if(other.gameObject.tag == "Bullet" && Heli_Hit.bullethit >= 4)
		{
		Instantiate(explosion, transform.position, Quaternion.identity);
			Fire.SetActive(true);
			audio.Stop();
		}	
		if(other.gameObject.tag == "Missile")
		{
			Instantiate(explosion, transform.position, Quaternion.identity);
			Fire.SetActive(true);
			MissileDestroy=true;
			audio.Stop();
		}
	}

	void Update () 
	{
	   if (GUI_Controller.start && startSound)
	   {
	       audio.Play();
		   startSound=false;
	   }
	}
}
