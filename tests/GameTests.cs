/*
 * Tests play the game and AR scenes through Example.Command text commands and single Engine.Frame
 * steps, then check the live objects in Engine.objects, the lines in GUI.shown, console text
 * captured in a StringWriter, and PlayerPrefs. Tap, Until and Creature build the player's inputs
 * and wait on the results. StatsServer routes every HttpClient request to a local listener that
 * appends each posted record to a temp file, so the AR tests can read what was sent.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/** Drives the scenes that the example builds by frames and taps, as a player does; the engine's state is shared, so each test starts from a freshly loaded scene and an empty PlayerPrefs file **/
public class GameTests
{
	/// <summary>
	/// Count searches the whole of this text, so its counts grow through the test and include
	/// output from the constructor's first load.
	/// </summary>
	private readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		File.Delete("PlayerPrefs.txt");
		Console.SetOut(output);
		// Reset here because the pause test leaves timeScale at 0 if it fails before resuming.
		Time.timeScale = 1;
		Example.Load("Game");
		Example.Command("wait 0.1");
	}

	private static GameObject Find(string name) => GameObject.Find(name);

	/// <summary>
	/// A destroyed object is still referenced by the test, so liveness is checked by membership in
	/// Engine.objects rather than by a null test.
	/// </summary>
	private static bool Live(GameObject go) => Engine.objects.Contains(go);

	private static bool Shown(string text) => GUI.shown.Any(line => line.Contains(text));

	/// <summary>
	/// The text is a regular expression; the patterns used here contain no metacharacters.
	/// </summary>
	private int Count(string text) => Regex.Matches(output.ToString(), text).Count;

	/** A touch at screen point (x, y) and the frame that reads it **/
	private static void Tap(float x, float y)
	{
		Example.Command($"tap {(int)x} {(int)y}");
		Engine.Frame();
	}

	/// <summary>
	/// World x and z are used directly as screen x and y, truncated to whole pixels by the other
	/// overload.
	/// </summary>
	private static void Tap(GameObject go) => Tap(go.transform.position.x, go.transform.position.z);

	private static void Until(Func<bool> done, float seconds)
	{
		// The budget assumes 30 frames per second, so 7 seconds allows 210 frames. The check runs
		// once more in the assert, so a check with side effects runs one extra time.
		for (int i = 0; i < seconds * 30 && !done(); i++) Engine.Frame();
		Assert.True(done());
	}

	/** A creature of the type out at the spawn point, as a hole lets it out **/
	private static GameObject Creature(string type, int spawnPoint)
	{
		Hole hole = Find("GameManager").GetComponent<Spawner>().prefabHole.GetComponent<Hole>();
		// Any type other than the two named ones gets the boss prefab.
		Transform prefab = type == "Mummy" ? hole.prefabMummy : type == "MummyFast" ? hole.prefabMummyFast : hole.prefabMummyBoss;
		return ((Transform)UnityEngine.Object.Instantiate(prefab, Find("SpawnPoint" + spawnPoint).transform.position, Quaternion.identity)).gameObject;
	}

	/** The stats server stand-in on a free port, with HttpClient's proxy pointed at it **/
	private static HttpListener StatsServer(string file)
	{
		// Port 0 lets the OS choose a free port; the probe is stopped so the server can bind that
		// port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// A proxy sends each request to this port whatever host it names.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
		return CountServer.Start(port, file, "YOUR_FORM_HASH");
	}

	[Fact]
	public void RoundStartsWithHowToPlayThenSpawningAndMusic()
	{
		PlayerPrefs.SetInt("high_score", 7);
		Example.Load("Game");
		// After the reload, HowToPlay is still up at 4.9 s and gone by 5.1 s, and the music starts
		// in that same window.
		Example.Command("wait 4.9");
		Assert.True(Shown("Score : 0") && Shown("High Score : 7") && Find("HowToPlay").renderer.enabled);
		Assert.Equal(0, Count("SoundBGMummy plays"));
		Example.Command("wait 0.2");
		Assert.Null(Find("HowToPlay"));
		Assert.Equal(1, Count("SoundBGMummy plays"));
		Until(() => Find("Hole(Clone)") != null, 2.1f);
	}

	[Fact]
	public void HolesLetOutCreaturesAndABigBossComesAfterThirty()
	{
		Spawner spawner = Find("GameManager").GetComponent<Spawner>();
		spawner.spawnTime = 0.1f;
		spawner.spawnTimeRandom = 0;
		var holes = new System.Collections.Generic.HashSet<GameObject>();
		GameObject first = null;
		int frame = 0, letOut = 0, closed = 0;
		Until(() =>
		{
			frame++;
			// Holes are gathered only until the boss appears, so the count below covers the holes
			// made before it.
			if (Find("MummyBigBoss(Clone)") == null) holes.UnionWith(Engine.objects.Where(o => o.name == "Hole(Clone)"));
			first ??= holes.FirstOrDefault();
			// Records the first frame on which a creature stands exactly at the first hole's
			// position.
			if (first != null && letOut == 0 && Engine.objects.Any(o => o.name.StartsWith("Mummy") && o.transform.position.Equals(first.transform.position))) letOut = frame;
			if (first != null && closed == 0 && !Live(first)) closed = frame;
			return closed > 0 && Find("MummyBigBoss(Clone)") != null;
		}, 12);
		Assert.Equal(0.04f, first.transform.localScale.x);
		// At 30 frames per second, 45 frames is a 1.5 s gap between letting the creature out and
		// the hole closing.
		Assert.InRange(closed - letOut, 45, 46);
		Assert.Equal(30, holes.Count);
		Assert.Contains(Find("MummyBigBoss(Clone)").transform.position.x, new[] { 112f, 912f });
	}

	[Fact]
	public void CreatureWalksToTheGoldAndStealsOne()
	{
		GameObject mummy = Creature("Mummy", 15);
		Example.Command("wait 1");
		GameObject shadow = Find("Shadow(Clone)");
		// The shadow's x tracks its creature.
		Assert.Equal(mummy.transform.position.x, shadow.transform.position.x);
		Assert.True(mummy.transform.position.x > 213);
		// Reaching the gold raises numGold and removes the creature. Its shadow lingers for about
		// 2 s, as the checks at 1.9 s and 2.1 s below show.
		Until(() => AreaGold.numGold == 1, 7);
		Assert.False(Live(mummy));
		Assert.Equal(1, Count("sound: Steal"));
		Example.Command("wait 1.9");
		Assert.True(Live(shadow));
		Example.Command("wait 0.2");
		Assert.False(Live(shadow));
	}

	[Fact]
	public void TapKillsACreatureForItsScore()
	{
		GameObject mummy = Creature("Mummy", 15);
		Example.Command("wait 1");
		// A tap away from the creature neither kills it nor scores.
		Tap(100, 700);
		Assert.True(Live(mummy) && Shown("Score : 0"));
		Tap(mummy);
		Assert.False(Live(mummy));
		Assert.True(Shown("Score : 10") && Find("EfxHitMummy(Clone)") != null);
		Assert.Equal(1, Count("sound: Die"));
		GameObject body = Find("MummyDie(Clone)");
		// The body stays opaque at 0.8 s, has started fading by 1.1 s and is gone by 4.5 s.
		Example.Command("wait 0.8");
		Assert.Equal(1, body.renderer.material.color.a);
		Example.Command("wait 0.3");
		Assert.True(body.renderer.material.color.a < 1);
		Example.Command("wait 3.4");
		Assert.False(Live(body));
		// A creature tapped 0.2 s after it appears still dies for 10, which brings the score to
		// 20.
		GameObject growing = Creature("Mummy", 15);
		Example.Command("wait 0.2");
		Tap(growing);
		Assert.False(Live(growing));
		Assert.True(Shown("Score : 20"));
	}

	[Fact]
	public void BossTakesThreeTaps()
	{
		GameObject boss = Creature("MummyBoss", 15);
		Example.Command("wait 1");
		Tap(boss);
		Tap(boss);
		Assert.True(Live(boss) && Shown("Score : 0"));
		// Each tap that does not kill plays Hit and leaves its own hit effect.
		Assert.Equal(2, Count("sound: Hit"));
		Assert.Equal(2, Engine.objects.Count(o => o.name == "EfxHitMummy(Clone)"));
		Tap(boss);
		Assert.False(Live(boss));
		Assert.True(Shown("Score : 30"));
	}

	[Fact]
	public void RoundEndsAtTheThirdGoldWithTheResultsAndTheCameraButton()
	{
		GameObject mummy = Creature("Mummy", 15);
		Example.Command("wait 1");
		Tap(mummy);
		Until(() =>
		{
			// Checked on every frame, so the results must not appear before the third gold is
			// stolen.
			Assert.True(AreaGold.numGold == 3 || !Shown("New High Score") && !Shown("Total Score"));
			// A red colour on the line marks a new high score. Here it is one kill at 10 points,
			// as the next check shows.
			return Shown("New High Score : 10 RGBA(1.00, 0.00, 0.00, 1.00)");
		}, 60);
		Assert.True(Shown("X    1   =   10"));
		Assert.Equal(10, PlayerPrefs.GetInt("high_score"));
		Assert.Equal(1, Count("SoundBGMummy stops"));
		Example.Command("wait 3.5");
		Assert.DoesNotContain(Engine.objects, o => o.name is "Mummy(Clone)" or "MummyFast(Clone)" or "MummyBoss(Clone)" or "Hole(Clone)");
		// These screen coordinates hit the camera button, which opens the DateDatabase scene.
		Tap(382, 244);
		Assert.NotNull(Find("DateDatabase"));
	}

	[Fact]
	public void TiedHighScoreCountsAsNewAndResetStartsANewRound()
	{
		PlayerPrefs.SetInt("high_score", 10);
		Example.Load("Game");
		Example.Command("wait 0.1");
		GameObject mummy = Creature("Mummy", 15);
		Example.Command("wait 1");
		Tap(mummy);
		// A score equal to the stored high score still shows in red as new.
		Until(() => Shown("New High Score : 10 RGBA(1.00, 0.00, 0.00, 1.00)"), 60);
		Tap(382, 524);
		// One more frame lets the new round's GUI draw.
		Engine.Frame();
		Assert.True(Shown("Score : 0") && Shown("High Score : 10") && !Shown("New High Score") && Find("HowToPlay") != null);
		Until(() => Shown("Total Score : 0"), 60);
		// A round that scores 0 shows its total without a colour and leaves the stored high score
		// at 10.
		Assert.False(Shown("Total Score : 0 RGBA"));
		Assert.Equal(10, PlayerPrefs.GetInt("high_score"));
	}

	[Fact]
	public void PauseFreezesTimeMusicAndTaps()
	{
		GameObject mummy = Creature("Mummy", 15);
		// Waiting 5.2 s passes the how-to-play period, so the music is already playing when the
		// pause button at (999, 743) is tapped.
		Example.Command("wait 5.2");
		Tap(999, 743);
		Assert.True(Shown("Pause") && Time.timeScale == 0);
		Assert.Equal(1, Count("SoundBGMummy stops"));
		Vector3 at = mummy.transform.position;
		Example.Command("wait 1");
		Tap(mummy);
		Assert.True(Live(mummy) && Shown("Score : 0"));
		// With timeScale at 0 the creature does not move, and taps on it are ignored.
		Assert.Equal(at, mummy.transform.position);
		Tap(999, 743);
		Assert.True(!Shown("Pause") && Time.timeScale == 1);
		// The music count is cumulative: one start at round begin and one on resume.
		Assert.Equal(2, Count("SoundBGMummy plays"));
		Example.Command("wait 0.5");
		Assert.NotEqual(at, mummy.transform.position);
	}

	[Fact]
	public void WallRemovesPlainCreaturesAndShadows()
	{
		Creature("MummyBoss", 15);
		Example.Command("wait 1");
		GameObject[] otherShadow = { Find("Shadow(Clone)") };
		GameObject mummy = Creature("Mummy", 0);
		// A plain creature from spawn point 0 is gone within 4.5 s, steals no gold and leaves only
		// the boss's shadow.
		Example.Command("wait 4.5");
		Assert.False(Live(mummy));
		Assert.Equal(otherShadow, Engine.objects.Where(o => o.name == "Shadow(Clone)"));
		GameObject fast = Creature("MummyFast", 0);
		Example.Command("wait 2.2");
		Assert.True(Live(fast));
		// The fast creature is still alive, yet no new shadow is listed for it.
		Assert.Equal(otherShadow, Engine.objects.Where(o => o.name == "Shadow(Clone)"));
		Assert.Equal(0, AreaGold.numGold);
	}

	[Fact]
	public void SpawnPointsStayHidden()
	{
		GameObject point = Find("SpawnPoint3");
		Assert.False(point.renderer.enabled);
		point.renderer.enabled = true;
		Engine.Frame();
		// Something in the scene turns the renderer off again within one frame.
		Assert.False(point.renderer.enabled);
	}

	[Fact]
	public void MarkerStatisticsReachTheStatsServer()
	{
		string file = Path.GetTempFileName();
		using HttpListener server = StatsServer(file);
		Example.Load("AR");
		Example.Command("track Marker1 found");
		// 3.5 s of tracking is reported as 3 s, so the fraction of a second is dropped.
		Example.Command("wait 3.5");
		Example.Command("track Marker1 lost");
		Example.Command("wait 1");
		DateTime now = DateTime.Now;
		string record = Assert.Single(File.ReadAllLines(file));
		// The date is written day/month/year with no zero padding.
		Assert.StartsWith($"Marker1 {now.Day}/{now.Month}/{now.Year} ", record);
		Assert.EndsWith(" viewed 0 h 0 min 3 s", record);
	}

	[Fact]
	public void LostAgainPostsNothingAndAFailedPostPrintsItsError()
	{
		string file = Path.GetTempFileName();
		HttpListener server = StatsServer(file);
		Example.Load("AR");
		// A second "lost" with no "found" before it posts nothing, so the file keeps one record.
		foreach (string command in new[] { "track Marker2 found", "wait 1", "track Marker2 lost", "wait 1", "track Marker2 lost", "wait 1" }) Example.Command(command);
		Assert.Single(File.ReadAllLines(file));
		// With the listener closed, the next post fails. It adds no record and prints an error
		// instead of a second success message.
		server.Close();
		foreach (string command in new[] { "track Marker2 found", "wait 1", "track Marker2 lost", "wait 1" }) Example.Command(command);
		Assert.Single(File.ReadAllLines(file));
		Assert.Equal(1, Count("Add Data Success"));
		Assert.Contains("Connection refused", output.ToString());
	}
}
