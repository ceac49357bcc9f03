/*
 * Drives a stationary enemy soldier that idles until four seconds after the player's fire flag is
 * seen, then turns toward the player and shoots every frame. Bullet kills reported through the
 * shared hit state and missile collisions run the same once-only death steps, guarded by
 * animstatus.
 */
using UnityEngine;
using System.Collections;

public class Tower_Soldier : MonoBehaviour {
	public Vector3 scale ;
	public float originalWidth = 1024;
	public float originalHeight = 768;
	public GameObject Nozzle;
	public float rotationSpeed = 3;
	public Transform myTransform;	
	public Transform player;
	public bool death;
	public static bool triggerenter;
	bool attackstate;
	public AudioClip playersound;
	public AudioClip SoldierDeathSound;
	public GameObject MapIcon;
	public static string TransformName = string.Empty;
	bool animstatus=true;
	bool playersoundtest=true;

	void Start () {
		playersoundtest=true;
		triggerenter=false;
		attackstate=false;
		death=false;
		animstatus=true;
		// Static and shared, so it holds the name from whichever instance ran Start last.
		TransformName =myTransform.name;	
	}
	
	void Update (){		
		if(FPSInputController.firestatus)
			{
				// Started on every frame the flag is set, so attack begins 4 seconds after the
				// first; nothing here sets attackstate back to false.
				StartCoroutine (WaitAttack (4f));
			}
		if(Hit_Body.killedname==myTransform.name &&Hit_Body.bulletCount>=1&&animstatus==true)
			{
				if(PlayerPrefs.GetInt("sound")==2)
					{			
						audio.PlayOneShot(SoldierDeathSound);
					}			
				myTransform.animation.Play("Daying_on_belt");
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
	if(!death)
	  {
		if(attackstate==true)
		  {
			Vector3 targetVector = player.position - myTransform.position;	
			targetVector.y = 0;
			myTransform.rotation = Quaternion.Slerp( myTransform.rotation, Quaternion.LookRotation (targetVector), rotationSpeed * Time.deltaTime);	
			// The alert clip plays at most once, and only when the sound preference is 2.
			if(playersoundtest==true)
				{
					if(PlayerPrefs.GetInt("sound")==2)
						{
						    audio.PlayOneShot(playersound);
						}
					playersoundtest=false;
				}
		    myTransform.animation.Play("Fire_standing");				
			Nozzle.SetActive(true);		
			if(GUI_Controller.resume==true)
					{						
						// Per-frame damage while resume is set: 0.222 from the vest while it is
						// enabled and not below zero, else 0.111 from health, about 13.32 or 6.66
						// per second at 60 frames a second.
						if(PlayerPrefs.GetInt("vest")==1 && PlayerHealth.VestHealth >=0)
							{
								PlayerHealth.VestHealth=PlayerHealth.VestHealth-0.222f;
							}
						else
							{
								PlayerHealth.Health=PlayerHealth.Health-0.111f;
							}
					}
				}
			// Before attacking, the soldier only plays IDLE, as it never moves.
			if(attackstate==false)
			  {
				myTransform.animation.Play("IDLE");
			  }
		}
	}
	
	void OnGUI()
	{ 
		scale.x = Screen.width/originalWidth; 
		scale.y = Screen.height/originalHeight; 
		scale.z = 1;
		var svMat = GUI.matrix; 
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);	
		GUI.matrix = svMat;
	}
	
	void OnTriggerEnter(Collider col){
		if(col.tag=="Bullet")
		{
			Destroy(col.gameObject);
			// Sets the static flag shared by all instances, not a per-soldier one.
			triggerenter=true;	
		}				
	}
	
	void OnCollisionEnter (Collision collision) {
		if(collision.gameObject.tag=="Missile")
		  {
			Destroy(collision.gameObject);
			if(animstatus==true)
				{
					if(PlayerPrefs.GetInt("sound")==2)
						{			
							audio.PlayOneShot(SoldierDeathSound);
						}
					myTransform.animation.Play("Daying_on_belt");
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
	IEnumerator WaitAttack (float waitTime) {
		 yield return new WaitForSeconds (waitTime);
			 attackstate=true;
	}
}
