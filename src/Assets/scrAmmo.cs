using System;
using UnityEngine;
using System.Collections;

/*

	Projectile ammo code

*/

// Fireball attack, just a test
[Serializable]
public class scrAmmo : MonoBehaviour
{	public float charge = 10.0f;	// thrust force
	public float fuse = 3.0f;		// time to live
	public float damage = 1.0f;

	public IEnumerator Start () 
	{
		// The force is applied once at spawn. The shot then coasts until the fuse runs out or it
		// hits a mob.
		rigidbody.AddRelativeForce( Vector3.forward * charge );
		yield return new WaitForSeconds(fuse);
		Destroy(gameObject);

	}
	// hits a mob and damages it
  	public void OnCollisionEnter(Collision collision)
	{
		GameObject other = collision.gameObject;
		if (other.gameObject.tag == "MOB")
		{	
			other.SendMessage("Hit", damage, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
}
