/*
 * Moves the object 0.3 up and 0.1 toward negative x every frame, so its speed follows the frame
 * rate.
 */
using UnityEngine;

public class HeliAnimation : MonoBehaviour {

	public Transform Piolet;
	
	void Start () {
	}	
	void Update () 
	{
		//Move Upward
		Vector3 heliPos = transform.position;
		heliPos.y += 0.3f;
		heliPos.x -= 0.1f;
		transform.position = heliPos;
		
	}
}
