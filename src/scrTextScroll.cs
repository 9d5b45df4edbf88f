/*
 * Scrolls message across a TextMesh on the same object as a window of displayLength characters
 * that wraps past the end, moving one character every scrollSpeed seconds once Start unpauses it.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class scrTextScroll : MonoBehaviour
{
	public string message;
	public float scrollSpeed;
	public int displayLength;
	private bool paused;
	private bool scrollWait;
	private int scrollPosition;

	public scrTextScroll()
	{
		paused = true;
	}

	public virtual void Start()
	{
		StartScrolling();
	}

	public virtual void StartScrolling()
	{
		paused = false;
	}

	public virtual void StopScrolling()
	{
		paused = true;
	}

	public virtual void Update()
	{
		if (!scrollWait && !paused)
			StartCoroutine(Scroll());
	}

	public virtual IEnumerator Scroll()
	{
		if (scrollWait || paused)
			yield break;
		scrollWait = true;
		string text = string.Empty;
		int j = scrollPosition;
		// j wraps to 0 at the end of message, so "ABCD" with displayLength 3 and scrollPosition 2
		// shows "CDA".
		for (int k = scrollPosition; k < checked(scrollPosition + displayLength); k = checked(k + 1))
		{
			text += message[j];
			j = checked(j + 1);
			if (j == message.Length)
				j = 0;
		}

		this.gameObject.GetComponent<TextMesh>().text = text;
		yield return new WaitForSeconds(scrollSpeed);
		// Moves the window on by one character after the wait, returning to the first character at
		// the end of message.
		scrollPosition = checked(scrollPosition + 1);
		if (scrollPosition >= message.Length)
			scrollPosition = 0;
		scrollWait = false;
		yield break;
	}

	public virtual void Main()
	{
	}
}
