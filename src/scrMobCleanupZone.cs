using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class scrMobCleanupZone : UnityEngine.MonoBehaviour
{
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "MOB")
		{
			UnityEngine.Object.Destroy((UnityEngine.Object) RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(other.collider, "gameObject"), typeof(UnityEngine.Object)));
		}
	}

	public virtual void Main()
	{
	}
}
