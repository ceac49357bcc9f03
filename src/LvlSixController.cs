using UnityEngine;
using System.Collections;

/// <summary>
/// Levels 6 and 7: once the player fires, the tank's turret turns to the player and opens fire
/// 4 seconds later.
/// </summary>
public class LvlSixController : MonoBehaviour {

	public static bool TankFirePosition;
	public static bool LvlSixFirePosition;
	bool startAttack;

	void Start () {
		startAttack = true;
	}

	void Update () {
		// startAttack lets the wait start only once.
		if(FPSInputController.firestatus && startAttack)
		{
			TankFirePosition = true;
			StartCoroutine(WaitAttack(4f));
			startAttack = false;
		}
	}

	IEnumerator WaitAttack (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		LvlSixFirePosition = true;
	}
}
