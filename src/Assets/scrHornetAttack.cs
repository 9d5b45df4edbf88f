using System;
using System.Collections;
using UnityEngine;

//
//	Enemy AI, in this case the demo one for the trailer
//

[Serializable]
public class scrHornetAttack : MonoBehaviour
{
	public float spd = 3;
	public bool moving = true;			// hornet is moving
	public bool dead = false;			// hornet is dead
	public GameObject target;		// target to move towards
	private Vector3 targetPosition;
	public bool ground = false;			// hornet is grounded
	public int points = 1;

	// audio
	public AudioClip acHit;
	
	
	// move towards target
	public void SetTarget( GameObject t )
	{
		target = t;
		targetPosition = t.transform.position;
	}

	// Use this for initialization
	public void Start () 
	{
		spd += UnityEngine.Random.Range(0,1);
		if(!ground)SendMessage( "Hover" );
		else SendMessage( "Walk" );
		
	}
	
	private float minRange = 0.1f;
	public void Update() 
	{
		
		// target locked
		if( !ground && moving )
		if (target != null )
		{
			
			// Aims at the nearest point on the target's collider rather than its pivot, so the
			// approach ends at the surface.
			targetPosition = target.collider.ClosestPointOnBounds( transform.position );

			transform.LookAt( targetPosition );
			float dist = Vector3.Distance( targetPosition, transform.position);
			Debug.DrawLine(transform.position, targetPosition, Color.red);
			// Advances only while farther than minRange (0.1) from that point. Closer than that,
			// it holds position but keeps facing it.
			if(dist > minRange) transform.position += transform.forward * spd * Time.deltaTime;
		}
		// keep moving
		else
		{
			transform.position += transform.forward * spd * Time.deltaTime;
		}
		 
		// dead
		if( dead )
		{
			SendMessage( "Die" );
		}
		// stop moving, do sting
		else if( !ground && !moving )
		{
			
			SendMessage( "Sting" );
			
			// turn towards parent origin point
			transform.LookAt( target.transform.parent.position );

		}
		else if ( !moving && ground )
		{
			SendMessage( "Lunge" );
		}
	}

	// on hitting player object!
	public void Attack()
	{
		if( !dead )
		{
			moving = false;
			// in case we missed the target...
			if( target != null) transform.LookAt( target.transform.position );
			// had to set default audio use to 1.0 apparently
			audio.clip = acHit;
			audio.volume = 1.0f;
			audio.Play();
			target.SendMessage( "PlayerHit" );
		}
	}
	
	/// <summary>
	/// Runs only once, because dead blocks repeat hits. Update then sends Die each frame while the
	/// body falls for 1.5 seconds before removal.
	/// </summary>
	public IEnumerator Hit()
	{
		if( !dead )
		{
			dead = true;
			moving = false;
			
			// On Ignore Raycast the falling body no longer catches the game control's shot
			// raycasts.
			gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
			// Scoring goes to the target, with this hornet as the source.
			target.SendMessage( "TargetHit", gameObject );
			
			
			// let it fall like a rock, bounce off the ground and collide with objects
			
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;
			
			
			yield return new WaitForSeconds(1.5f);
			
			
			Destroy(gameObject);
			
		}
	}
}
