/*
 * Forwards only its first Hit to the root object and moves itself to the Ignore Raycast layer.
 */
using System;
using UnityEngine;

[System.Serializable]
public class scrTransferHitUpwards : MonoBehaviour
{
	private bool alreadyHit;

	public virtual void Hit()
	{
		if (!alreadyHit)
		{
			alreadyHit = true;
			this.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
			this.transform.root.gameObject.SendMessage("Hit");
		}
	}

	public virtual void Main()
	{
	}
}
