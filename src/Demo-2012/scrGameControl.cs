/*
 * Runs a timed shooting match as a small state machine held in gamestate: 0 waits on the title
 * screen for a click on startButton, 1 is play, and 2 is game over. During play, a click calls
 * Fire, which raycasts from the mouse and sends Hit to whatever it strikes; mobs report kills back
 * through TargetHit, and PlayerHit halves the multiplier. StartGame resets the score and tells
 * every "Respawn"-tagged object to start spawning, and FixedUpdate calls StopGame when time runs
 * out. StopGame saves and submits the high score, then reloads scene 0.
 */
using System;
using System.Collections;
using UnityEngine;

/*

	Game Managerment script that brings it all together

*/

[Serializable]
public class scrGameControl : MonoBehaviour
{
	// shoot
	public GameObject goAmmo;
	public float fireRate = 1.0f;
	/// <summary>
	/// Set while the fireRate lockout after a shot runs; Update does not start Fire while it is
	/// true.
	/// </summary>
	private bool fireWait = false;
	
	//
	// health / score
	private double score = 0.0;
	/// <summary>
	/// Rises by one per kill, doubles on a quick kill, and is halved by integer division on a miss
	/// or a player hit.
	/// </summary>
	private int scoreMultiplier = 0;
	private int hiscore = 0;
	private int gamestate = 0;
	private float matchstarttime;
	private float lastkill;

	public float matchTime = 60.0f;
	// sounds
	public AudioClip acmiss;
	public AudioClip achit;
	public AudioClip acbonus;
	public AudioClip acbigbonus;
	public AudioClip acstartup;
	public AudioClip acgameover;
	//
	// 3d labels
	public Transform titleobject;
	public Transform gameoverobject;
	public Font font;
	//
	// 3d hud labels
	public GameObject scoreDisplay;
	public GameObject bonusDisplay;
	public GameObject startButton;
	public GameObject hiscoreDisplay;
	public GameObject infoDisplay;
	//
	// 3d particle labels
	public GameObject label2x;
	public GameObject labelhalf;
	//
	// timer
	public float elapsedTime;
	public GameObject timeDisplay;
	//
	// clear high score for testing
	public bool clearScore;
	//
	// set in editor
	public bool optShowQuitGame;
	//
	// ui cursor
	public Texture cursorImage;

	private KongregateInterface kong;

	public void Awake()
	{
		kong = (KongregateInterface)FindObjectOfType(typeof(KongregateInterface));
	}
	
	public void Start()
	{
		Screen.showCursor = false;
		animation.Stop();
		// check for hiscore
		if(!PlayerPrefs.HasKey("hi") || clearScore){PlayerPrefs.SetInt("hi",0);}
		// The "hi" key is set to 0 when it is missing or clearScore is ticked, so this read finds
		// a value.
		hiscore = PlayerPrefs.GetInt("hi");
		gameoverobject.gameObject.GetComponent<MeshRenderer>().active = false;
		
	}
	
	public void FixedUpdate()
	{
		if(gamestate==1)
		{
			// Whole seconds since the match started, truncated; with matchTime 60 and 12.7 s
			// elapsed, time is 12 and the display shows 48.
			int time = (int)(Time.realtimeSinceStartup - matchstarttime);
			timeDisplay.GetComponent<TextMesh>().text = (matchTime - time).ToString("n0");
			// check if game is over
			if(time >= matchTime)StartCoroutine(StopGame());
		}
	}

	
	

