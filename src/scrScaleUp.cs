/*
 * Grows the object's local scale on all three axes by rate units per second, independent of frame
 * rate through deltaTime.
 */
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
		// Growth is additive, not multiplicative: with rate 1, a scale of (1,1,1) reaches (3,3,3)
		// after two seconds, and a negative rate shrinks it.
		float newX = this.transform.localScale.x + rate * UnityEngine.Time.deltaTime;
		UnityEngine.Vector3 scaleX = this.transform.localScale;
		scaleX.x = newX;
		this.transform.localScale = scaleX;
		float newY = this.transform.localScale.y + rate * UnityEngine.Time.deltaTime;
		UnityEngine.Vector3 scaleY = this.transform.localScale;
		scaleY.y = newY;
		this.transform.localScale = scaleY;
		float newZ = this.transform.localScale.z + rate * UnityEngine.Time.deltaTime;
		UnityEngine.Vector3 scaleZ = this.transform.localScale;
		scaleZ.z = newZ;
		this.transform.localScale = scaleZ;
	}

	public virtual void Main()
	{
	}
}
