/*
 * Forwards the target's first entry into this trigger, and any Hit call, to a named child larva
 * that is looked up at start.
 */
using System;

[System.Serializable]
public class scrLarvaTripZone : UnityEngine.MonoBehaviour
{
	public string larvaName;

	private UnityEngine.GameObject goLarva;

	private bool tripped;

	public UnityEngine.GameObject target;

	public scrLarvaTripZone()
	{
		larvaName = "larva_0007";
	}

	public virtual void Start()
	{
		// Find with a bare name searches direct children only, and when no larva is found the
		// whole zone destroys itself.
		UnityEngine.Transform larva = this.transform.Find(larvaName);
		goLarva = larva != null ? larva.gameObject : null;
		if (goLarva == null)
		{
			UnityEngine.Debug.Log("EXCEPTION NO LARVA FOUND FOR " + this.gameObject.name);
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider collider)
	{
		// The tripped flag makes this fire once, even if the target leaves and enters again.
		if (collider.gameObject == target && !tripped)
		{
			tripped = true;
			this.gameObject.layer = UnityEngine.LayerMask.NameToLayer("Ignore Raycast");
			goLarva.SendMessage("Trigger", target);
		}
	}

	public virtual void Hit()
	{
		goLarva.SendMessage("Hit");
	}

	public virtual void Main()
	{
	}
}
