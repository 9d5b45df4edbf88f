using System;
using Boo.Lang.Runtime;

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
		UnityEngine.Transform larva = this.transform.Find(larvaName);
		goLarva = (UnityEngine.Object) larva != (UnityEngine.Object) null ? larva.gameObject : null;
		if ((UnityEngine.Object) goLarva == (UnityEngine.Object) null)
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("EXCEPTION NO LARVA FOUND FOR ", this.gameObject.name));
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider collider)
	{
		if ((UnityEngine.Object) collider.gameObject == (UnityEngine.Object) target && !tripped)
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
