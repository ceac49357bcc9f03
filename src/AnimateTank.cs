/*
 * Drives a ground enemy that hugs the terrain, closes in on Target and is destroyed after four
 * missile hits. Start resets the static flags TankDestroy and FirePosition, which other scripts
 * can read. Update moves the tank only while LvlFiveEnemy.TankActivate is set. OnTriggerEnter
 * counts colliders tagged "Missile"; from four hits on, Update shows the Fire object, raises
 * TankDestroy and adds one kill to DeathCounter and to the saved "Soldier" count.
 */
using UnityEngine;

public class AnimateTank : MonoBehaviour 
{
    public Transform myTransform;
    public Transform Target;
    private float distance;
	public static bool TankDestroy;
	public static bool FirePosition = false;
	private int MissileNumber;
	private bool countKill=true;
	private bool startSound;
	public GameObject Fire;
	
	void Start()
	{
		countKill = true;
		startSound=true;
		Fire.SetActive(false);
		MissileNumber = 0;
		FirePosition = false;
		TankDestroy = false;
		
	}

	
	private void Update()
    {
		// startSound makes this run once after start. The sound plays only when the saved level
		// is above 5.
		if(GUI_Controller.start && startSound){
			
			if(PlayerPrefs.GetInt ("level")>5){
			audio.Play();}
			startSound = false;
		}
		
		
		if(LvlFiveEnemy.TankActivate){
		Vector3 position = myTransform.position;
		// An eighth of the y scale is added to the sampled terrain height; a y scale of 4 puts the
		// tank 0.5 above the ground.
		float height = myTransform.localScale.y/8;//position of the floor
		myTransform.position = new Vector3(position.x,Terrain.activeTerrain.SampleHeight(position) + height,position.z);
			
        distance = (Target.position - myTransform.position).magnitude;
            
            if( distance > 5 )
            {
                Vector3 direction = Target.position - myTransform.position;
                // Zeroing y keeps the turn horizontal, so the tank never pitches toward a raised
                // target.
                direction.y = 0;
                myTransform.rotation = Quaternion.Slerp
                  (myTransform.rotation, 
                   Quaternion.LookRotation(direction), 0.5f * Time.deltaTime);
                myTransform.position += myTransform.forward * 1.0f * Time.deltaTime;
            }
			
			else{ 
				// Within 5 units the tank stops, and FirePosition stays true until Start runs
				// again.
				FirePosition = true;
			}
		}
		if(MissileNumber>=4){
			Fire.SetActive(true);
			TankDestroy=true;
			// countKill makes sure the kill is counted and saved only once.
			if(countKill){
			DeathCounter.DeadSoldier = DeathCounter.DeadSoldier+1;
			int count = PlayerPrefs.GetInt("Soldier");
			count = count +1;
			PlayerPrefs.SetInt("Soldier",count);
			audio.Stop ();
			countKill = false;
			}
		}
		
    }
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Missile"){
			MissileNumber += 1;
			Debug.Log(MissileNumber);
		}
	}
}
