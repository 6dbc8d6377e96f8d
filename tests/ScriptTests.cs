/*
 * Builds small scenes by hand with Make and MainCamera, attaching one script plus the components
 * it reads, then runs frames through Host and checks positions, flags, colours or console output.
 * Each test starts from Host.Reset; the zombie animation test instead loads Game_Scene through
 * Play.Level, which resets too. Sounds are detected as "[sound]" lines in the text Play.Output
 * captures.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Thunder and the general scripts, each on objects set up the way a level holds them.</summary>
public class ScriptTests
{
	static GameObject Make(string name, Vector3 position)
	{
		var g = new GameObject(name);
		g.transform.position = position;
		return g;
	}

	/// <summary>
	/// The MainCamera tag is what makes Camera.main return this camera.
	/// </summary>
	static Camera MainCamera(Vector3 position)
	{
		GameObject g = Make("Camera", position);
		g.tag = "MainCamera";
		return g.AddComponent<Camera>();
	}

	[Fact]
	public void ThunderPlaysAtItsIntervalsWithLightning()
	{
		Host.Reset();
		// Time is advanced 2.5 s before the thunder object exists, so strike times are measured
		// against 2.5.
		Host.Run(2.5f);
		GameObject g = Make("Thunder", Vector3.zero);
		var source = g.AddComponent<AudioSource>();
		source.playOnAwake = false;
		var light = g.AddComponent<Light>();
		light.enabled = false;
		// The single clip lasts 2.5 s, which is the smallest gap allowed between strikes.
		g.AddComponent<ThunderController>().thunderSoundList = new[] { new AudioClip { name = "thunder", length = 2.5f } };
		var strikes = new List<float>();
		bool flashed = false;
		// Each frame records the time a thunder line is printed; the light may only be on within
		// 0.25 s of the last strike, and flashed records that it lit at least once.
		for (int i = 0; i < 40 * 30; i++)
		{
			if (Play.Output(Host.Frame).Contains("[sound] thunder"))
				strikes.Add(Time.time);
			flashed |= light.enabled && Time.time - strikes.Last() < 0.25f;
			Assert.False(light.enabled && Time.time - strikes.Last() > 0.25f);
		}
		// The first strike comes 6 to 15 s after the script was added, at least three occur, and
		// consecutive ones are at least a clip length apart, with 0.01 s for frame rounding.
		Assert.InRange(strikes[0] - 2.5f, 6, 15);
		Assert.True(strikes.Count >= 3);
		for (int i = 1; i < strikes.Count; i++)
			Assert.True(strikes[i] - strikes[i - 1] >= 2.5f - 0.01f);
		Assert.True(flashed);
	}

	[Fact]
	public void TreeFireBurnsForItsBurnTime()
	{
		Host.Reset();
		// Skip(1) drops the tree's own Transform, which GetComponentsInChildren lists first, so
		// only the two Fire children get emitters.
		GameObject tree = Make("Tree", Vector3.zero);
		tree.AddComponent<TreeFireScript>();
		for (int i = 0; i < 2; i++)
			Make("Fire", Vector3.zero).transform.parent = tree.transform;
		foreach (Transform fire in tree.GetComponentsInChildren(typeof(Transform)).Skip(1))
			fire.gameObject.AddComponent<ParticleEmitter>();
		Host.Frame();
		tree.SendMessage("startFire");
		var emitters = tree.GetComponentsInChildren(typeof(ParticleEmitter)).Cast<ParticleEmitter>().ToArray();
		Assert.True(emitters.Length == 2 && emitters.All(e => e.emit));
		// The emitters must still run at 2.9 s and all be off by 3.1 s.
		Host.Run(2.9f);
		Assert.True(emitters.All(e => e.emit));
		Host.Run(0.2f);
		Assert.DoesNotContain(emitters, e => e.emit);
	}

	[Fact]
	public void BookIsThrownCaughtAndGlidesBack()
	{
		Host.Reset();
		GameObject book = Make("Book", Vector3.zero);
		book.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		book.AddComponent<Collider>();
		book.AddComponent<BookThrowing>().timeToStart = 2;
		GameObject back = Make("Back", Vector3.zero);
		back.tag = "bookBack";
		back.AddComponent<Collider>().isTrigger = true;
		back.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Host.Run(0.4f);
		// No rigidbody exists at 0.4 s; by 0.7 s the book has one and moves along +z.
		Assert.Null(book.rigidbody);
		Host.Run(0.3f);
		Assert.True(book.rigidbody.velocity.z > 0);
		// A 45 degree turn in flight must be undone to identity within 0.3 s.
		book.transform.rotation = Quaternion.Euler(0, 45, 0);
		Host.Run(0.3f);
		Assert.Equal(Quaternion.identity.eulerAngles.ToString(), book.transform.eulerAngles.ToString());

		// A bookCatch trigger at the book's position makes it kinematic; up to 60 frames are
		// allowed for the release.
		GameObject caught = Make("Catch", book.transform.position);
		caught.tag = "bookCatch";
		caught.AddComponent<Collider>().isTrigger = true;
		Host.Frame();
		Assert.True(book.rigidbody.isKinematic);
		Vector3 heldAt = book.transform.position;
		for (int i = 0; i < 60 && book.rigidbody.isKinematic; i++)
			Host.Frame();
		Assert.False(book.rigidbody.isKinematic);
		// Held more than 0.9 from the origin and released within 0.6 of it means it was carried
		// back toward the bookBack trigger there; its z speed then holds for 0.4 s and afterwards
		// increases.
		Assert.True(book.transform.position.magnitude < 0.6f && heldAt.magnitude > 0.9f);
		float z = book.rigidbody.velocity.z;
		Host.Run(0.4f);
		Assert.Equal(z, book.rigidbody.velocity.z);
		Host.Run(0.4f);
		Assert.True(book.rigidbody.velocity.z > z);
	}

	[Fact]
	public void RespawnerWaitsForAFreeSpawnPoint()
	{
		Host.Reset();
		// Floor and rocks surround the spawn point, but with the Player-tagged zombie there the
		// run prints Spawn Occupied and target stays null; once the zombie is gone a clone appears
		// at the pickup's old position (1, 0, 0) and 30 degree yaw.
		GameObject pickup = Make("Pickup", new Vector3(1, 0, 0));
		pickup.transform.rotation = Quaternion.Euler(0, 30, 0);
		GameObject prefab = Host.Prefab(Make("PickupPrefab", new Vector3(5, 0, 0)));
		var spawner = Make("Respawner", Vector3.zero).AddComponent<respawner>();
		spawner.target = pickup.transform;
		spawner.replace = prefab.transform;
		Make("Floor", new Vector3(5, -0.5f, 0)).AddComponent<Collider>();
		Make("Rock", new Vector3(5, 0, 0.5f)).AddComponent<Collider>();
		Make("Rock", new Vector3(5, 0, -0.5f)).AddComponent<Collider>();
		GameObject zombie = Make("Zombie", new Vector3(5, 0, 0));
		zombie.tag = "Player";
		zombie.AddComponent<Collider>();
		Host.Frame();
		Object.Destroy(pickup);
		string output = Play.Output(() => Host.Run(4.2f));
		Assert.Contains("Spawn Occupied", output);
		Assert.True(spawner.target == null);
		Object.Destroy(zombie);
		Host.Run(4);
		Assert.Equal("(1.00, 0.00, 0.00)", spawner.target.position.ToString());
		Assert.Equal(30, spawner.target.eulerAngles.y, 2);
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "PickupPrefab(Clone)");

		// After every object with a collider is destroyed, the target is still set 4.2 s later.
		foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			Object.Destroy(c.gameObject);
		Host.Run(4.2f);
		Assert.True(spawner.target != null);
	}

	[Fact]
	public void FollowTransformCopiesPositionAndForward()
	{
		Host.Reset();
		GameObject target = Make("Target", Vector3.zero);
		// With faceForward off only the position is copied, so yaw stays 0; turning it on makes
		// the forward vectors match.
		var follow = Make("Follower", Vector3.zero).AddComponent<FollowTransform>();
		follow.targetTransform = target.transform;
		Host.Frame();
		target.transform.position = new Vector3(1, 2, 3);
		target.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Frame();
		Assert.Equal("(1.00, 2.00, 3.00)", follow.transform.position.ToString());
		Assert.Equal(0, follow.transform.eulerAngles.y, 2);
		follow.faceForward = true;
		Host.Frame();
		Assert.Equal(target.transform.forward.ToString(), follow.transform.forward.ToString());
	}

	[Fact]
	public void TestColorClampsAndPulses()
	{
		Host.Reset();
		GameObject g = Make("Colour", Vector3.zero);
		g.AddComponent<Renderer>().sharedMaterial = new Material();
		var colour = g.AddComponent<TestColor>();
		// Channels are clamped to 0..1, so (2, -1, 0.5) shows as (1, 0, 0.5); with pulsing over 2
		// s the colour at t = 1 s is half of that.
		colour.r = 2;
		colour.g = -1;
		colour.b = 0.5f;
		Host.Frame();
		Assert.Equal(new Color(1, 0, 0.5f).ToString(), g.renderer.material.color.ToString());
		colour.colorChange = true;
		colour.duration = 2;
		Host.Run(1 - Time.time);
		Assert.Equal(new Color(0.5f, 0, 0.25f).ToString(), g.renderer.material.color.ToString());
	}

	[Fact]
	public void SetFpsFixesTheFrameRate()
	{
		Host.Reset();
		Make("FPS", Vector3.zero).AddComponent<SetFPS>();
		// Although captureFramerate is 60, after one frame deltaTime and fixedDeltaTime are both
		// 1/30 s, with a 30 fps target and vSyncCount 2.
		Time.captureFramerate = 60;
		Host.Frame();
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(2, QualitySettings.vSyncCount);
		Assert.Equal(1 / 30f, Time.deltaTime, 5);
		Assert.Equal(1 / 30f, Time.fixedDeltaTime, 5);
	}

	[Fact]
	public void ObliqueNearClipsAtThePlane()
	{
		Host.Reset();
		Camera cam = MainCamera(new Vector3(0, 5, 0));
		var oblique = cam.gameObject.AddComponent<ObliqueNear>();
		oblique.plane = Make("Plane", new Vector3(0, 2, 0)).transform;
		// Projects the point (0, y, 10) into clip space; z/w within -1..1 means it lies between
		// the near and far planes.
		float Depth(float y)
		{
			Vector3 c = cam.worldToCameraMatrix.MultiplyPoint(new Vector3(0, y, 10));
			Vector4 clip = cam.projectionMatrix * new Vector4(c.x, c.y, c.z, 1);
			return clip.z / clip.w;
		}
		// Before any frame y 2.1 is visible; after one, the near plane lies on the plane at y 2,
		// clipping 2.1 and keeping 1.9.
		Assert.InRange(Depth(2.1f), -1, 1);
		Host.Frame();
		Assert.InRange(Depth(1.9f), -1, 1);
		Assert.False(Depth(2.1f) >= -1 && Depth(2.1f) <= 1);
	}

	[Fact]
	public void OrbitCameraCirclesItsTargetAndPlaysEachClip()
	{
		Host.Reset();
		Camera cam = MainCamera(new Vector3(0, 0, -10));
		var orbit = cam.gameObject.AddComponent<OrbitCamera>();
		orbit.selectTargetObject = Make("Target", Vector3.zero).transform;
		var animation = orbit.selectAnimatedObject = Make("Dinosaur", Vector3.zero).AddComponent<Animation>();
		string[] clips = { "Idle", "Walk", "Run", "Attack01", "Attack02", "Hit01", "Hit02", "Die", "IdleAggressive", "IdleBellow", "Jump", "JumpLeft", "JumpRight" };
		foreach (string clip in clips)
			animation.AddClip(new AnimationClip { length = 1 }, "Allosaurus_" + clip);
		Host.Run(1);
		Vector3 p = cam.transform.position;
		// After one second the camera is still 10 from the target, has swung to -30 degrees
		// measured from -z, and looks straight at it.
		Assert.Equal(10, p.magnitude, 3);
		Assert.Equal(-30, System.Math.Atan2(p.x, -p.z) * 180 / System.Math.PI, 0);
		Assert.Equal(1, Vector3.Dot(-p.normalized, cam.transform.forward), 4);
		for (int i = 0; i < clips.Length; i++)
		{
			// Buttons sit at x 30, one per clip, from 35 pixels below the top down in 40-pixel
			// steps; clip 2 is 115 pixels from the top.
			Host.Click(30, Screen.height - (35 + 40 * i));
			Assert.True(animation.IsPlaying("Allosaurus_" + clips[i]));
		}
	}

	[Fact]
	public void RollingBallFollowsTheKeys()
	{
		Host.Reset();
		// The camera faces +x, so push keys move the ball only along x and turn keys change yaw
		// from the 10 degrees set before each press.
		MainCamera(Vector3.zero).transform.rotation = Quaternion.Euler(0, 90, 0);
		GameObject ball = Make("Ball", new Vector3(0, 0, 5));
		ball.AddComponent<RollingBall>();
		ball.AddComponent<Rigidbody>().useGravity = false;
		Host.Frame();
		foreach (var (key, push, turn) in new[] { ("w", 1, 0), ("down", -1, 0), ("d", 0, 1), ("left", 0, -1) })
		{
			ball.rigidbody.velocity = Vector3.zero;
			ball.transform.rotation = Quaternion.Euler(0, 10, 0);
			Host.Key(key, true);
			Host.Frame();
			Host.Key(key, false);
			Assert.Equal(push, System.Math.Sign(ball.rigidbody.velocity.x));
			Assert.Equal(0, ball.rigidbody.velocity.z, 3);
			// The yaw change is rounded to three decimals so float noise gives sign 0 for keys
			// that should not turn.
			Assert.Equal(turn, System.Math.Sign(System.Math.Round(ball.transform.eulerAngles.y - 10, 3)));
		}
	}

	[Fact]
	public void ZombieAnimationIdlesRunsEatsAndAsksForNervousSounds()
	{
		Play.Level("Game_Scene");
		var zombie = Play.Zombie.GetComponent<ZombieAnimation>();
		// The loaded zombie starts idle; ChangeAnimation switches it to running and an Eat message
		// sets the static eat flag.
		Assert.True(ZombieAnimation.isIdle);
		Assert.True(zombie.animation.IsPlaying("Allosaurus_Idle"));
		zombie.ChangeAnimation();
		Assert.True(ZombieAnimation.animationPlaying && zombie.animation.IsPlaying("Allosaurus_Run"));
		ZombieAnimation.eat = false;
		Play.Zombie.SendMessage("Eat");
		Assert.True(ZombieAnimation.eat);

		zombie.StartCoroutine(zombie.playIdleSounds());
		// Idle sounds give two to four nervous sounds in 12 s and none once isIdle is cleared;
		// isIdle is restored afterwards because it is static.
		string output = Play.Output(() => Host.Run(12));
		Assert.InRange(Play.Count(output, "[sound] nervous"), 2, 4);
		ZombieAnimation.isIdle = false;
		Host.Run(5);
		Assert.Equal(0, Play.Count(Play.Output(() => Host.Run(5)), "[sound] nervous"));
		ZombieAnimation.isIdle = true;
	}
}
