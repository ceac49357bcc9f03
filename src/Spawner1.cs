/*
 * Keeps up to maxAmount copies of prefab alive near this object. It spawns one at a time after
 * random waits, places each at a random spot in a square of half-width maxRadius, optionally
 * scales it, and parents it here.
 */
using UnityEngine;

public class Spawner1 : MonoBehaviour
{
	//Spawn Properties
	public GameObject prefab;
	public int maxAmount;
	public float maxInterval;
	public float maxRadius;
	public int maxScale = 1;
	//Helper
	private float lastSpawnTime;
	private float tempInterval;
	public int count;
	
	
	void FixedUpdate () 
	{
		if(prefab)
		{
			// Counts every scene object with the prefab's tag, not only this spawner's children.
			count = GameObject.FindGameObjectsWithTag(prefab.tag).Length;
			if(count < maxAmount)
			{
				if(Time.time > lastSpawnTime + tempInterval)
				{
					RandomSpawn();
				}	
			}
		}
	}
	void RandomSpawn()
	{	
		lastSpawnTime = Time.time;
		// Picks a float wait between 1 and maxInterval seconds before the next spawn.
		tempInterval = Random.Range(1, maxInterval);
		
		Vector3 pos = transform.position + new Vector3( Random.Range(-maxRadius, maxRadius),0, Random.Range(-maxRadius, maxRadius));
		GameObject instance = (GameObject)Instantiate(prefab, pos, prefab.transform.localRotation);
		
		if(maxScale > 1)
		{
			//Randomly Scale the generated gameObject
			float value = Random.Range(1f, maxScale);
			instance.transform.localScale = new Vector3(value, value, value);
		}
		
		instance.transform.parent = transform;
	}
}
