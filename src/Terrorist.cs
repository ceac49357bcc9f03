/*
 * Drives an enemy soldier that patrols a loop of waypoints on the terrain. A short delay after the
 * player's fire flag is seen, it runs to FinalTarget and shoots the player. Update snaps height to
 * the terrain, checks for a bullet kill, then runs either the attack branch or the patrol branch
 * picked by number. The death steps shared with OnCollisionEnter run once, guarded by animstatus.
 */
using UnityEngine;
using System.Collections;

public class Terrorist : MonoBehaviour{	
	public Vector3 scale ;
	public float originalWidth = 1024;
	public float originalHeight = 768;
	public Transform starttarget;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform FinalTarget;
	public float rotationSpeed = 3;
	public float movespeed=6;
	public Transform myTransform;	
	public Transform player;
	float distance;
	float distance1;
	float distance2;
	float distance3;
	float distance4;
	float FinalDistance;
	/// <summary>
	/// Patrol step: 0 uses starttar only, 1 heads to target2, 2 to target3, 3 to target4, 4 back to
	/// starttarget, after which Waitone sets 1 again.
	/// </summary>
	public float number;
	public bool death;
	public bool starttar=true;	
	public static bool triggerenter;
	bool attackstate;
	public AudioClip playersound;
	public AudioClip SoldierDeathSound;
	public GameObject MapIcon;
	public GameObject Nozzle;
	public static string AttackingTransformName = string.Empty;
	bool animstatus=true;
	bool playersoundtest=true;
	public bool LandPath=true;

	void Start () {
		playersoundtest=true;
		triggerenter=false;
		attackstate=false;
		death=false;
		animstatus=true;
		// Static, so with several instances it ends up holding the name of whichever ran Start
		// last.
		AttackingTransformName =myTransform.name;	
	}
	
