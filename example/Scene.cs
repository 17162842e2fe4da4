// The editor's part and the player's: lays out the scene, then plays a frame a line of keys.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Clears the static scene and resets Time, so it can be called again, as the tests do, and
	/// still start at time 0 at normal speed.
	/// </summary>
	public static void Load()
	{
		Engine.scene.Clear();
		Time.time = 0;
		Time.timeScale = 1;
		var manager = new GameObject();
		Engine.scene.Add(manager);
		var gm = manager.AddComponent<GameManager>();
		gm.timer = 60;
		gm.score1 = new Text();
		gm.score2 = new Text();
		gm.time = new Text();
		// Body does not add the cactus to the scene, unlike Fighter.
		gm.cactus = Body("Cactus", 0, 0);
		gm.cactus.AddComponent<Cactus>().gm = gm;
		gm.Reset();

		var player = Fighter("Player", 1, -4).AddComponent<Movement>();
		// startP is the position Fighter just gave: (-4, 0) for the player and (4, 0) for the
		// enemy.
		player.startP = player.transform.position;
		// Each bullet shares its shooter's layer (1 for the player, 2 for the enemy), and a layer
		// never touches itself, so a side's own bullets pass through it.
		player.bullet = BulletPrefab("Bullet", 1);
		var enemy = Fighter("Enemy", 2, 4).AddComponent<Enemy>();
		enemy.startP = enemy.transform.position;
		enemy.bullet = BulletPrefab("BulletE", 2);
	}

	static GameObject Body(string tag, int layer, float x)
	{
		var obj = new GameObject { tag = tag, layer = layer };
		obj.transform.position = new Vector3(x, 0, 0);
		obj.AddComponent<Rigidbody2D>();
		return obj;
	}

	static GameObject Fighter(string tag, int layer, float x)
	{
		var obj = Body(tag, layer, x);
		Engine.scene.Add(obj);
		obj.AddComponent<Animator>();
		return obj;
	}

	static GameObject BulletPrefab(string tag, int layer)
	{
		// Kept out of the scene, so the prefab itself never moves or runs. Object.Instantiate
		// copies it in.
		var obj = Body(tag, layer, 0);
		obj.AddComponent<Bullet>();
		return obj;
	}

	static void Main()
	{
		Load();
		var gm = Object.FindObjectOfType<GameManager>();
		string line;
		// Plays one frame per input line until input ends, holding the characters of that line as
		// keys.
		while ((line = System.Console.ReadLine()) != null)
		{
			Input.keys = line;
			Engine.Frame();
			// Each output line holds the time and the score, then each object's tag and position
			// to two decimals.
			System.Console.WriteLine($"{gm.time.text} {gm.score1.text}:{gm.score2.text}" + string.Concat(Engine.scene.Select(g =>
				$" {g.tag} {g.transform.position.x:0.00},{g.transform.position.y:0.00}")));
		}
	}
}
