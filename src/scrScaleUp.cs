using System;

[System.Serializable]
public class scrScaleUp : UnityEngine.MonoBehaviour
{
	public float rate;

	public scrScaleUp()
	{
		rate = 1;
	}

	public virtual void Update()
	{
		float newX = this.transform.localScale.x + rate * UnityEngine.Time.deltaTime;
		UnityEngine.Vector3 scaleX = this.transform.localScale;
		float newY;
		UnityEngine.Vector3 scaleY;
		float newZ;
		UnityEngine.Vector3 scaleZ;
		float assignedX;
		scaleX.x = assignedX = newX;
		UnityEngine.Vector3 assignedScaleX;
		this.transform.localScale = assignedScaleX = scaleX;
		newY = this.transform.localScale.y + rate * UnityEngine.Time.deltaTime;
		scaleY = this.transform.localScale;
		float assignedY;
		scaleY.y = assignedY = newY;
		UnityEngine.Vector3 assignedScaleY;
		this.transform.localScale = assignedScaleY = scaleY;
		newZ = this.transform.localScale.z + rate * UnityEngine.Time.deltaTime;
		scaleZ = this.transform.localScale;
		float assignedZ;
		scaleZ.z = assignedZ = newZ;
		UnityEngine.Vector3 assignedScaleZ;
		this.transform.localScale = assignedScaleZ = scaleZ;
	}

	public virtual void Main()
	{
	}
}