	void Update (){
		if(LandPath)
	    	{
				Vector3 position = myTransform.position;
				// Lifts the pivot in proportion to scale: a localScale.y of 1 puts it about 0.102
				// above the sampled terrain height.
				float height = myTransform.localScale.y / 9.78f;
				
				myTransform.position =  new Vector3 (position.x, Terrain.activeTerrain.SampleHeight (position) + height, position.z);
			}
		// Every frame the fire flag is set starts another WaitAttack, so attack begins 0.3 seconds
		// after the first such frame; nothing in this class sets attackstate back to false.
		if(FPSInputController.firestatus)
			{
				StartCoroutine (WaitAttack (0.3f));
			}
		// A bullet kill counts only when the shared hit report names this object and at least one
		// bullet landed; animstatus makes the death block run once.
		if(Hit_Body.killedname==myTransform.name &&Hit_Body.bulletCount>=1&&animstatus==true)
			{
				if(PlayerPrefs.GetInt("sound")==2)
					{			
						audio.PlayOneShot(SoldierDeathSound);
					}			
				myTransform.animation.Play("Death");
				Nozzle.SetActive(false);
				death=true;
				// Keeps a running soldier kill total in player preferences.
				int count=PlayerPrefs.GetInt("Soldier");
				count=count+1;
				PlayerPrefs.SetInt("Soldier",count);
				// Clearing the shared bulletCount stops the same hit report from triggering again.
				Hit_Body.bulletCount=0;
				collider.enabled=false;
				DeathCounter.DeadSoldier=DeathCounter.DeadSoldier+1;
				MapIcon.SetActive (false);
				animstatus=false;
				}
	if(!death)
	  {
		if(attackstate==true)
		  {
			// Attack phase: run to FinalTarget at a fixed 5 units a second, not movespeed, then
			// hold there and shoot.
			FinalDistance = (FinalTarget.position- myTransform.position).magnitude;		
			if (FinalDistance > 0.6f) {
				 myTransform.animation.Play ("Run");
				 Vector3 targetVector = FinalTarget.position - myTransform.position;	
				 // Zeroing y keeps the turn horizontal so the soldier never tilts toward targets
				 // above or below.
				 targetVector.y = 0;
				 // With rotationSpeed 3 at 60 frames a second, each frame covers 5 percent of the
				 // remaining angle.
				 myTransform.rotation = Quaternion.Slerp( myTransform.rotation, Quaternion.LookRotation (targetVector), rotationSpeed * Time.deltaTime);		
				 myTransform.position += myTransform.forward * 5f * Time.deltaTime;
				}
			if (FinalDistance <= 0.6f) {
				Vector3 targetVector = player.position - myTransform.position;	
				targetVector.y = 0;
				myTransform.rotation = Quaternion.Slerp( myTransform.rotation, Quaternion.LookRotation (targetVector), rotationSpeed * Time.deltaTime);	
				// The alert clip plays at most once per soldier, and only when the sound
				// preference is 2.
				if(playersoundtest==true)
					{
						if(PlayerPrefs.GetInt("sound")==2)
							{
							    audio.PlayOneShot(playersound);
							}
						playersoundtest=false;
					}
			    myTransform.animation.Play("Shot_Rifle");				
				Nozzle.SetActive(true);		
				if(GUI_Controller.resume==true)
					{						
						// Damage while resume is set goes to the vest while it is enabled and not
						// below zero, else to health, once per frame; at 60 frames a second that
						// is about 23.4 vest or 11.94 health per second.
						if(PlayerPrefs.GetInt("vest")==1 && PlayerHealth.VestHealth >=0)
							{
								PlayerHealth.VestHealth=PlayerHealth.VestHealth-0.39f;
							}
						else
							{
								PlayerHealth.Health=PlayerHealth.Health-0.199f;
							}
					}
				}
			}
		
		// Patrol phase, stepped by starttar and number; arrival means a distance under 0.6.
		if(attackstate==false)
		  {
		   if(starttar==true)
				{
					distance = (starttarget.position- myTransform.position).magnitude;		
					if (distance > 0.6f) 
						{
							 myTransform.animation.Play ("Walk");
							 Vector3 targetVector = starttarget.position - myTransform.position;
							 targetVector.y = 0;
							 myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetVector), rotationSpeed * Time.deltaTime);	
							 myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
						}
					if (distance <0.6f) 
						{		    
							myTransform.animation.Play("Idle");
							// Clearing starttar stops this block, and Waitone moves the patrol to
							// target2 after 3 seconds.
							starttar=false;
							StartCoroutine (Waitone (3));
						}
				}
	  if (number == 1) {
          distance1 = (target2.position - myTransform.position).magnitude;
          if (distance1 > 0.6f)
          {
              myTransform.animation.Play("Walk");
              Vector3 targetVector = target2.position - myTransform.position;
              targetVector.y = 0;
              myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetVector), rotationSpeed * Time.deltaTime);
              myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
          }
          if (distance1 < 0.6f)
          {
              myTransform.animation.Play("Looking_Around");
              // Started again on each frame spent at the waypoint; after 3 seconds number becomes
              // 2 and the soldier walks on.
              StartCoroutine(Waittwo(3));
          }
      }
      if (number == 2)
          {
          distance2 = (target3.position - myTransform.position).magnitude;
          if (distance2 > 0.6f)
          {
              myTransform.animation.Play("Walk");
              Vector3 targetVector = target3.position - myTransform.position;
              targetVector.y = 0;
              myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetVector), rotationSpeed * Time.deltaTime);
              myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
          }
          if (distance2 < 0.6f)
          {
              myTransform.animation.Play("Idle");
              StartCoroutine(Waitthree(2));
          }
      }

      if (number == 3)
          {
          distance3 = (target4.position - myTransform.position).magnitude;
          if (distance3 > 0.6f)
          {
              myTransform.animation.Play("Walk");
              Vector3 targetVector = target4.position - myTransform.position;
              targetVector.y = 0;
              myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetVector), rotationSpeed * Time.deltaTime);
              myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
          }
          if (distance3 < 0.6f)
          {
              myTransform.animation.Play("Idle");
              StartCoroutine(Waitfour(2));
          }
      }
      if (number == 4)
          {
          distance4 = (starttarget.position - myTransform.position).magnitude;
          if (distance4 > 0.6f)
          {
              myTransform.animation.Play("Walk");
              Vector3 targetVector = starttarget.position - myTransform.position;
              targetVector.y = 0;
              myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetVector), rotationSpeed * Time.deltaTime);
              myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
          }
          if (distance4 < 0.6f)
          {
              myTransform.animation.Play("Idle");
              StartCoroutine(Waitone(3));
          }
      }
		}
		}	
	}
	
	void OnGUI()
	{ 
		// Scale is recomputed each GUI pass from the current screen against the reference size;
		// with the 1024 by 768 defaults, a 2048 by 1536 screen gives 2 on both axes.
		scale.x = Screen.width/originalWidth; 
		scale.y = Screen.height/originalHeight; 
		scale.z = 1;
		var svMat = GUI.matrix; 
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);	
		GUI.matrix = svMat;
	}	

	void OnCollisionEnter (Collision collision) {
		// A missile kills outright with the same once-only death steps as a bullet kill; a
		// colliding bullet is just destroyed.
		if(collision.gameObject.tag=="Missile")
		  {
			Destroy(collision.gameObject);
			if(animstatus==true)
				{
					if(PlayerPrefs.GetInt("sound")==2)
						{			
							audio.PlayOneShot(SoldierDeathSound);
						}
					myTransform.animation.Play("Death");
					Nozzle.SetActive(false);
					death=true;
					int count=PlayerPrefs.GetInt("Soldier");
					count=count+1;
					PlayerPrefs.SetInt("Soldier",count);
					Hit_Body.bulletCount=0;
					collider.enabled=false;
					DeathCounter.DeadSoldier=DeathCounter.DeadSoldier+1;
					MapIcon.SetActive (false);
					animstatus=false;
				}		
			}
	  else if(collision.gameObject.tag=="Bullet")
		{
			Destroy(collision.gameObject);
		}
	}
	
	/// <summary>
	/// Each of these coroutines sets number to its step after the delay, which Update reads to pick
	/// the next waypoint.
	/// </summary>
	IEnumerator Waitone (float waitTime) {
		 yield return new WaitForSeconds (waitTime);
			 number = 1;
	}
	
	IEnumerator Waittwo (float waitTime) {
		 yield return new WaitForSeconds (waitTime);
			 number = 2;
	}
	
	IEnumerator Waitthree (float waitTime) {
		 yield return new WaitForSeconds (waitTime);
			 number = 3;
	}
	
	IEnumerator Waitfour (float waitTime) {
		 yield return new WaitForSeconds (waitTime);
			 number = 4;
	}
	
	IEnumerator WaitAttack (float waitTime) {
		 yield return new WaitForSeconds (waitTime);
			 attackstate=true;
	}
}
