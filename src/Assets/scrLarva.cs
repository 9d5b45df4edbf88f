using System;
using UnityEngine;
using System.Collections;

/*

	
	Larvamen: enemies that wake up when triggered and attack the player

*/


[Serializable]
public class scrLarva : MonoBehaviour
{	

	private GameObject target;
	private bool triggered = false;
	private bool dying = false;
	
	// sound
	public AudioClip attackSound;
	public AudioClip deathSound;

	// attack script properties
	//
	// mouth spray
	private Transform spray1;
	private Transform spray2;
	private Transform spray3;
	//
	// face cut
	private Transform gash;
	// ground shard from foot
	private Transform ground;

	public void Start()
	{
		// find children objects and their types
		Component[] tChildren = gameObject.GetComponentsInChildren( typeof(Transform) );
		// If several children share a name, only the last one found is kept. All three sprays and
		// the gash must exist, because they are dereferenced just below.
		foreach( Transform objChild in tChildren )
		{
			// ichor spray
			if( objChild.name.Equals( "pfichorSpray01" ) )
			{
				spray1 = objChild;
			}
			else if( objChild.name.Equals( "pfichorSpray02" ) )
			{
				spray2 = objChild;
			}
			else if( objChild.name.Equals( "pfichorSpray03" ) )
			{
				spray3 = objChild;
			}
			// gash
			else if( objChild.name.Equals( "larvascreengash" ) )
			{
				gash = objChild;
			}
			// ground clod
			else if( objChild.name.Equals( "larvaGroundClod" ) )
			{
				ground = objChild;
			}
		}
		spray1.gameObject.active = false;
		spray2.gameObject.active = false;
		spray3.gameObject.active = false;
		gash.gameObject.active = false;
		
		
	}



	// trigger attack
	public IEnumerator Trigger( GameObject triggeredby )
	{
		
		if ( !triggered && !dying)
	  	{
	  		// trigger stomp
	  		ground.gameObject.animation.Play();
			// Unparented so the stomp clod stays where it was played instead of following the
			// larva.
			ground.parent = null;
			
			// play sound
			audio.Play();
			
	  		// The triggering collider is expected to be a child of the player, and its parent
	  		// becomes the attack target.
	  		target = triggeredby.transform.parent.gameObject;
			triggered = true;
			animation.Play("awake");
			// The attack starts only after the whole awake clip, and only if no hit arrived
			// meanwhile.
			yield return new WaitForSeconds(animation["awake"].length);
			if(!dying)
			{
				StartCoroutine( Attack() );
			}	
	  	}
	}
	
	public IEnumerator Attack()
	{
		// play sound
		audio.clip = attackSound;
		audio.Play();
		
		animation.Play("attack");
		// The hit lands halfway through the attack clip, and the second half and the retract play
		// afterwards.
		yield return new WaitForSeconds(animation["attack"].length/2);
		// attack!
		if(!dying)
		{
			// face gash
			gash.gameObject.active = true;
			gash.parent.transform.rotation = target.transform.rotation;
			gash.parent.transform.RotateAround(gash.parent.transform.position, gash.parent.transform.up, 90);
			// The gash's parent is reparented under the target so the cut follows it. Countdown
			// goes to that parent.
			gash.parent.parent = target.transform;
			
			gash.parent.gameObject.SendMessage("Countdown");
			gash.animation.Play();
			
			target.SendMessage("PlayerHit");
			
			yield return new WaitForSeconds(animation["attack"].length/2);
			// put nose up
			animation.Play("retract");
			yield return new WaitForSeconds(animation["retract"].length);

		}

	}
	
	// hit!
	public IEnumerator Hit()
	{
		// check if already dying or not triggered
		if(!dying && triggered)
		{
			// Hits before triggering are ignored. Setting dying blocks a second hit and cancels
			// any attack still waiting on its animation.
			dying = true;
			
			// activate ichor spray
			spray1.gameObject.active = true;
			spray2.gameObject.active = true;
			spray3.gameObject.active = true;
			
			// change sound
			audio.Stop();
			audio.clip = deathSound;
			audio.Play();
			
			animation.Stop();
			// send target message of hit!
			target.SendMessage("TargetHit", gameObject );
			animation.CrossFade( "die", 0.05f);
			// Off the raycast layers, the dying larva can't absorb further shots.
			gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");

			yield return new WaitForSeconds(1.5f);
			Destroy(gameObject);
		}
	}
}