	public void Update()
	{
		// update high score
		if(score>hiscore)hiscore = checked((int)score);
		hiscoreDisplay.GetComponent<TextMesh>().text = hiscore.ToString("n0");
		
		// game state 1 - play state, start firing 
		if(gamestate==1)		
		{
			if(Input.GetMouseButtonDown(0))
			{	if(!fireWait)StartCoroutine(Fire());
			}
			scoreDisplay.GetComponent<TextMesh>().text = score.ToString("n0");
			bonusDisplay.GetComponent<TextMesh>().text = scoreMultiplier.ToString("n0");
		}
		// gamestate 0 attract mode, wait for start
		else if(gamestate == 0)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Ray r = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				// The match starts only if the first object the ray hits is startButton itself.
				if (Physics.Raycast (r.origin, r.direction, out hit, Mathf.Infinity))
				{
					if(hit.transform.gameObject == startButton)
					{
						StartCoroutine(StartGame());
					}
					
				}
			}	

		}	
	}
	
	public IEnumerator Fire()
	{	

		// check if ray hits mob
		Ray r = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		bool goodhit = false;
		if(Physics.Raycast(r.origin, r.direction, out hit))
		{
			// Hit goes to whatever was struck, mob or not, but only a "MOB" tag counts as a good
			// hit.
			hit.transform.SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
			if(hit.transform.gameObject.tag.Equals("MOB"))
			{
				goodhit = true;
			}
		}
		
		// A miss halves the multiplier, so 5 becomes 2. The miss label is spawned 10 units along
		// the ray and then rotated.
		if(!goodhit)
		{
			// halve bonus
			scoreMultiplier /= 2;
			audio.clip = acmiss;
			audio.Play();
			GameObject missSymbol = (GameObject)Instantiate(labelhalf, r.GetPoint(10), transform.rotation);
			missSymbol.transform.RotateAround (missSymbol.transform.position,missSymbol.transform.up, 180);
			missSymbol.transform.RotateAround (missSymbol.transform.position,missSymbol.transform.right, 90);
		}
		// wait to fire
		fireWait = true;
		yield return new WaitForSeconds(fireRate);
		fireWait = false;
	}
	
	public void TargetHit( GameObject src)
	{	
		
		// Worked example with a multiplier of 3: it becomes 4, and killscore starts at 4. If the
		// last kill was under 0.2 s ago, the multiplier doubles to 8 and the score gains 4 + 8 =
		// 12. Otherwise it gains 4 + 4 = 8.
		scoreMultiplier = checked(scoreMultiplier + 1);
		
		// add to score
		int killscore = scoreMultiplier;
		float sinceLastKill = Time.realtimeSinceStartup - lastkill;
		
		// less than a fifth of a second between kills results in 2x scoring
		audio.clip = achit;
		if(sinceLastKill < 0.2f)
		{
			scoreMultiplier = checked(scoreMultiplier * 2);
			audio.clip = acbigbonus;
			GameObject bonus = (GameObject)Instantiate(label2x, src.transform.position + src.transform.forward + src.transform.up * 0.5f, transform.rotation);
			bonus.transform.RotateAround (bonus.transform.position,bonus.transform.up, 180);
			bonus.transform.RotateAround (bonus.transform.position,bonus.transform.right, 90);
		}
		killscore = checked(killscore + scoreMultiplier);
		
		
		
		
		audio.Play();
		score += killscore;
		lastkill = Time.realtimeSinceStartup;
		
	}
	
	

	
	public void PlayerHit( )
	{	
		// hit halves bonus
		scoreMultiplier /= 2;
	}
	
	public void OnGUI()
	{		
		// present cursor
		Vector3 mpos = Input.mousePosition;
		// GUI y runs downward while mouse y runs upward, hence Screen.height - mpos.y. Half the
		// texture size is subtracted to centre it; with height 600, mouse y 100 and a 32 px image,
		// the top is 484.
		Rect pos = new Rect(mpos.x-(cursorImage.width/2), Screen.height - mpos.y-(cursorImage.height/2), cursorImage.width, cursorImage.height);
		GUI.Label(pos, cursorImage);
	
	
		// check for exit button
		if(optShowQuitGame)if(GUI.Button(new Rect(5,5,150,20), "QUIT GAME"))Application.Quit();
	}
	
	
	
	//
	// clean up and start game
	public IEnumerator StartGame()
	{
		score = 0;
		scoreMultiplier = 0;
		
		GameObject[] spawners = GameObject.FindGameObjectsWithTag("Respawn");
		foreach(GameObject so in spawners)
		{
			so.SendMessage("StartSpawn");
		}
		
		audio.clip = acstartup;
		audio.Play();
		
		// titles
		titleobject.gameObject.GetComponent<MeshRenderer>().active = false;
		
		startButton.active = false;
		infoDisplay.active = false;
		
		gameoverobject.gameObject.GetComponent<MeshRenderer>().active = false;
		
		yield return new WaitForSeconds(0.5f);
		
		
		// Puts the previous kill at least 10 s back, so the first kill cannot earn the quick-kill
		// doubling.
		lastkill = -10;
		
		gamestate = 1;
		
		fireWait = false;
		matchstarttime = Time.realtimeSinceStartup;
		
		animation.Stop();
		animation.Play();
		
	}
	
	
	
	public IEnumerator StopGame()
	{
		// stop spawning
		GameObject[] spawners = GameObject.FindGameObjectsWithTag("Respawn");
		foreach(GameObject so in spawners)
		{
			so.SendMessage("StopSpawn");
		}
		
		// remove all critters
		GameObject[] mobs = GameObject.FindGameObjectsWithTag("MOB");
		foreach(GameObject m in mobs)
		{
			Destroy(m);
		}
		
		
		
		// gamestate becomes 2 before the first yield, so FixedUpdate starts this coroutine only
		// once. The saved value is what Start reads after the reload.
		PlayerPrefs.SetInt("hi",hiscore);
		kong.SubmitStat("High Score",hiscore);
		
		// show gameover
		gamestate = 2;
		audio.clip = acgameover;
		audio.Play();
		
		yield return new WaitForSeconds(1);
		gameoverobject.gameObject.GetComponent<MeshRenderer>().active = true;
		yield return new WaitForSeconds(1);
		// show title object
		titleobject.gameObject.GetComponent<MeshRenderer>().active = true;
		
		
		infoDisplay.active = true;
		
		
		
		yield return new WaitForSeconds(1);
		Application.LoadLevel(0);
	}
}
