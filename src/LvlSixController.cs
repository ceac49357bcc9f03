using UnityEngine;
using System.Collections;

/// <summary>
/// Levels 6 and 7: once the player fires, the tank's turret turns to the player and opens fire
/// 4 seconds later.
/// </summary>
public class LvlSixController : MonoBehaviour {

	public static bool TankFirePosition;
	public static bool LvlSixFirePosition;
	bool demo;

	void Start () {
		demo = true;
	}

	void Update () {
		// demo starts the wait only once.
		if(FPSInputController.firestatus && demo)
		{
			TankFirePosition = true;
			StartCoroutine(WaitAttack(4f));
			demo = false;
		}
	}

	IEnumerator WaitAttack (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		LvlSixFirePosition = true;
	}
}
