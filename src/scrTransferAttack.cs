/*
 * Relays PlayerHit and TargetHit messages, the latter with the hit object, to the parent object's
 * components.
 */
using System;
using UnityEngine;

[System.Serializable]
public class scrTransferAttack : MonoBehaviour
{
	public virtual void PlayerHit()
	{
		this.transform.parent.gameObject.SendMessage("PlayerHit");
	}

	public virtual void TargetHit(GameObject go)
	{
		this.transform.parent.gameObject.SendMessage("TargetHit", go);
	}

	public virtual void Main()
	{
	}
}
