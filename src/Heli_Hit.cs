/*
 * Turns the helicopter's gunner toward the player and starts his firing once HeliMove.PioletFire
 * is set. The helicopter falls, the dead-soldier count rises and firing stops when either a
 * missile sets Explosion.MissileDestroy or the fourth bullet hits the collider named by
 * HeliMove.transformname. countKill keeps this from happening twice.
 */
using UnityEngine;

public class Heli_Hit : AS_BulletHiter {

	public static int bullethit = 0;	
	bool countKill;	
	public static bool HeliExplode;
	public static string killedname = string.Empty;
	public Transform EnemyInHeli;
	public Transform player;
	public GameObject EnemyNav;
	public GameObject HeliShoot;
	
	void Start () 
	{		
		countKill = true;
		HeliExplode=false;
		// The statics are reset here because they keep their values across scene loads.
		bullethit = 0;		
		killedname = string.Empty;		
	}
	
	void Update () 
	{
		Vector3 targetDir = player.position - EnemyInHeli.position;
		// Zeroing y limits the turn to yaw, so the gunner never tilts toward a player above or
		// below him.
		targetDir.y = 0;
		EnemyInHeli.rotation = Quaternion.Slerp(EnemyInHeli.rotation, Quaternion.LookRotation(targetDir), 5 * Time.deltaTime);
		
		
		if(HeliMove.PioletFire == true)
		{
			EnemyInHeli.animation.Play("Fire_squat");
			HeliShoot.SetActive(true);
		}
		
		// countKill makes the kill count once, whether a missile or the fourth bullet brought the
		// helicopter down first.
		if(Explosion.MissileDestroy == true && countKill == true)
		{			
			rigidbody.useGravity = true;
			HeliExplode = true;
			DeathCounter.DeadSoldier = DeathCounter.DeadSoldier+1;			
			EnemyNav.SetActive(false);
			EnemyInHeli.animation.Play("Daying_squat");
			HeliMove.PioletFire = false;
			HeliShoot.SetActive(false);
			countKill = false;
		}
	}
	
	public override void OnHit (RaycastHit hit, AS_Bullet bullet)
	{
		if(hit.collider.gameObject.tag == "Enemy")
		{
			killedname = hit.collider.gameObject.name;			
			if(killedname == HeliMove.transformname)
			{
				bullethit++;
				// Exactly 4, and not after a missile: the kill is counted once.
				if(bullethit == 4 && countKill)
				{
					countKill = false;
					rigidbody.useGravity = true;
					HeliExplode = true;
					DeathCounter.DeadSoldier = DeathCounter.DeadSoldier+1;			
					EnemyNav.SetActive(false);
					EnemyInHeli.animation.Play("Daying_squat");
					HeliMove.PioletFire = false;
					HeliShoot.SetActive(false);
				}
			}		
		}
		AddAudio(hit.point);	
		base.OnHit (hit, bullet);
	}
}
