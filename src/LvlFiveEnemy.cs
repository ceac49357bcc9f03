using UnityEngine;

/// <summary>
/// Level 5: once every enemy is down the tank is activated and rolls out.
/// </summary>
public class LvlFiveEnemy : MonoBehaviour {

	public static bool TankActivate;

	void Update () {
		if(DeathCounter.DeadSoldier >= DeathCounter.KillEnemy)
		{
			TankActivate = true;
		}
	}
}
