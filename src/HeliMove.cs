using UnityEngine;

/// <summary>
/// Flies the enemy chopper to its hover point once the mission starts; there its gunner opens fire.
/// </summary>
public class HeliMove : MonoBehaviour {

	public Transform Target;
	public float speed = 10;
	public static bool PioletFire;
	// Heli_Hit counts bullet hits only on the collider of this name.
	public static string transformname = string.Empty;

	void Start () {
		PioletFire = false;
		transformname = transform.name;
	}

	void Update () {
		if(GUI_Controller.start && !Heli_Hit.HeliExplode)
		{
			Vector3 direction = Target.position - transform.position;
			// Stops within 5 units, as the tank does, and opens fire.
			if(direction.magnitude > 5)
			{
				transform.position += direction.normalized * speed * Time.deltaTime;
			}
			else
			{
				PioletFire = true;
			}
		}
	}
}
