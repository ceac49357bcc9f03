/*
 * Counts bullet hits on any Enemy-tagged collider in the static bulletCount and keeps the last hit
 * name, both reset in Start, before the base handler runs.
 */
using UnityEngine;

public class Hit_Body : AS_BulletHiter {
	public static int bulletCount=0;
	public static string killedname = string.Empty;
	
	void Start () {
		bulletCount = 0;
		killedname = string.Empty;
	}	
	
	public override void OnHit (RaycastHit hit, AS_Bullet bullet)
	{
		if(hit.collider.gameObject.tag == "Enemy")
		{
			killedname = hit.collider.gameObject.name;
				bulletCount ++;
		}
		AddAudio(hit.point);	
		base.OnHit (hit, bullet);
	}
}
