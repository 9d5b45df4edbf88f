// The host's part of the game: builds the Demo-2012 level that the scripts expect, with blank placeholder art,
// and plays it on the engine stand-in from typed mouse commands: "click X Y" and "wait S", one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads commands from standard input until input ends or Engine.quit is set. It drives the engine
/// with each accepted command and, after each one, prints Level.View's one-line summary of the
/// active, visible objects. Level.Build stores itself as level 0's builder in Engine.levels before
/// creating anything. It wires the camera's scrGameControl to its clips, texts and start button,
/// hangs the target, trigger box, trap wall and clean-up zone under the camera, and sets up an
/// inactive hornet for the spawner and a larva under its trip zone. Objects made through Shown or
/// Text are the only ones View can list.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Level.Build();
		string line;
		// The loop also ends when ReadLine returns null at the end of input, so piped input needs
		// no closing command.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries lets extra spaces between words through, so "click  400 200"
			// still has three words.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A word that does not parse, such as "4OO" typed with letters, makes the whole line
			// fall to the continue below, so nothing runs and nothing is printed.
			if (words.Length == 3 && words[0] == "click" && Number(words[1], out float x) && Number(words[2], out float y))
			{
				Input.Press(x, y);
				// The press is followed by exactly one 0.02 s frame, so the scripts see the click
				// on that frame.
				Engine.Step(0.02f);
			}
			else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out float seconds))
				Engine.Run(seconds);
			else
				continue;
			// Only reached after a click or a wait; a skipped line prints nothing.
			Console.WriteLine(Level.View());
		}
	}

	// a typed number, with a decimal point whatever the machine's culture
	static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
}

// stands in for the camera's path clip: while the camera's animation plays, it rides forward
public class CameraPath : MonoBehaviour
{
	/// <summary>
	/// Units per second along the camera's forward; at 1 and a 0.02 s frame the camera moves 0.02
	/// units.
	/// </summary>
	public float speed = 1;

	public void Update()
	{
		if (animation.isPlaying)
			transform.position += transform.forward * speed * Time.deltaTime;
	}
}

public static class Level
{
	// the start button stands at this screen point; the mobs come at the centre, 400 300
	public const float startX = 400, startY = 200;

