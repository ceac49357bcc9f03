/*
 * Flies the helicopter along x after start and, while FirePos is set, drains the player's vest or
 * health each frame. A missile hit sets HeliDistroy, adds a kill and a Soldier step, and clears
 * FirePos, after which Update drops it in flames.
 */
using UnityEngine;

public class FighterHeli : MonoBehaviour {

	public GameObject Fire;
	bool destroyed;

	
	void Awake ()
	{
		Fire.SetActive(false);
		rigidbody.useGravity = false;
		PlayerPrefs.SetInt("HeliDistroy", 0);
	}
	
	void Update () 
	{
		if(PlayerPrefs.GetInt("HeliDistroy") ==0)
		{
			if(PlayerPrefs.GetInt("FirePos")==1 && PlayerPrefs.GetInt("level")!=10 && GUI_Controller.resume)
			{
				// The vest keeps taking hits while VestHealth is zero or above, so 1.0 drops to
				// -1.56 before health is touched.
				if(PlayerPrefs.GetInt("vest")==1 && PlayerHealth.VestHealth >=0.0f)
				{
					PlayerHealth.VestHealth-=2.56f;

				}
				else
				{
					PlayerHealth.Health-=2.22f;
				}
			}

			if (GUI_Controller.start)
			{
				Vector3 temppos= transform.position;
				temppos.x+=0.5f;
				transform.position = temppos;
			}
		}

		if(PlayerPrefs.GetInt("HeliDistroy")==1)
		{
			rigidbody.useGravity = true;
			Fire.SetActive(true);	
			audio.Stop();

		}
	
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(other.collider.tag == "Missile" && !destroyed)
		{
			destroyed = true;	// a later missile on the falling helicopter counts no second kill
			PlayerPrefs.SetInt("HeliDistroy", 1);
			DeathCounter.DeadSoldier++;
			int forsoldier=PlayerPrefs.GetInt("Soldier");
			forsoldier++;
			PlayerPrefs.SetInt("Soldier",forsoldier);
			Destroy(other.gameObject);
			PlayerPrefs.SetInt("FirePos", 0);
		}
	}
}
