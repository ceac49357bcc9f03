/*
 * Aims a turret and applies its fire damage from static flags: it turns toward AnimCam2 or Player,
 * and while LvlSixFirePosition holds and the tank is intact it shows Firing and drains vest or
 * health each frame.
 */
using UnityEngine;

public class Turrent : MonoBehaviour {
	public Transform AnimCam2;
	public Transform myTransform;
	public Transform Player;
	public GameObject Firing;
	
	void Start () {
		Firing.SetActive (false);	
	}
	
	void Update () {	
		if(AnimateTank.FirePosition)
		  {
			Vector3 targetVector = AnimCam2.position - myTransform.position;		
			// The negated vector turns the transform's back toward the target; 0.5 times deltaTime
			// keeps the turn slow.
			myTransform.rotation = Quaternion.Slerp( myTransform.rotation, Quaternion.LookRotation (-targetVector), 0.5f* Time.deltaTime);
		  }
		if(LvlSixController.TankFirePosition)
		  {
			Vector3 targetVector = Player.position - myTransform.position;		
			myTransform.rotation = Quaternion.Slerp( myTransform.rotation, Quaternion.LookRotation (-targetVector), 0.5f* Time.deltaTime);
		  }
		if(LvlSixController.LvlSixFirePosition==true && AnimateTank.TankDestroy==false)
		  {
			Firing.SetActive (true);	
			if(GUI_Controller.resume==true)
				{
					if(PlayerPrefs.GetInt("vest")==1 && PlayerHealth.VestHealth >=0)
						{
							PlayerHealth.VestHealth=PlayerHealth.VestHealth-2.664f;
						}
					else
						{
							PlayerHealth.Health=PlayerHealth.Health-1.332f;
						}
				}
			}
		if(AnimateTank.TankDestroy==true)
		  {
			Firing.SetActive (false);	
		  }
	}
}
