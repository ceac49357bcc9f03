/*
 * Handles one player weapon: reads mouse input, fires hitscan rays or launched projectiles under a
 * fire-rate limit, and animates recoil and a sliding or spinning part. Start sets the shots per
 * trigger pull (10 for Shotgun, else 1), decides whether holding the button keeps firing (Rifle,
 * GatlingGun) and stores the camera's field of view. Update routes input to Fire, zoom and
 * LocateTarget, then eases the effects that Fire and MovableEffect set up. OnGUI draws the
 * crosshair and lock marker and can drop the target. Fire passes that target to MissileGuidance on
 * launched projectiles.
 */
using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour
{
    //Types of Weapons
	public enum WeaponType
	{
		Pistol,
		Rifle,
		Shotgun,
		GatlingGun,
		GrenadeLauncher,
		MissileLauncher
	}
	
	public WeaponType weaponType;
	
	public enum AmmoType
	{
		Raycast,
		Projectile
	}
	
	public AmmoType ammoType;
	
	//Main Parameters
	public GameObject BulletPrefab;
	public GameObject BulletSpawnPoint;
	public int Damage = 50;
	public int Force = 10;
	public int launchForce = 50; //For ammoType Projecttile
	public float FireRate = 0.05f;

	//Effects
	public GameObject MuzzleFlashPrefab;
	public GameObject MovableModel;
	public bool recoil = true;
	public float recoilSpeed = 1f;
	/// <summary>
	/// Elapsed recoil time; Fire resets it to 0.2, and RecoilRecovery counts it up to recoilSpeed.
	/// </summary>
	private float initRecoilSpeed = 0.2f;
	public float recoilVertical = 0.1f;
	public float sliderDis = 0.2f;
	public float sliderSpeed = 1f;
	public float sliderTorque;
	private float currentTorque;
	private float refVel;
	/// <summary>
	/// Elapsed slide time; MovableEffect resets it to 0.2, and Update advances it until it reaches
	/// sliderSpeed.
	/// </summary>
	private float initSliderSpeed = 0.49f;
	private int bulletsIn1Shot = 1;
	/// <summary>
	/// Each ray offsets every axis by up to ±disperse/100, so 0.5 gives at most 0.005 per axis on
	/// the unit forward vector.
	/// </summary>
	public float disperse = 0;
	public float errorLimit = 0.5f;

	//Crosshair
	public Texture2D crosshairTexture;
	public GameObject Head;
	
	//Lock On Target
	public Texture2D lockedTexture;
	
	//Reload Animation
	private Vector3 reloadOffset;
	private Vector3 reloadOffsetWorld;
	private Vector3 newPos;
	private Vector3 newDir;
	private Vector3 newDirCam;
	private Vector3 newPosMovable;
	//Raycast
	private RaycastHit hit;
	/// <summary>
	/// Holds the hits of one shotgun shot; its 10 slots match the 10 pellets.
	/// </summary>
	private RaycastHit[] targets = new RaycastHit[10];
	
	//Effects
	private GameObject flash;
	private AudioSource audioSource;
	public AudioClip[] ShootingSounds;
	
	//Helpers
	private float FireTimeStamp;
	private bool automatic;
	public bool zoomable;
	private float initFOV = 60f;
	public bool lockTarget;
	public float lockDistance = 400f;
	public string[] enemyTags;
	private GameObject target;
	/// <summary>
	/// Pixel jitter for the lock marker, refreshed by Noises.
	/// </summary>
	private Vector3 lockGuiNoise = Vector3.zero;
	
	void Start()
	{
		//Shotgun bullets being 10
		if(weaponType == WeaponType.Shotgun)
		{
			bulletsIn1Shot = 10;
		}
		else
		{
			bulletsIn1Shot = 1;
		}
		
		//Audio Source
		audioSource = gameObject.AddComponent<AudioSource>();
		
		// Main Camera's Field of View:
		initFOV = Camera.main.fieldOfView;
		
		if(weaponType == WeaponType.Rifle || weaponType == WeaponType.GatlingGun)
		{
			automatic = true;
		}
		
		// Noises starts itself again after each wait, so this one call begins a chain that keeps
		// refreshing lockGuiNoise.
		StartCoroutine("Noises");
	}
	
	void Update ()
	{
		if(automatic)
		{
			if(Input.GetMouseButton(0))
			{
				Fire();
			}
		}
		else
		{
			// Semi-automatic weapons fire once per click, while Fire still enforces FireRate for
			// both modes.
			if(Input.GetMouseButtonDown(0))
			{
				Fire();
			}
		}
		//Do not spray automatic weapons!
		if(Input.GetMouseButtonUp(0))
		{
			disperse = 0;
		}
		
		if(zoomable)
		{
			// Release is checked first so that letting go restores the stored FOV; holding narrows
			// it by 20, e.g. from 60 to 40.
			if(Input.GetMouseButtonUp(1))
			{
				Camera.main.fieldOfView = initFOV;
			}
			else if( Input.GetMouseButton(1) )
			{
				Camera.main.fieldOfView = initFOV - 20;
			}
		}
		
		if(lockTarget)
		{
			LocateTarget();
		}
		
		if(recoil)
		{
			RecoilRecovery();
		}
		
		if(sliderDis > 0 && MovableModel)
		{
			// The parent's position is the rest position of the movable part.
			Vector3 backToInit = MovableModel.transform.parent.position;
			
			if(initSliderSpeed < sliderSpeed)
			{
				reloadOffsetWorld = transform.TransformDirection(reloadOffset);
				newPosMovable = MovableModel.transform.position + reloadOffsetWorld;
				// The part moves from one slide offset behind its position toward rest, and it
				// moves closer as initSliderSpeed/sliderSpeed grows.
				MovableModel.transform.position = Vector3.Lerp(newPosMovable, backToInit, (initSliderSpeed/sliderSpeed));
				initSliderSpeed += Time.deltaTime;
			}
		}
		if(currentTorque > 0 && MovableModel)
		{
			MovableModel.transform.Rotate( new Vector3(0,0, currentTorque));
			// SmoothDamp eases the spin toward 0 over about half a second.
			currentTorque = Mathf.SmoothDamp( currentTorque, 0, ref refVel, 0.5f);
		}
	}
	
	public void Fire()
	{
		if(Time.time > FireTimeStamp)
		{
			// Sets the next allowed shot; with FireRate 0.05, at most one shot every 0.05 s,
			// bounded by the frame rate.
			FireTimeStamp = Time.time + FireRate;
			
			if(weaponType == WeaponType.Shotgun)
			{
				// Shotgun pellets always use the full spread.
				disperse = errorLimit;
			}
			
			//Spawn Position
			Vector3 pos;
			Quaternion rot;
			
			// Without a spawn point, trails, projectiles and flashes appear at the weapon's own
			// transform.
			if(BulletSpawnPoint)
			{
				rot = BulletSpawnPoint.transform.rotation;
				pos= BulletSpawnPoint.transform.position;
			}
			else
			{
				pos = transform.position;
				rot = transform.rotation;
			}
						
			if(ammoType == AmmoType.Raycast)
			{
				//Fire a raycast so that we do not need to wait anything, it directly reaches
				int targetCount = 0;
				
				for(int i = 0; i < bulletsIn1Shot; i ++)
				{	
					Vector3 error = new Vector3(Random.Range(-disperse,disperse),Random.Range(-disperse,disperse),Random.Range(-disperse,disperse))/100;
					// Rays start at Head and follow its view, while the trail prefab only starts
					// at pos.
					Vector3 errored = Head.transform.forward + error;
					if( Physics.Raycast( Head.transform.position,  errored, out hit ) )
					{
						Debug.Log("Bullet has hit : " + hit.transform.name + " at " + hit.distance + "m");
						Debug.DrawLine(transform.position,hit.point);
						
						if(weaponType == WeaponType.Shotgun)
						{
							targets[targetCount] = hit;
							targetCount++;
						}
						
						//Health Cods
						if(hit.transform.GetComponent<Health>())
						{
							hit.transform.GetComponent<Health>().ReduceHealth(Damage);
						}
						//Force
						if(hit.rigidbody)
						{
							// The push follows the weapon's forward direction, scaled by Force.
							Vector3 force = new Vector3(Force * transform.forward.x,Force * transform.forward.y,Force * transform.forward.z);
							hit.rigidbody.AddForceAtPosition(force,hit.point);
						}
						
						if(BulletPrefab)
						{
							//Load in the raycast trail prefab
							GameObject bullet = (GameObject)Instantiate(BulletPrefab,pos,rot);
							// Only a hit hands its RaycastHit to the trail; on a miss the trail
							// gets no target.
							bullet.GetComponent<GenericBullet>().target = hit;
							
							bullet.transform.parent = transform;
						}
					}
					else
					{
						Debug.Log("Bullet has hit : Nothing");
						
						if(BulletPrefab)
						{
							//Load in the raycast trail prefab
							GameObject bullet = (GameObject)Instantiate(BulletPrefab,pos,rot);
							
							bullet.transform.parent = transform;
						}
					}
				}
			}
			if(ammoType == AmmoType.Projectile)
			{
				if(BulletPrefab)
				{
					//Load in the bullet prefab
					GameObject bullet = (GameObject)Instantiate(BulletPrefab,pos,rot);
					// An impulse applies launchForce at once along the projectile's forward axis.
					bullet.rigidbody.AddForce( bullet.transform.forward * launchForce, ForceMode.Impulse);
					
					//Get Explosive script if it has
					if(bullet.GetComponent<Explosive>())
					{
						Explosive explo = bullet.GetComponent<Explosive>();
						explo.damage = Damage;
						explo.force = Force;
					}
					
					//Get Missile_guidance script if it has
					if(bullet.GetComponent<MissileGuidance>())
					{
						MissileGuidance guide = bullet.GetComponent<MissileGuidance>();
						// target may be null, and lockTarget and lockDistance are passed along
						// with it.
						guide.target = target;
						guide.owner = transform;
						guide.enemyTags = enemyTags;
						guide.lockTarget = lockTarget;
						guide.lockDistance = lockDistance;
					}
				}
			}
			
			if(MuzzleFlashPrefab)
			{
				//Load in the muzzleFlash prefab
				flash = (GameObject)Instantiate(MuzzleFlashPrefab,pos,rot);
				
				flash.transform.parent = transform;
			}
			
			MovableEffect();
			
			if(automatic)
			{
				// Spread grows by 25 times the frame time per shot; at 60 fps that is about 0.42,
				// so 0.5 is reached on the second shot.
				disperse += Time.deltaTime*25;
				disperse = Mathf.Clamp(disperse, 0, errorLimit);
			}
			
			if(recoil)
			{
				initRecoilSpeed = 0.2f;
				// Sets the camera aim half of recoilVertical upward, and RecoilRecovery then eases
				// it back.
				newDirCam = Head.transform.forward + new Vector3(0,recoilVertical/2,0);
			}
			
			if(ShootingSounds.Length > 0)
			{
				// The integer Random.Range excludes its upper bound, so any clip can play.
				audioSource.PlayOneShot(ShootingSounds[Random.Range(0,ShootingSounds.Length)]);
			}
		}
		
	}
	
	IEnumerator Noises()
	{
		if(target)
		{
			// The integer ranges give an x offset of 0 to 3 and y and z offsets of 0 to 1 pixel.
			lockGuiNoise = new Vector3(Random.Range(0,4),Random.Range(0,2),Random.Range(0,2));
		}
		// Waits 0, 0.1 or 0.2 seconds.
		yield return new WaitForSeconds( Random.Range(0,3)*0.1f );
		StartCoroutine("Noises");
	}
	
	void OnGUI()
	{
		//Crosshair
		GUI.DrawTexture(new Rect(Screen.width/2 - crosshairTexture.width/4,Screen.height/2 - crosshairTexture.height/4,crosshairTexture.width/2,crosshairTexture.height/2), crosshairTexture);
		
		//Locked
		if(target && lockedTexture)
		{
			// A positive dot product means the target lies in front of the weapon.
			if(Vector3.Dot(transform.forward,  target.transform.position - transform.position) > 0)
			{
				Vector3 lockGUI = Camera.main.WorldToScreenPoint(target.transform.position);
				
				Rect BorderRect = new Rect(0,0,Screen.width, Screen.height);
				if( BorderRect.Contains(lockGUI) )
				{
					float distance = Vector3.Distance(transform.position,target.transform.position);
					
					if(distance > lockDistance)
					{
						distance = lockDistance;
					}
					
					// With the distance capped at lockDistance, the scale runs from 0.55 at
					// distance 0 to 0.1 at the limit; for a 400 limit and 200 distance, it is
					// 200/800*0.9+0.1 = 0.325.
					float reliablity = (lockDistance - distance) / (lockDistance * 2) * 0.9f + 0.1f;
					
					lockGUI += lockGuiNoise;
					// Screen points count y from the bottom and GUI rects count it from the top,
					// hence Screen.height - y.
					GUI.DrawTexture(new Rect(lockGUI.x - lockedTexture.width*reliablity/2, Screen.height - lockGUI.y - lockedTexture.height*reliablity/2, lockedTexture.width*reliablity , lockedTexture.height*reliablity), lockedTexture);
				}
				else
				{
					//Avoid huge position
					target = null;
				}
			}
			else
			{
				//Avoid behind the player
				target = null;
			}
		}
	}
	void LocateTarget()
	{
		if( !target )
		{
			// Only the first tag that matches locks, and only while nothing is locked.
			if( Physics.Raycast( Head.transform.position, Head.transform.forward, out hit, lockDistance) )
			{
				foreach(string e in enemyTags)
				{
					if( hit.transform.tag == e )
					{
						target = hit.transform.gameObject;
						Debug.Log("Target Name: " + target.name);
						break;
					}
				}
			}
		}

		// Right-click drops the lock, the same button that zooms on zoomable weapons.
		if( Input.GetMouseButtonDown(1) )
		{
			target = null;
		}
	}
	void MovableEffect()
	{
		if(MovableModel)
		{
			if(sliderDis > 0)
			{
				//Slide Movable Model if any
				initSliderSpeed = 0.2f;
				reloadOffset = new Vector3( 0, 0, -sliderDis);
				
				reloadOffsetWorld = transform.TransformDirection(reloadOffset);
				newPosMovable = MovableModel.transform.position + reloadOffsetWorld;
			}
			
			if(sliderTorque > 0)
			{
				currentTorque = sliderTorque;
			}
		}
	}
	void RecoilRecovery()
	{
		Vector3 backToInit = transform.root.forward;
		
			if(initRecoilSpeed < recoilSpeed)
			{
				newDirCam = Head.transform.forward + new Vector3(0,recoilVertical/2,0);
				// Blends the raised aim back toward the root's forward direction, closer as
				// initRecoilSpeed/recoilSpeed grows.
				Head.transform.forward = Vector3.Lerp( newDirCam, backToInit, (initRecoilSpeed/recoilSpeed));
				initRecoilSpeed += Time.deltaTime;
			}
	}
}
