// Stand-in for the weapons asset kit: what the game's Weapon script fills and calls.
using UnityEngine;

public class Health : MonoBehaviour
{
	public int health = 100;

	public void ReduceHealth(int amount)
	{
		health -= amount;
	}
}

// The raycast trail; it is given the hit it travels to.
public class GenericBullet : MonoBehaviour
{
	public RaycastHit target;
}

public class Explosive : MonoBehaviour
{
	public int damage;
	public int force;
}

// Steers the missile at the target locked when it was launched; without one it flies straight.
public class MissileGuidance : MonoBehaviour
{
	public GameObject target;
	public Transform owner;
	public string[] enemyTags;
	public bool lockTarget;
	public float lockDistance;

	void FixedUpdate()
	{
		if (lockTarget && target)
		{
			rigidbody.velocity = (target.transform.position - transform.position).normalized * rigidbody.velocity.magnitude;
			transform.forward = rigidbody.velocity;
		}
	}
}
