/*
 * Destroys every object tagged MOB that enters this trigger, removing mobs that reach the zone.
 */
using System;

[System.Serializable]
public class scrMobCleanupZone : UnityEngine.MonoBehaviour
{
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "MOB")
		{
			UnityEngine.Object.Destroy(other.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
