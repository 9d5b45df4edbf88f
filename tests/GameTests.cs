/*
 * Checks the game scripts by running them on Engine with simulated frames and clicks, then
 * asserting on active objects, displayed text, private fields and console output. The constructor
 * resets Engine before each test. Parallel runs are turned off for the assembly because the
 * engine's object list, time and input, Console and PlayerPrefs are static and shared. Match tests
 * build the scene with Level.Build, and StartMatch adds a start click and 2 s of play. Private
 * script fields are read and set through reflection with Member.
 */
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests()
	{
		Engine.Reset();
	}

	/// <summary>
	/// Only active objects count, so inactive prefabs such as the hornet are skipped; with no match
	/// Find returns null.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.Find(go => go.name == name && go.active);
	static int Count(string name) => Engine.objects.FindAll(go => go.name == name && go.active).Count;
	static string Text(string name) => Find(name).GetComponent<TextMesh>().text;
	/// <summary>
	/// Takes public and non-public instance fields; a missing field gives null, and the GetValue or
	/// SetValue call on it then throws.
	/// </summary>
	static FieldInfo Member(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
	static scrGameControl Game => Find("Main Camera").GetComponent<scrGameControl>();

	/// <summary>
	/// Swaps Console.Out for a StringWriter while the action runs, then puts the old writer back
	/// and returns everything printed.
	/// </summary>
	static string Printed(System.Action action)
	{
		TextWriter console = System.Console.Out;
		StringWriter printed = new StringWriter();
		System.Console.SetOut(printed);
		action();
		System.Console.SetOut(console);
		return printed.ToString();
	}

	static void Click(float x, float y)
	{
		Input.Press(x, y);
		Engine.Step(0.02f);
	}

	/// <summary>
	/// The collider keeps its default size; only the trigger flag is set.
	/// </summary>
	static GameObject Box(string name, float x, float y, float z, bool trigger)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	// a copy of level 0's hornet prefab, its target set
	static GameObject Hornet(Vector3 position, Quaternion rotation)
	{
		// Copies the inactive prefab that Level.Build made. SetTarget then points the copy at the
		// level's target, which Find can see because it is active.
		GameObject hornet = (GameObject)Object.Instantiate(Engine.objects.Find(go => go.name == "hornet" && !go.active), position, rotation);
		hornet.SendMessage("SetTarget", Find("target"));
		return hornet;
	}

	// level 0, a match started 2 s ago, a hornet coming at the centre
	static void StartMatch()
	{
		Level.Build();
		Engine.Run(0.1f);
		Click(Level.startX, Level.startY);
		Engine.Run(2);
	}

	[Fact]
	public void TextScrollShowsMovesAndWraps()
	{
		GameObject info = new GameObject("info");
		TextMesh mesh = info.AddComponent<TextMesh>();
		scrTextScroll scroll = info.AddComponent<scrTextScroll>();
		scroll.message = "ABCD";
		scroll.displayLength = 3;
		scroll.scrollSpeed = 0.1f;
		Engine.Step(0.02f);
		Assert.Equal("ABC", mesh.text);
		Engine.Run(0.12f);
		Assert.Equal("BCD", mesh.text);
		// The text shifts twice more, BCD to CDA to DAB, wrapping from the end of "ABCD" back to
		// its start.
		Engine.Run(0.24f);
		Assert.Equal("DAB", mesh.text);
		Engine.Run(0.12f);
		Assert.Equal("ABC", mesh.text);
	}

	[Fact]
	public void KongregateBridgeInitsTakesTheUserSubmitsAndStaysSingle()
	{
		GameObject first = new GameObject("MyUnityObject");
		KongregateInterface kong = first.AddComponent<KongregateInterface>();
		GameObject second = new GameObject("MyUnityObject");
		second.AddComponent<KongregateInterface>();
		// The second bridge is destroyed in the first frame, leaving only the first object in
		// Engine.objects.
		Assert.Contains("kongregateUnitySupport.initAPI( 'MyUnityObject', 'OnKongregateAPILoaded' )", Printed(() => Engine.Step(0.02f)));
		Assert.Equal(new[] { first }, Engine.objects);
		// The payload holds id, name and token, split at "|".
		first.SendMessage("OnKongregateAPILoaded", "7|ann|token");
		Assert.Equal(7, Member(kong, "userID").GetValue(kong));
		Assert.Equal("ann", Member(kong, "userName").GetValue(kong));
		Assert.Contains("kongregate.stats.submit('High Score', 12)", Printed(() => kong.SubmitStat("High Score", 12)));
	}

	[Fact]
	public void ClickOnStartButtonStartsTheMatchAndQuitGameQuits()
	{
		Level.Build();
		Engine.Run(0.1f);
		// A click 40 px below the start button misses it, and the title screen stays.
		Click(Level.startX, Level.startY + 40);
		Assert.True(Find("START").active);
		Click(Level.startX, Level.startY);
		Assert.Equal(0, Count("TITLE") + Count("START") + Count("info"));
		scrSpawner spawner = Find("spawner").GetComponent<scrSpawner>();
		Assert.False((bool)Member(spawner, "spawnComplete").GetValue(spawner));
		Engine.Run(0.48f);
		// The clock still shows 0 at 0.48 s after the start click; by 0.52 s it shows the 20 s
		// matchTime, and after one more second it shows 19.
		Assert.Equal("0", Text("time"));
		Engine.Run(0.04f);
		Assert.Equal("20", Text("time"));
		Engine.Run(1);
		Assert.Equal("19", Text("time"));
		// With optShowQuitGame set, a click at 80, 585 quits the game.
		Click(80, 585);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void HostSkipsAMistypedCommandAndReadsDecimalPointsOnAnyMachine()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German culture writes decimals with a comma, so "0.5" would misparse unless Program
		// parses with the invariant culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		System.Console.SetIn(new StringReader("click 4OO 200\nwait 0.5\nclick 400 200\n"));
		Printed(Program.Main);
		CultureInfo.CurrentCulture = culture;
		// Only the wait and the one valid click advance time: 0.5 + 0.02 = 0.52 s.
		Assert.Equal(0.52f, Time.realtimeSinceStartup, 3);
		Assert.Equal(0, Count("START"));
	}

	[Fact]
	public void ShotsScoreMissesHalveQuickKillsDoubleAndPlayerHitsHalve()
	{
		StartMatch();
		// A click at the screen centre hits the hornet coming at it.
		Click(400, 300);
		Assert.Equal("2", Text("score"));
		Assert.Equal("1", Text("bonus"));
		Engine.Run(0.4f);
		// This miss comes 0.42 s after the hit, inside the 0.5 s fireRate, and shows no half
		// label; the next one, at 0.54 s, does.
		Click(700, 500);
		Assert.Equal(0, Count("half label"));
		Engine.Run(0.1f);
		Click(700, 500);
		Assert.Equal("0", Text("bonus"));
		Assert.Equal(1, Count("half label"));
		// Two hornets killed in the same frame take the bonus from 0 to 4 and show the 2x label.
		GameObject first = Hornet(new Vector3(0, 5, 10), Quaternion.identity), second = Hornet(new Vector3(0, 5, 10), Quaternion.identity);
		first.SendMessage("Hit");
		second.SendMessage("Hit");
		Engine.Step(0.02f);
		Assert.Equal("4", Text("bonus"));
		Assert.Equal(1, Count("2x label"));
		// A hit on the player halves the bonus from 4 to 2.
		Find("Main Camera").SendMessage("PlayerHit");
		Engine.Step(0.02f);
		Assert.Equal("2", Text("bonus"));
	}

	[Fact]
	public void MatchEndStopsClearsSavesSubmitsAndReloads()
	{
		StartMatch();
		Click(400, 300);
		GameObject camera = Find("Main Camera");
		// Stopping the camera's forward ride keeps the trigger box where it is while the match
		// plays out.
		camera.GetComponent<CameraPath>().speed = 0;
		// Counted from the start click, 2 + 0.02 + 18.4 = 20.42 s have passed, just short of the
		// end of the 20 s clock that began at about 0.52 s; the next 0.2 s crosses it.
		Engine.Run(18.4f);
		Assert.True(Find("spawner").GetComponent<scrSpawner>().spawnOn);
		string printed = Printed(() => Engine.Run(0.2f));
		Assert.False(Find("spawner").GetComponent<scrSpawner>().spawnOn);
		Assert.Empty(GameObject.FindGameObjectsWithTag("MOB"));
		Assert.Equal(2, PlayerPrefs.GetInt("hi"));
		Assert.Contains("kongregate.stats.submit('High Score', 2)", printed);
		Engine.Run(1);
		Assert.True(Find("GAME OVER").active);
		Engine.Run(2.1f);
		// A new camera means level 0 was rebuilt, and it shows the saved hi score of 2.
		Assert.NotSame(camera, Find("Main Camera"));
		Assert.Equal("2", Text("hi score"));
		Engine.Reset();
		PlayerPrefs.SetInt("hi", 5);
		Level.Build();
		// With clearScore set, the stored hi score of 5 is shown as 0.
		Game.clearScore = true;
		Engine.Step(0.02f);
		Assert.Equal("0", Text("hi score"));
	}

	[Fact]
	public void SpawnerSpawnsOnlyWhileStartedAndTheTriggerBoxIsInItsZone()
	{
		GameObject mob = Box("mob", 0, 0, 0, false);
		mob.active = false;
		mob.AddComponent<scrHornetAttack>();
		GameObject target = Box("target", 0, 50, 0, false);
		GameObject zone = Box("zone", 10, 0, 0, true);
		scrSpawner spawner = zone.AddComponent<scrSpawner>();
		spawner.spawn = mob;
		spawner.target = target;
		spawner.spawnRate = 1;
		spawner.spawnBox = new Vector3(0, 5, 0);
		spawner.spawnBoxSize = new Vector3(1, 1, 1);
		zone.AddComponent<scrSpawnerDisplay>();
		GameObject triggerBox = Box("TRIGGERBOX", -10, 0, 0, false);
		Engine.Step(0.02f);
		// One frame of scrSpawnerDisplay adds 24 lines to Engine.lines.
		Assert.Equal(24, Engine.lines.Count);
		// Pass 0 never sends StartSpawn, so nothing spawns. Pass 1 ends by moving the trigger box
		// out, and pass 2 ends with StopSpawn while the box stays in the zone.
		for (int pass = 0; pass < 3; pass++)
		{
			if (pass > 0)
				zone.SendMessage("StartSpawn");
			triggerBox.transform.position = zone.transform.position;
			Engine.Step(0.02f);
			int before = Count("mob");
			Assert.Equal(pass > 0 ? 1 : 0, before);
			if (pass > 0)
			{
				Vector3 p = Find("mob").transform.position;
				// The zone at x 10 plus the spawn box offset of y 5, jittered within a box of size
				// 1, keeps each coordinate within one unit of 10, 5 and 0.
				Assert.InRange(p.x, 9, 11);
				Assert.InRange(p.y, 4, 6);
				Assert.InRange(p.z, -1, 1);
				Assert.Same(target, Find("mob").GetComponent<scrHornetAttack>().target);
				// At spawnRate 1, 1.2 s is enough for a second mob.
				Engine.Run(1.2f);
				Assert.Equal(2, Count("mob"));
			}
			if (pass == 2)
				zone.SendMessage("StopSpawn");
			else
				triggerBox.transform.position = new Vector3(-10, 0, 0);
			Engine.Run(2);
			// Once the trigger box leaves, or after StopSpawn, no third mob appears in 2 s.
			Assert.Equal(pass > 0 ? 2 : 0, Count("mob"));
			triggerBox.transform.position = new Vector3(-10, 0, 0);
			Engine.objects.FindAll(go => go.name == "mob" && go.active).ForEach(Object.Destroy);
			Engine.Step(0.02f);
		}
	}

	[Fact]
	public void HornetFliesStingsAtTheWallAndDiesWhenShot()
	{
		Level.Build();
		Engine.Step(0.02f);
		scrGameControl game = Game;
		// The multiplier starts at 4, so the sting's halving to 2 can be seen.
		Member(game, "scoreMultiplier").SetValue(game, 4);
		GameObject hornet = Hornet(new Vector3(0, 0, 6), Quaternion.identity);
		// Flying from z 6 toward the target at z 1, the hornet is between z 4 and 5 after 0.5 s.
		Engine.Run(0.5f);
		Assert.InRange(hornet.transform.position.z, 4, 5);
		Engine.Run(1.2f);
		AudioSource sound = hornet.GetComponent<AudioSource>();
		Assert.True(sound.isPlaying && sound.clip.name == "sting");
		Assert.Equal(2, Member(game, "scoreMultiplier").GetValue(game));
		Assert.Equal("hover_sting", hornet.animation.playing);
		Assert.Equal(1, Count("sting decal"));
		hornet.SendMessage("Hit");
		// Read after the first Hit. The check below shows the second Hit on the dying hornet adds
		// nothing, leaving the score at 6.
		double score = (double)Member(game, "score").GetValue(game);
		hornet.SendMessage("Hit");
		Engine.Step(0.02f);
		Assert.Equal("die", hornet.animation.playing);
		Assert.NotNull(Find("pfyellowIchorSpray"));
		Engine.Run(0.5f);
		Assert.Equal(6.0, score);
		Assert.Equal(score, Member(game, "score").GetValue(game));
		Assert.True(hornet.transform.position.y < -0.5);
		Engine.Run(1);
		Assert.DoesNotContain(hornet, Engine.objects);
		// A grounded hornet turned 180 degrees about y ends up lunging instead.
		GameObject walker = Hornet(new Vector3(0, 0, 6), Quaternion.Euler(0, 180, 0));
		walker.GetComponent<scrHornetAttack>().ground = true;
		Engine.Run(2.8f);
		Assert.Equal("lunge", walker.animation.playing);
	}

	[Fact]
	public void LarvaWakesInItsTripZoneAttacksAndDiesWhenShotAwake()
	{
		Level.Build();
		Engine.Step(0.02f);
		scrGameControl game = Game;
		GameObject larva = Find("larva_0007");
		// A Hit on the sleeping larva sprays no ichor.
		larva.SendMessage("Hit");
		Engine.Step(0.02f);
		Assert.Null(Find("pfichorSpray01"));
		Member(game, "scoreMultiplier").SetValue(game, 4);
		// With the camera at z 9, its child trigger box spans x -0.5 to 0.5 and z 8.5 to 9.5,
		// which overlaps the trip zone's x -5.75 to -0.25 and z 9 to 11.
		game.transform.position = new Vector3(0, 0, 9);
		Engine.Step(0.02f);
		Assert.True(Engine.objects.Find(go => go.name == "larvaGroundClod").animation.isPlaying);
		Assert.Equal("awake", larva.animation.playing);
		Engine.Run(1.5f);
		Assert.NotNull(Find("larvascreengash"));
		// The gash is moved under the camera, so it stays on screen as the camera moves.
		Assert.Same(game.transform, Find("gash holder").transform.parent);
		Assert.Equal(2, Member(game, "scoreMultiplier").GetValue(game));
		Engine.Run(1);
		// It is gone after the destructor's 1 s timer.
		Assert.Null(Find("gash holder"));
		// A Hit on the child hit box reaches the larva, which is now awake, and it dies with three
		// sprays.
		Find("larva hit box").SendMessage("Hit");
		Assert.Equal(3, Count("pfichorSpray01") + Count("pfichorSpray02") + Count("pfichorSpray03"));
		Assert.Equal("squish", larva.GetComponent<AudioSource>().clip.name);
		Assert.Equal(6.0, Member(game, "score").GetValue(game));
		Engine.Run(1.6f);
		Assert.DoesNotContain(larva, Engine.objects);
		GameObject empty = new GameObject("empty zone");
		empty.AddComponent<scrLarvaTripZone>();
		Engine.Step(0.02f);
		// A trip zone with no larva under it removes itself after one frame.
		Assert.DoesNotContain(empty, Engine.objects);
	}

	class Shootable : MonoBehaviour
	{
		public float damage;

		public void Hit(float amount)
		{
			damage = amount;
		}
	}

	[Fact]
	public void AmmoHitsAMobOrBurnsOut()
	{
		Shootable mob = Box("mob", 4, 0, 0, false).AddComponent<Shootable>();
		mob.gameObject.tag = "MOB";
		GameObject hit = Box("ammo", 0, 0, 0, false), miss = Box("ammo", 0, 0, 5, false);
		// Turned 90 degrees about y, this round flies along +x toward the mob at x 4; the other
		// faces +z and meets nothing.
		hit.transform.rotation = Quaternion.Euler(0, 90, 0);
		foreach (GameObject ammo in new[] { hit, miss })
		{
			ammo.AddComponent<Rigidbody>().useGravity = false;
			scrAmmo script = ammo.AddComponent<scrAmmo>();
			script.charge = 150;
			script.damage = 2;
		}
		Engine.Run(1.5f);
		Assert.Equal(2, mob.damage);
		Assert.DoesNotContain(hit, Engine.objects);
		Assert.Contains(miss, Engine.objects);
		Engine.Run(1.6f);
		Assert.DoesNotContain(miss, Engine.objects);
	}

	[Fact]
	public void EffectsGrowLabelsCleanUpMobsAndDestroyOnCountdown()
	{
		GameObject label = new GameObject("label");
		label.AddComponent<scrScaleUp>().rate = 2;
		Box("clean-up zone", 20, 0, 0, true).AddComponent<scrMobCleanupZone>();
		GameObject mob = Box("mob", 20, 0, 0, false), other = Box("other", 20, 0, 0, false);
		mob.tag = "MOB";
		GameObject holder = new GameObject("holder");
		holder.AddComponent<scrTriggeredObjectDestructor>().timer = 0.5f;
		Engine.Step(0.02f);
		holder.SendMessage("Countdown");
		// The MOB-tagged object inside the clean-up zone is removed after one frame, and the
		// untagged one stays.
		Assert.DoesNotContain(mob, Engine.objects);
		Assert.Contains(other, Engine.objects);
		Engine.Run(0.46f);
		// At 0.46 s into the 0.5 s countdown the holder still exists; 0.04 s later it is gone.
		Assert.Contains(holder, Engine.objects);
		Engine.Run(0.04f);
		Assert.DoesNotContain(holder, Engine.objects);
		Vector3 scale = label.transform.localScale;
		// The label has grown for 0.02 + 0.46 + 0.04 = 0.52 s at rate 2, so its scale is 1 + 2 ×
		// 0.52 = 2.04 on each axis.
		Assert.All(new[] { scale.x, scale.y, scale.z }, size => Assert.Equal(2.04, size, 3));
	}
}
