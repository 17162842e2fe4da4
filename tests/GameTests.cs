using System.Linq;
using UnityEngine;
using Xunit;

// One class, since the scene is static: xunit runs its tests one at a time.
public class GameTests
{
	GameManager gm;
	GameObject player, enemy;

	/// <summary>
	/// Scene.Load resets the shared static scene, so each test starts fresh, and a test that
	/// reloads must fetch gm, player and enemy again because they are new objects.
	/// </summary>
	public GameTests() => Load();

	void Load()
	{
		Scene.Load();
		gm = Object.FindObjectOfType<GameManager>();
		player = Object.FindObjectOfType<Movement>().gameObject;
		enemy = Object.FindObjectOfType<Enemy>().gameObject;
		// Off the line that both sides shoot along.
		Place(Tagged("Cactus")[0], 0, 4);
	}

	string Scores => gm.score1.text + " " + gm.score2.text;

	/// <summary>
	/// Reads Engine.scene at call time, so it sees bullets and cacti created since Load and misses
	/// objects removed at the end of a frame.
	/// </summary>
	static GameObject[] Tagged(string tag) => Engine.scene.Where(g => g.tag == tag).ToArray();

	static void Place(GameObject obj, float x, float y) => obj.transform.position = new Vector3(x, y, 0);

	static void AssertAt(float x, float y, GameObject obj)
	{
		// The precision of 3 compares to three decimal places, which absorbs float drift from
		// adding 0.02 s steps.
		Assert.Equal(x, obj.transform.position.x, 3);
		Assert.Equal(y, obj.transform.position.y, 3);
	}

	static void Frames(string keys, int count)
	{
		Input.keys = keys;
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Stops after most frames without failing, so a condition that never holds is reported by the
	/// assertions that follow.
	/// </summary>
	static void Until(System.Func<bool> done, int most = 100)
	{
		Input.keys = "";
		for (int i = 0; i < most && !done(); i++)
			Engine.Frame();
	}

	[Fact]
	public void HeldKeysMoveAndTurnThePlayer()
	{
		// A frame's keys set the velocity that the next frame moves by.
		Frames("d", 11);
		// Ten moving frames of 0.02 s take x from -4 to -3.2, a speed of 4.
		AssertAt(-3.2f, 0, player);
		Assert.Equal(1, player.transform.localScale.x);
		Frames("as", 1);
		var start = player.transform.position;
		Frames("as", 10);
		// Diagonal keys move 0.8 on each axis over 10 frames, so the two axes are not scaled down
		// together.
		AssertAt(start.x - 0.8f, start.y - 0.8f, player);
		Assert.Equal(-1, player.transform.localScale.x);
	}

	[Fact]
	public void SpaceFiresOneBulletAlongTheFacing()
	{
		var fp = new GameObject();
		Place(fp, -3.5f, 0);
		player.GetComponent<Movement>().fp = fp.transform;
		Frames(" ", 2);
		// The bullet starts at the fire point (-3.5) and moves 0.09 in one frame, a speed of 4.5
		// along +x.
		AssertAt(-3.41f, 0, Assert.Single(Tagged("Bullet")));
		// It meets the enemy's first bullet before it could reach the enemy.
		Frames("", 45);
		Assert.Empty(Tagged("Bullet"));
		Assert.Equal("0 0", Scores);
		Frames("a ", 1);
		Frames("", 1);
		// After facing left, the bullet moves 0.09 toward -x from -3.5.
		AssertAt(-3.59f, 0, Assert.Single(Tagged("Bullet")));
	}

	[Fact]
	public void TheEnemyChasesThePlayerAndFiresEveryFireRate()
	{
		var fp = new GameObject();
		Place(fp, 3, 1);
		enemy.GetComponent<Enemy>().fp = fp.transform;
		Place(player, 1, -4);
		Frames("", 1);
		// The bullet still sits at the fire point, because objects added in a frame only start on
		// the next.
		AssertAt(3, 1, Assert.Single(Tagged("BulletE")));
		Frames("", 10);
		// Toward the player at (1, -4), the direction is (-3, -4) / 5. After 0.2 s at speed 4 the
		// enemy has moved 0.8, that is (-0.48, -0.64).
		AssertAt(4 - 0.48f, -0.64f, enemy);
		Frames("", 14);
		Assert.Single(Tagged("BulletE"));
		Frames("", 5);
		Assert.Equal(2, Tagged("BulletE").Length);
	}

	[Fact]
	public void HitsScoreAndPutTheHitSideBack()
	{
		// The enemy's bullets fly along its own y, so they pass the player.
		Place(player, 0, 0);
		Place(enemy, 3, 1.5f);
		Frames(" ", 1);
		Until(() => gm.score1.text == "1");
		Assert.Equal("1 0", Scores);
		// The hit enemy is back at its start (4, 0).
		AssertAt(4, 0, enemy);

		Load();
		Place(player, 0, 0);
		Until(() => gm.score2.text == "1", 40);
		Assert.Equal("0 1", Scores);
		AssertAt(-4, 0, player);

		Load();
		Place(player, 3, -2);
		Frames("", 20);
		// Bodies that touch each other score nothing.
		Assert.True((player.transform.position - enemy.transform.position).magnitude < 1);
		Assert.Equal("0 0", Scores);
	}

	[Fact]
	public void EitherSidesBulletKnocksDownACactusAndOneSpringsUpElsewhere()
	{
		var cactus = Tagged("Cactus")[0];
		// At 0.5 from the player it touches it. It still stays after a frame, so touching the
		// player alone does not knock it down.
		Place(cactus, -3.5f, 0);
		Frames("", 1);
		Assert.Contains(cactus, Engine.scene);
		Frames(" ", 2);
		cactus = AssertSprungUpInsteadOf(cactus);
		// On the enemy's line of fire (y 0), so an enemy bullet reaches it.
		Place(cactus, 2, 0);
		Until(() => !Engine.scene.Contains(cactus));
		AssertSprungUpInsteadOf(cactus);
	}

	static GameObject AssertSprungUpInsteadOf(GameObject gone)
	{
		var cactus = Assert.Single(Tagged("Cactus"));
		Assert.NotSame(gone, cactus);
		Assert.True(cactus.transform.position.magnitude >= 3);
		return cactus;
	}

	[Fact]
	public void TheRoundCountsDownAndThenStopsEverything()
	{
		Frames("", 10);
		// 60 - 0.2 = 59.8 shows 60, and 60 - 0.6 = 59.4 shows 59, so the shown time is rounded.
		Assert.Equal("60", gm.time.text);
		Frames("", 20);
		Assert.Equal("59", gm.time.text);
		// 3000 frames of 0.02 s cover 60 s, the round's length.
		Until(() => gm.gameOver, 3000);
		// The frame after the round ends sets timeScale to 0.
		Frames("", 1);
		var time = Time.time;
		var p = player.transform.position;
		var e = enemy.transform.position;
		Frames("d", 10);
		// With timeScale 0, deltaTime is 0, so time and positions stand still.
		Assert.Equal(time, Time.time);
		Assert.Equal("0", gm.time.text);
		AssertAt(p.x, p.y, player);
		AssertAt(e.x, e.y, enemy);
	}
}
