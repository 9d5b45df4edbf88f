/*
 * Draws debug lines, in the editor as well as in play, that show where the scrSpawner on the same
 * object places spawns. It draws a red axis cross at the object and a green line toward a point
 * taken from its collider's center. It then draws a cyan cross and line to the spawn box center,
 * and outlines the box through DrawBox.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class scrSpawnerDisplay : MonoBehaviour
{
	public bool showBox;

	public scrSpawnerDisplay()
	{
		showBox = true;
	}

	public virtual void Update()
	{
		if (showBox)
		{
			// The spawner must be on the same GameObject, or reading these fields fails.
			Vector3 spawnBox = this.gameObject.GetComponent<scrSpawner>().spawnBox;
			Vector3 spawnBoxSize = this.gameObject.GetComponent<scrSpawner>().spawnBoxSize;
			Vector3 p = this.transform.position;
			Debug.DrawLine(p - this.transform.right, p + this.transform.right, Color.red);
			Debug.DrawLine(p - this.transform.forward, p + this.transform.forward, Color.red);
			Debug.DrawLine(p - this.transform.up, p + this.transform.up, Color.red);
			// The collider center is read through runtime property lookups; x and z are subtracted
			// from the position and y is added.
			Debug.DrawLine(p, new Vector3(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", p.x, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.transform.collider, "center"), "x"))), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", p.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.transform.collider, "center"), "y"))), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", p.z, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.transform.collider, "center"), "z")))), Color.green);
			Debug.DrawLine(p + spawnBox - this.transform.right, p + spawnBox + this.transform.right, Color.cyan);
			Debug.DrawLine(p + spawnBox - this.transform.forward, p + spawnBox + this.transform.forward, Color.cyan);
			Debug.DrawLine(p + spawnBox - this.transform.up, p + spawnBox + this.transform.up, Color.cyan);
			Debug.DrawLine(p, p + spawnBox, Color.cyan);
			// These bounds match scrSpawner's Random.Range limits in world axes: position x 0,
			// spawnBox.x 2 and spawnBoxSize.x 1 give minX 1 and maxX 3.
			float minX = p.x + spawnBox.x - spawnBoxSize.x;
			float maxX = p.x + spawnBox.x + spawnBoxSize.x;
			float minY = p.y + spawnBox.y - spawnBoxSize.y;
			float maxY = p.y + spawnBox.y + spawnBoxSize.y;
			float minZ = p.z + spawnBox.z - spawnBoxSize.z;
			float maxZ = p.z + spawnBox.z + spawnBoxSize.z;
			Vector3 cornerA = new Vector3(maxX, maxY, minZ);
			Vector3 cornerB = new Vector3(maxX, maxY, maxZ);
			Vector3 cornerC = new Vector3(maxX, minY, maxZ);
			Vector3 cornerD = new Vector3(maxX, minY, minZ);
			// The faces at maxX, minX, maxZ and minZ together trace all twelve box edges, some of
			// them twice.
			DrawBox(cornerA, cornerB, cornerC, cornerD, Color.cyan);
			cornerA = new Vector3(minX, maxY, minZ);
			cornerB = new Vector3(minX, maxY, maxZ);
			cornerC = new Vector3(minX, minY, maxZ);
			cornerD = new Vector3(minX, minY, minZ);
			DrawBox(cornerA, cornerB, cornerC, cornerD, Color.cyan);
			cornerA = new Vector3(minX, maxY, maxZ);
			cornerB = new Vector3(maxX, maxY, maxZ);
			cornerC = new Vector3(maxX, minY, maxZ);
			cornerD = new Vector3(minX, minY, maxZ);
			DrawBox(cornerA, cornerB, cornerC, cornerD, Color.cyan);
			cornerA = new Vector3(minX, maxY, minZ);
			cornerB = new Vector3(maxX, maxY, minZ);
			cornerC = new Vector3(maxX, minY, minZ);
			cornerD = new Vector3(minX, minY, minZ);
			DrawBox(cornerA, cornerB, cornerC, cornerD, Color.cyan);
		}
	}

	public virtual void DrawBox(Vector3 a, Vector3 b, Vector3 c, Vector3 d, Color color)
	{
		// Closes the quad by drawing a to b, b to c, c to d and d back to a.
		Debug.DrawLine(a, b, color);
		Debug.DrawLine(b, c, color);
		Debug.DrawLine(c, d, color);
		Debug.DrawLine(d, a, color);
	}

	public virtual void Main()
	{
	}
}
