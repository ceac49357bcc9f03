/*
 * Spins the blade at 500 degrees per second about its local y axis until five seconds after
 * Heli_Hit.HeliExplode turns true.
 */
using UnityEngine;
using System.Collections;

public class HeliBlade : MonoBehaviour {

	bool helidrop;
	
	void Start()
	{
		helidrop = false;	
	}
	
	void Update () 
	{
		if(helidrop == false)
		{
			transform.Rotate(0,(500.0f)*Time.deltaTime,0);
		}
		if(Heli_Hit.HeliExplode)
		{
			// A new five-second wait starts on every frame while HeliExplode stays true, and the
			// first one to finish stops the spin.
			StartCoroutine(Wait());				
		}
	}
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(5.0f);
		helidrop=true;
	}
}
