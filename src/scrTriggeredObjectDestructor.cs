/*
 * Countdown, once started as a coroutine, destroys this object after timer seconds.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class scrTriggeredObjectDestructor : MonoBehaviour
{
	public float timer;

	public virtual IEnumerator Countdown()
	{
		yield return new WaitForSeconds(timer);
		Object.Destroy(this.gameObject);
		yield break;
	}

	public virtual void Main()
	{
	}
}
