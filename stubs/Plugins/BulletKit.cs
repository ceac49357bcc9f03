// Stand-in for the bullet asset kit (AS_*): the bullet flies along its forward, and the first object
// it strikes hears of it through its AS_BulletHiter components. The kit's hit effects are art.
using UnityEngine;

public class AS_Bullet : MonoBehaviour
{
	public float Speed = 800;
	public float LifeTime = 2;
	float endTime;
	bool stopped;

	void Start()
	{
		endTime = Time.time + LifeTime;
	}

	// Casts a ray over each frame's step; at the first hit it stops on the hit point.
	void Update()
	{
		if (Time.time > endTime)
		{
			Destroy(gameObject);
			return;
		}
		if (stopped)
			return;
		float step = Speed * Time.deltaTime;
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, step))
		{
			transform.position = hit.point;
			stopped = true;
			foreach (AS_BulletHiter hiter in hit.collider.gameObject.GetComponents<AS_BulletHiter>())
				hiter.OnHit(hit, this);
		}
		else
		{
			transform.position += transform.forward * step;
		}
	}
}

public class AS_BulletHiter : MonoBehaviour
{
	public AudioClip HitSound;

	public virtual void OnHit(RaycastHit hit, AS_Bullet bullet)
	{
	}

	// A hit sound at that point.
	public void AddAudio(Vector3 point)
	{
		GameObject sound = new GameObject("HitSound");
		sound.transform.position = point;
		sound.AddComponent<AudioSource>().PlayOneShot(HitSound);
		Destroy(sound);
	}
}
