using System;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds each scene's objects and prefabs, loads the scene named as the
/// first argument (default "Game"), runs the frames and reads the typed commands.
/// </summary>
public static class Example
{
	public static void Main(string[] args)
	{
		Load(args.Length > 0 ? args[0] : "Game");
		string line;
		while((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Load(string scene)
	{
		Engine.scenes["Game"] = Game;
		Engine.scenes["AR"] = AR;
		Application.LoadLevel(scene);
	}

	/** wait S, tap X Y, track NAME found|lost, show **/
	public static void Command(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject target = word.Length == 3 && word[0] == "track" ? GameObject.Find(word[1]) : null;
		if(word.Length == 2 && word[0] == "wait") { Engine.Wait(float.Parse(word[1])); }
		else if(word.Length == 3 && word[0] == "tap") { Engine.Tap(float.Parse(word[1]), float.Parse(word[2])); }
		else if(target != null && word[2] == "found") { target.GetComponent<TrackableBehaviour>().SetStatus(TrackableBehaviour.Status.TRACKED); }
		else if(target != null && word[2] == "lost") { target.GetComponent<TrackableBehaviour>().SetStatus(TrackableBehaviour.Status.NOT_FOUND); }
		else if(line.Trim() == "show") { Engine.Show(); }
		else { Console.WriteLine("commands: wait S, tap X Y, track NAME found, track NAME lost, show"); }
	}

	/** The touch game: screen point (x, y) is world (x, 0, y), the gold at the centre **/
	static void Game()
	{
		Make("Main Camera", 512, 384, false).AddComponent<Camera>().transform.position = new Vector3(512, 100, 384);
		GameObject howto = Make("HowToPlay", 512, 384, true);
		Make("AreaGold", 512, 384, false).AddComponent<AreaGold>();
		Make("Sound", 512, 384, false).AddComponent<AudioSource>();
		Make("SoundBGMummy", 512, 384, false).AddComponent<AudioSource>();

		Transform hit = Make("EfxHitMummy", 0, 0, false).transform; // No renderer
		Engine.Prefab(hit.gameObject);
		Transform die = Prefab("MummyDie", 0).AddComponent<MummyDie>().transform;
		Transform shadow = Prefab("Shadow", 15).AddComponent<Shadow>().transform;
		Hole hole = Prefab("Hole", 0).AddComponent<Hole>();
		hole.transform.localScale = new Vector3(0.04f, 0.04f, 0.04f); // Grows in 50 frames
		hole.prefabMummy = Creature("Mummy", 1, 10, 6, hit, die, shadow);
		hole.prefabMummyFast = Creature("MummyFast", 1, 20, 3, hit, die, shadow);
		hole.prefabMummyBoss = Creature("MummyBoss", 3, 30, 8, hit, die, shadow);
		hole.prefabMummyBigBoss = Creature("MummyBigBoss", 10, 100, 10, hit, die, shadow);

		GameObject manager = Make("GameManager", 0, 0, false);
		GameManager game = manager.AddComponent<GameManager>();
		game.howtoplay = howto;
		game.style = new GUISkin();
		game.styleCamera = new GUIStyle();
		game.styleReset = new GUIStyle();
		game.picMummy = game.picMummyFast = game.picMummyBoss = game.picMummyBigBoss = new Texture2D();

		Spawner spawner = manager.AddComponent<Spawner>();
		spawner.prefabHole = hole.transform;
		spawner.prefabBigBoss = hole.prefabMummyBigBoss;
		spawner.spawnTime = 1;
		spawner.spawnTimeRandom = 1;
		spawner.posSpawn1 = new Transform[30];
		for(int i = 0; i < 30; i++)
		{
			double angle = i * Math.PI / 15;
			GameObject point = Make("SpawnPoint" + i, 512 + 300 * (float)Math.Cos(angle), 384 + 300 * (float)Math.Sin(angle), true);
			point.AddComponent<HideRender>();
			spawner.posSpawn1[i] = point.transform;
		}
		spawner.posSpawnBigBoss1 = Make("BigBossPoint1", 112, 384, false).transform;
		spawner.posSpawnBigBoss2 = Make("BigBossPoint2", 912, 384, false).transform;

		Pause pause = manager.AddComponent<Pause>();
		pause.stylePauseButton = new GUIStyle();
		pause.stylePauseButton2 = new GUIStyle();
		pause.stylePause = new GUIStyle();

		// Across the way from SpawnPoint0 to the gold
		GameObject wall = Make("Wall", 662, 384, false);
		wall.AddComponent<Collider>().radius = 5;
		wall.collider.isTrigger = true;
		wall.AddComponent<Wall>();
	}

	/** The AR camera, two image targets and the statistics **/
	static void AR()
	{
		Make("ARCamera", 512, 384, false).AddComponent<Camera>();
		foreach(string marker in new[] { "Marker1", "Marker2" })
		{
			GameObject target = Make(marker, 512, 384, false);
			target.AddComponent<TrackableBehaviour>().TrackableName = marker;
			target.AddComponent<DefaultTrackableEventHandler>();
		}
		Make("DateDatabase", 0, 0, false).AddComponent<DateDatabase>();
	}

	static GameObject Make(string name, float x, float z, bool visible)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 0, z);
		if(visible) { go.AddComponent<Renderer>(); }
		return go;
	}

	/** A visible object out of the scene, with a collider of the radius unless it is 0 **/
	static GameObject Prefab(string name, float radius)
	{
		GameObject go = Make(name, 0, 0, true);
		if(radius > 0) { go.AddComponent<Collider>().radius = radius; }
		Engine.Prefab(go);
		return go;
	}

	/** Its collider is larger than the shadow's, so a tap from above meets the creature first **/
	static Transform Creature(string name, int hp, int score, float duration, Transform hit, Transform die, Transform shadow)
	{
		GameObject go = Prefab(name, 25);
		go.AddComponent<Animation>();
		Mummy mummy = go.AddComponent<Mummy>();
		mummy.hp = hp;
		mummy.scoreInit = score;
		mummy.duration = duration;
		mummy.sfxHit = new AudioClip { name = "Hit" };
		mummy.sfxDie = new AudioClip { name = "Die" };
		mummy.sfxSteal = new AudioClip { name = "Steal" };
		mummy.prefabEfxHitMummy = hit;
		mummy.prefabMummyDie = die;
		mummy.prefabMummyShadow = shadow;
		return go.transform;
	}
}