	public static void Build()
	{
		// Registered before anything is created, so the engine can call Build again to reload
		// level 0.
		Engine.levels[0] = Build;
		GameObject camera = Make("Main Camera", 0, 0, 0, null);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<Animation>();
		camera.AddComponent<CameraPath>();
		scrGameControl game = camera.AddComponent<scrGameControl>();
		game.acmiss = Clip("miss");
		game.achit = Clip("hit");
		game.acbonus = Clip("bonus");
		game.acbigbonus = Clip("big bonus");
		game.acstartup = Clip("startup");
		game.acgameover = Clip("game over");
		game.titleobject = Shown("TITLE", 0, 2, 10, null).transform;
		game.gameoverobject = Shown("GAME OVER", 0, 1, 10, null).transform;
		game.scoreDisplay = Text("score", "0", false);
		game.bonusDisplay = Text("bonus", "0", false);
		game.hiscoreDisplay = Text("hi score", "0", false);
		game.timeDisplay = Text("time", "0", false);
		game.infoDisplay = Text("info", "", false);
		game.startButton = Shown("START", 0, -1.92f, 10, null);
		// A solid, non-trigger collider, 4 by 0.8 by 0.2, gives the start button a body to be
		// clicked.
		Box(game.startButton, 4, 0.8f, 0.2f, false);
		game.label2x = Text("2x label", "2x", true);
		game.labelhalf = Text("half label", "1/2", true);
		game.cursorImage = new Texture { width = 16, height = 16 };
		// Match length in seconds; the time display counts down from this 20.
		game.matchTime = 20;
		game.fireRate = 0.5f;
		game.optShowQuitGame = true;

		// The child objects below are given world coordinates, and parenting them to the camera
		// keeps them at those offsets as the camera rides forward.
		GameObject target = Make("target", 0, 0, 1, camera.transform);
		target.AddComponent<scrTransferAttack>();
		Box(target, 2, 2, 0.5f, false).gameObject.layer = 2;
		GameObject triggerBox = Make("TRIGGERBOX", 0, 0, 0, camera.transform);
		Box(triggerBox, 1, 1, 1, true).gameObject.layer = 2;
		Box(Make("trap wall", 0, 0, 3, camera.transform), 20, 20, 0.2f, true).gameObject.AddComponent<scrAtkWall>().gameObject.layer = 2;
		Box(Make("clean-up zone", 0, 0, -2, camera.transform), 20, 20, 1, true).gameObject.AddComponent<scrMobCleanupZone>().gameObject.layer = 2;

		// The bridge's init call prints this object name, so it must stay "MyUnityObject".
		Make("MyUnityObject", 0, 0, 0, null).AddComponent<KongregateInterface>();
		scrTextScroll scroll = game.infoDisplay.AddComponent<scrTextScroll>();
		scroll.message = "CLICK START TO PLAY - SHOOT THE HORNETS AND LARVAE - ";
		scroll.displayLength = 20;
		scroll.scrollSpeed = 0.2f;

		GameObject hornet = Shown("hornet", 0, 0, 0, null);
		// Left inactive as a prefab; the spawner copies it, and tests find it by name with active
		// false.
		hornet.active = false;
		hornet.tag = "MOB";
		Box(hornet, 1, 1, 1, false);
		Rigidbody body = hornet.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		hornet.AddComponent<AudioSource>();
		hornet.AddComponent<Animation>();
		hornet.AddComponent<scrHornetAttack>().acHit = Clip("sting");
		GameObject decal = Shown("sting decal", 0, 0, 0, null);
		decal.active = false;
		hornet.AddComponent<hornetdemo>().goAttackDecal = decal;
		Shown("pfyellowIchorSpray", 0, 0, 0, hornet.transform).active = false;

		GameObject spawnZone = Make("spawner", 0, 0, 14, null);
		spawnZone.tag = "Respawn";
		spawnZone.layer = 2;
		// The centre offset puts the zone's middle at z 14 - 6 = 8, so with depth 13 it spans z
		// 1.5 to 14.5.
		Box(spawnZone, 20, 20, 13, true).center = new Vector3(0, 0, -6);
		scrSpawner spawner = spawnZone.AddComponent<scrSpawner>();
		spawner.spawn = hornet;
		spawner.target = target;
		spawner.spawnRate = 5;
		spawner.spawnBoxSize = new Vector3(0.3f, 0.3f, 0.3f);
		spawnZone.AddComponent<scrSpawnerDisplay>();

		GameObject tripZone = Make("larva trip zone", -3, 0, 10, null);
		// Centred at x -3, z 10, the zone spans x -5.75 to -0.25 and z 9 to 11.
		Box(tripZone, 5.5f, 4, 2, true);
		tripZone.AddComponent<scrLarvaTripZone>().target = triggerBox;
		GameObject larva = Shown("larva_0007", -3, 0, 10, tripZone.transform);
		larva.tag = "MOB";
		larva.AddComponent<AudioSource>();
		larva.AddComponent<Animation>();
		scrLarva larvaScript = larva.AddComponent<scrLarva>();
		larvaScript.attackSound = Clip("slash");
		larvaScript.deathSound = Clip("squish");
		// Builds the names pfichorSpray01 to pfichorSpray03 by string concatenation.
		for (int i = 1; i <= 3; i++)
			Shown("pfichorSpray0" + i, -3, 1, 10, larva.transform);
		GameObject gashHolder = Make("gash holder", -3, 0, 10, larva.transform);
		gashHolder.AddComponent<scrTriggeredObjectDestructor>().timer = 1;
		Shown("larvascreengash", -3, 0, 10, gashHolder.transform).AddComponent<Animation>();
		Make("larvaGroundClod", -3, -1, 10, larva.transform).AddComponent<Animation>();
		GameObject hitBox = Make("larva hit box", -3, 1, 10, larva.transform);
		hitBox.tag = "MOB";
		Box(hitBox, 1, 2, 1, false).gameObject.AddComponent<scrTransferHitUpwards>();
	}

	// what the screen shows: the text of each active TextMesh, the name of each other active object with a MeshRenderer
	public static string View()
	{
		List<string> shown = new List<string>();
		// The order follows Engine.objects, and a TextMesh object is listed with its text, for
		// example "score 0".
		foreach (GameObject go in Engine.objects)
			if (go.active && go.GetComponent<TextMesh>() != null)
				shown.Add(go.name + " " + go.GetComponent<TextMesh>().text);
			else if (go.active && go.GetComponent<MeshRenderer>() != null)
				shown.Add(go.name);
		return string.Join(" | ", shown);
	}

	/// <summary>
	/// Position is set before the parent, and the parent setter keeps world position, so x, y and z
	/// are world coordinates even for children.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		go.transform.parent = parent;
		return go;
	}

	static GameObject Shown(string name, float x, float y, float z, Transform parent)
	{
		GameObject go = Make(name, x, y, z, parent);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>
	/// All texts stand at z 5; prefab labels start inactive and carry scrScaleUp to grow when
	/// copied.
	/// </summary>
	static GameObject Text(string name, string text, bool prefab)
	{
		GameObject go = Make(name, 0, 0, 5, null);
		go.AddComponent<TextMesh>().text = text;
		if (prefab)
		{
			go.active = false;
			go.AddComponent<scrScaleUp>();
		}
		return go;
	}

	static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };
}
