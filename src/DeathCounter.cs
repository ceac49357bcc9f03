/*
 * Sets a per-level kill target from the saved level and, once the shared kill count reaches it,
 * marks the mission complete after a level-specific delay. Awake resets DeadSoldier and chooses
 * KillEnemy, and FighterHeli is one script that raises DeadSoldier. Update compares the two each
 * frame and starts Wait, which sets missioncomplete only if the mission has not failed by the end
 * of the delay.
 */
using UnityEngine;
using System.Collections;

public class DeathCounter : MonoBehaviour {

	public static int KillEnemy;
    public static int DeadSoldier=0;
	// Use this for initialization
	void Awake () {
		DeadSoldier=0;
		// Levels outside 1 to 12 leave KillEnemy unchanged from its last value, and Update then
		// starts no Wait for them.
		if(PlayerPrefs.GetInt("level")==1)
		{
			KillEnemy=4;
		}
		else if (PlayerPrefs.GetInt("level")==2)
		{
			KillEnemy=10;
		}
		else if (PlayerPrefs.GetInt("level")==3)
		{
			KillEnemy=3;
		}
		else if (PlayerPrefs.GetInt("level")==4)
		{
			KillEnemy=1;
		}
		else if (PlayerPrefs.GetInt("level")==5)
		{
			KillEnemy=7;
		}
		else if (PlayerPrefs.GetInt("level")==6)
		{
			KillEnemy=1;
		}
		else if (PlayerPrefs.GetInt("level")==7)
		{
			KillEnemy=2;
		}
		else if (PlayerPrefs.GetInt("level")==8)
		{
			KillEnemy=4;
		}
		else if (PlayerPrefs.GetInt("level")==9)
		{
			KillEnemy=4;
		}
		else if (PlayerPrefs.GetInt("level")==10)
		{
			KillEnemy=6;
		}
		else if (PlayerPrefs.GetInt("level")==11)
		{
			KillEnemy=1;
		}
		else if (PlayerPrefs.GetInt("level")==12)
		{
			KillEnemy=2;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Holds once DeadSoldier reaches KillEnemy, also when it jumps past it; every frame it
		// holds, another Wait coroutine is started.
		if((DeadSoldier >= KillEnemy) )
		{
			if(PlayerPrefs.GetInt("level")==1)
			{
				StartCoroutine(Wait(4.0f));
			}
			else if (PlayerPrefs.GetInt("level")==2)
			{
				StartCoroutine(Wait(4.0f));
			}
			else if (PlayerPrefs.GetInt("level")==3)
			{
				// Level 3 waits 10 seconds and level 5 waits 20 before completion, against 4
				// seconds for most levels and 5 for level 10.
				StartCoroutine(Wait(10.0f));
			}
			else if (PlayerPrefs.GetInt("level")==4)
			{
				StartCoroutine(Wait(4.0f));
			}
			else if (PlayerPrefs.GetInt("level")==5)
			{
				StartCoroutine(Wait(20.0f));
			}
			else if (PlayerPrefs.GetInt("level")==6)
			{
				StartCoroutine(Wait(4.0f));
			}
			else if (PlayerPrefs.GetInt("level")==7)
			{
				StartCoroutine(Wait(4.0f));
			}
			else if (PlayerPrefs.GetInt("level")==8)
			{
				StartCoroutine(Wait(4.0f));
			}
			else if (PlayerPrefs.GetInt("level")==9)
			{
				StartCoroutine(Wait(4.0f));
			}
			else if (PlayerPrefs.GetInt("level")==10)
			{
				StartCoroutine(Wait(5.0f));
			}
			else if (PlayerPrefs.GetInt("level")==11)
			{
				StartCoroutine(Wait(4.0f));
			}
			else if (PlayerPrefs.GetInt("level")==12)
			{
				StartCoroutine(Wait(4.0f));
			}
		}
	}
	
	IEnumerator Wait(float waitTime) 
	{
		yield return new WaitForSeconds(waitTime);
		if(!GUI_Controller.missionfailed)
		{
			GUI_Controller.missioncomplete=true;
			GUI_Controller.missionfailed=false;
		}
	}
}
