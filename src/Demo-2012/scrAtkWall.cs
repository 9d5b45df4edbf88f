using System;
using UnityEngine;

/*

	Trap wall, makes mobs that run into it attack

*/

[Serializable]
public class scrAtkWall : MonoBehaviour
{	public void OnTriggerEnter(Collider other)
	{
		// Only MOB-tagged colliders are told to attack. Those with no Attack receiver are skipped
		// silently.
		if (other.gameObject.tag == "MOB")
			other.SendMessage("Attack",SendMessageOptions.DontRequireReceiver);
	}
}
