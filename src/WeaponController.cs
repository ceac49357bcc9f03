/*
 * Keeps exactly one entry of weapons active and cycles it with the mouse wheel. Scrolling down
 * selects the next index and scrolling up the previous one, both wrapping around. Each switch
 * restores the FOV read at Start, which undoes any zoom.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour 
{
	public GameObject[] weapons;
	
	private int index;
	private Camera cam;
	private float camFOV = 60;
	
	void Start () 
	{
		// Starts at the gun chosen in the shop: "gun" is 1 to 6, 0 until one is chosen.
		index = PlayerPrefs.GetInt("gun") > 0 ? PlayerPrefs.GetInt("gun") - 1 : 0;
		activation(index);
		cam = Camera.main;
		camFOV = cam.fieldOfView;
	}

	void Update ()
	{
		if(Input.GetAxis("Mouse ScrollWheel") < 0)
		{
			index = ( index + 1 ) % weapons.Length;
			activation(index);
			cam.fieldOfView = camFOV;
		}
		
		if(Input.GetAxis("Mouse ScrollWheel") > 0)
		{
			if(index != 0)
			{
				// index is above 0 here, so the modulo never sees a negative value.
				index = ( index - 1 ) % weapons.Length;
			}
			else
			{
				index = weapons.Length - 1;
			}
			activation(index);
			cam.fieldOfView = camFOV;
		}
	}
	
	void activation(int pos)
	{
		for(int i = 0; i < weapons.Length; i++)
		{
			if(i != pos)
			{
				weapons[i].SetActive(false);
			}
			else
			{
				weapons[i].SetActive(true);
			}
		}
	}
	
	public int GetIndex()
	{
		return index;
	}
}
