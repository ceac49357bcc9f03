using UnityEngine;

public class EnemyController : MonoBehaviour {

	public GameObject Troop3;
	public GameObject Troop4;
	public GameObject Troop5;
	public GameObject Troop6;
	public GameObject Troop7;
	public GameObject Troop8;
	public GameObject Troop9;
	public GameObject Troop10;

	void Awake()
	{
		// The Soldier count starts at 1 each load and each kill adds one, so 3, 5, 7 and 9 unlock
		// troops.
		PlayerPrefs.SetInt("Soldier",1);
	}
	// Update is called once per frame
	void Update () {
		// Only these exact values react, so pairs are activated as the count passes 3, 5, 7 and 9,
		// and earlier pairs stay active.
		if(PlayerPrefs.GetInt("Soldier")==3)
		{
			Troop3.SetActive(true);
			Troop4.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("Soldier")==5)
		{
			Troop5.SetActive(true);
			Troop6.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("Soldier")==7)
		{
			Troop7.SetActive(true);
			Troop8.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("Soldier")==9)
		{
			Troop9.SetActive(true);
			Troop10.SetActive(true);
		}
	}
}
