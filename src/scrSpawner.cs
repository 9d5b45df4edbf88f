/*
 * Spawns copies of a prefab at random points in a box offset from this object while spawning is
 * on, one every spawnRate seconds plus up to 0.2 s of jitter, until this transform's child count
 * reaches spawnMax. An object named TRIGGERBOX entering the trigger turns spawning on unless the
 * spawner is marked complete. Leaving the trigger, or a stop call, turns it off and marks it
 * complete, and StartSpawn clears that mark.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class scrSpawner : MonoBehaviour
{
	public GameObject spawn;
	public bool spawnOn;
	public float spawnRate;
	public Vector3 spawnBox;
	public Vector3 spawnBoxSize;
	public int spawnMax;
	public GameObject target;
	private bool spawnWait;
	public float spawnStopTime;
	private bool spawnComplete;

	public scrSpawner()
	{
		spawnRate = 5;
		spawnMax = 10;
		spawnStopTime = 10;
		spawnComplete = true;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Spawn sets spawnWait before its first yield, so only one Spawn coroutine runs during
		// each wait.
		if (!spawnWait && spawnOn && transform.childCount < spawnMax)
			StartCoroutine(Spawn());
	}

	public virtual IEnumerator Spawn()
	{
		Vector3 p = new Vector3(Random.Range(spawnBox.x - spawnBoxSize.x, spawnBox.x + spawnBoxSize.x), Random.Range(spawnBox.y - spawnBoxSize.y, spawnBox.y + spawnBoxSize.y), Random.Range(spawnBox.z - spawnBoxSize.z, spawnBox.z + spawnBoxSize.z));
		GameObject newSpawn = (GameObject) Object.Instantiate(spawn, transform.position + p, transform.rotation);
		newSpawn.SendMessage("SetTarget", target);
		spawnWait = true;
		yield return new WaitForSeconds(spawnRate + Random.Range(0, 0.2F));
		spawnWait = false;
	}

	public virtual void StartSpawn()
	{
		spawnComplete = false;
	}

	public virtual void StopSpawn()
	{
		spawnOn = false;
		spawnComplete = true;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "TRIGGERBOX" && !spawnComplete)
			StartSpawning();
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "TRIGGERBOX")
			StopSpawning();
	}

	public virtual void StartSpawning()
	{
		spawnOn = true;
	}

	public virtual void StopSpawning()
	{
		spawnOn = false;
		spawnComplete = true;
	}

	public virtual void Main()
	{
	}
}
