/*
 * Animates a hornet through a numbered state driven by Sting, Lunge, Hover, Die and Walk messages
 * from other scripts. The values are 1 sting, 2 hover, 3 dead, 4 walk and 5 lunge. The action flag
 * makes a message do nothing while another action is running, and Die sets it without clearing it.
 */
using System;
using System.Collections;
using UnityEngine;

//
//	Enemy AI, in this case the demo one for the trailer
//


[Serializable]
public class hornetdemo : MonoBehaviour
{

	// state variables
	private bool action;
	private int state = 0;
	
	// constants
	public float walkspeed = 1.0f;
	
	// attack decal object
	public GameObject goAttackDecal;
	public Vector3 tDecalOffset;

	// attack script properties
	//
	// mouth spray
	private Transform spray1;



	// initialize
	public void Start()
	{
		// find children objects and their types
		Component[] tChildren = gameObject.GetComponentsInChildren( typeof(Transform) );
		foreach( Transform objChild in tChildren )
		{
			// fireball spray
			if( objChild.name.Equals( "pfyellowIchorSpray" ) )
			{
				spray1 = objChild;
			}
		}
		// Needs a child named "pfyellowIchorSpray"; without one, spray1 stays null and this line
		// throws.
		spray1.gameObject.active = false;
		


		action = false;
	}

	public void Update()
	{
		// Forward movement happens only in state 4, set by Walk, at walkspeed units per second.
		if(state==4)
		transform.position += transform.forward * walkspeed * Time.deltaTime;
	}

	
	// sting attack
	public IEnumerator Sting()
	{
		if( !action )
		{
			action = true;
			state = 1;
			
			animation.CrossFade( "hover", 0.1f );
			yield return new WaitForSeconds( 0.1f );
			animation.CrossFade( "hover_sting", 0.1f );
			// Waits for the crossfade plus half the clip, so the decal spawns mid-sting. The next
			// wait covers the other half.
			yield return new WaitForSeconds( 0.1f + animation["hover_sting"].length / 2 );
			// spawn decal
			Instantiate( goAttackDecal, transform.position + tDecalOffset, Quaternion.Euler(90,180,0) );
			yield return new WaitForSeconds( animation["hover_sting"].length / 2 );
			animation.CrossFade( "hover", 0.1f );
			yield return new WaitForSeconds( 2.0f );


			action = false;
			state = 2;
		}
	}

	// lunge attack
	public IEnumerator Lunge()
	{
		if( !action )
		{
			action = true;
			state = 5;

			animation.CrossFade( "lunge", 0.05f );
			yield return new WaitForSeconds( 0.05f + animation["lunge"].length / 2 );
			// spawn decal
			Instantiate( goAttackDecal, transform.position + tDecalOffset, Quaternion.Euler(90,180,0) );
			yield return new WaitForSeconds( animation["lunge"].length / 2 );

			animation.CrossFade( "idle_stand", 0.1f );
			yield return new WaitForSeconds( 0.1f );
			action = false;
		}
	}

	// restart hover at origin
	public IEnumerator Hover()
	{
		// Runs only from the initial state 0.
		if( !action && state == 0 )
		{
			action = true;
			state = 2;
			animation.CrossFade( "hover", 0.1f );
			yield return new WaitForSeconds( 0.1f );
			action = false;
		}
	}

	// state 3: dying
	public void Die()
	{
		if(state!=3)
		{
			spray1.gameObject.active = true;
			
			action = true;
			state = 3;
			animation.CrossFade( "die", 0.1f );
		}
	}
	
	public void Walk()
	{
		if(!action)
		{
			state = 4;
			animation.CrossFade( "walk", 0.1f );
		}
	}
}
