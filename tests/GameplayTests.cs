/*
 * Drives the game scene through the Play and Host helpers: each test loads Game_Scene with
 * Play.Level, which resets the host and the shared static flags, then feeds pointer, button and
 * time input and checks the zombie, tagged objects, captured console text and RewardHandler
 * counters. The scripts keep static state such as ComponentController.mode, FlameThrower.onFire
 * and DragRigidbody.isBeingHeld, so each test sets the mode it needs after loading and reads those
 * statics directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game itself: the four modes, shock and standing up, sounds, experience and levels.</summary>
public class GameplayTests
{
	[Fact]
	public void TossGrabsTheZombieAndThrowsIt()
	{
		// Play.Level leaves the mode at 0, and the test expects a grab at the zombie rather than
		// an explosion or flame.
		Play.Level("Game_Scene");
		GameObject zombie = Play.Zombie;
		Vector3 p = Play.ScreenPoint(zombie);
		Host.Mouse(p.x, p.y);
		Host.Button(true);
		Host.Frame();
		Assert.True(DragRigidbody.isBeingHeld);
		Assert.False(zombie.animation.enabled);
		// Dragging the held body 100 pixels up should pull it upward faster than 10 units/s, and
		// it keeps rising after release.
		Host.Mouse(p.x, p.y + 100);
		Host.Frame();
		Assert.True(zombie.transform.position.y > -1);
		Assert.True(zombie.rigidbody.velocity.y > 10);
		Host.Button(false);
		Host.Frame();
		Assert.False(DragRigidbody.isBeingHeld);
		// One throw is expected to award exactly 50 toss experience.
		Assert.Equal(50, Play.Rewards.tossExperience);
		Assert.True(zombie.rigidbody.velocity.y > 5);
	}

	[Fact]
	public void ExplosionPushesTheZombieAwayAndShowsOneEffect()
	{
		Play.Level("Game_Scene");
		// Mode is set after loading because Play.Level resets it to 0; in mode 1 a click spawns an
		// explosion.
		ComponentController.mode = 1;
		GameObject zombie = Play.Zombie;
		Host.Mouse(480, 150);
		Host.Button(true);
		Host.Frame();
		Host.Button(false);
		Assert.False(zombie.animation.enabled);
		// A positive dot product of velocity with the camera-to-zombie vector means the blast
		// pushed the zombie away from the camera.
		Vector3 away = zombie.transform.position - Camera.main.transform.position;
		Assert.True(Vector3.Dot(zombie.rigidbody.velocity, away) > 0);
		// The one-second wait lets the first effect expire, so the next click leaves a single
		// effect, gone again after half a second.
		Host.Run(1);
		Host.Click(300, 150);
		Assert.Single(GameObject.FindGameObjectsWithTag("explosion"));
		Host.Run(0.5f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("explosion"));

		// Direct calls check that two spawns give two effects and that one sits at the pointer
		// (300, 150) projected 5 units in front of the camera.
		var spawner = Play.Find<ExplosionSpawner>("Main Camera");
		spawner.SpawnExplosion(spawner.GetComponent<ComponentController>().explosion);
		spawner.SpawnExplosion(spawner.GetComponent<ComponentController>().explosion);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("explosion").Length);
		Vector3 shown = Camera.main.ScreenToWorldPoint(new Vector3(300, 150, 5));
		Assert.Equal(shown.ToString(), GameObject.FindWithTag("explosion").transform.position.ToString());
	}

	[Fact]
	public void FlameSetsTheZombieOnFireForItsBurnTime()
	{
		Play.Level("Game_Scene");
		ComponentController.mode = 2;
		GameObject zombie = Play.Zombie, thrower = GameObject.Find("FlameThrower");
		ParticleEmitter[] fire = GameObject.FindGameObjectWithTag("zombieFlame").GetComponentsInChildren(typeof(ParticleEmitter)).Cast<ParticleEmitter>().ToArray();
		Host.Mouse(480, 150);
		Host.Button(true);
		Host.Run(0.5f);
		// A dot product of 1 between the thrower's forward and the direction to the floor hit
		// under the pointer means the thrower aims at that point.
		Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit floor);
		Assert.Equal(1, Vector3.Dot(thrower.transform.forward, (floor.point - thrower.transform.position).normalized), 2);
		Assert.True(thrower.particleEmitter.emit && !FlameThrower.onFire);
		Vector3 p = Play.ScreenPoint(zombie);
		Host.Mouse(p.x, p.y);
		Host.Run(0.5f);
		Assert.True(FlameThrower.onFire);
		Assert.True(fire.All(e => e.emit));
		Host.Button(false);
		Host.Frame();
		Assert.False(thrower.particleEmitter.emit);
		// Over 80 frames min keeps the lowest x and max the highest: Clamp(min, -10, x) returns x
		// only when x is below min, and the negated clamp mirrors this, so with min 0 and x -1 min
		// becomes -1.
		float min = 0, max = 0;
		for (int i = 0; i < 80; i++)
		{
			Host.Frame();
			min = Mathf.Clamp(min, -10, zombie.transform.position.x);
			max = -Mathf.Clamp(-max, -10, -zombie.transform.position.x);
		}
		Assert.InRange(min, -3.2f, -2.9f);
		Assert.InRange(max, 1.9f, 2.2f);
		Host.Run(0.5f);
		Assert.False(FlameThrower.onFire || fire.Any(e => e.emit));
		Assert.Equal(100, Play.Rewards.fireExperience);
		Assert.Equal(180, zombie.transform.eulerAngles.y, 2);

		// A second fire is started, then reset through the settings panel; within three seconds
		// onFire must clear and no exception text may be printed.
		p = Play.ScreenPoint(zombie);
		Host.Mouse(p.x, p.y);
		Host.Button(true);
		Host.Run(0.5f);
		Host.Button(false);
		Assert.True(FlameThrower.onFire);
		Play.Press("settingsButton");
		Play.Press("resetButton");
		Assert.DoesNotContain("Exception", Play.Output(() => Host.Run(3)));
		Assert.False(FlameThrower.onFire);
	}

	[Fact]
	public void FeedWalksToAPumpkinAndThrowsOneSheepAtATime()
	{
		Play.Level("Game_Scene");
		ComponentController.mode = 3;
		Transform zombie = Play.Zombie.transform;
		Host.Frame();
		// One frame in feed mode moves the zombie 10/30 units from its start position.
		Assert.Equal(10 / 30f, (zombie.position - new Vector3(0, -1.828216f, 1.25f)).magnitude, 3);
		// By 3.1 s it has reached the single pumpkin, is eating, and is back at the start height.
		Host.Run(3.1f);
		Assert.Single(GameObject.FindGameObjectsWithTag("pumpkin"));
		Assert.True(ZombieAnimation.eat);
		Assert.Equal(-1.828216f, zombie.position.y, 4);

		// Two quick clicks throw only one sheep, heard once and worth 75; a new one is thrown only
		// after the first is gone four seconds later, raising experience to 150.
		string output = Play.Output(() => { Host.Click(480, 150); Host.Click(480, 150); });
		Assert.Equal(1, Play.Count(output, "[sound] sheep"));
		Assert.Single(GameObject.FindObjectsOfType(typeof(ShurikenThrow)));
		Assert.Equal(75, Play.Rewards.sheepExperience);
		Host.Run(4);
		Assert.Empty(GameObject.FindObjectsOfType(typeof(ShurikenThrow)));
		Host.Click(480, 150);
		Assert.Single(GameObject.FindObjectsOfType(typeof(ShurikenThrow)));
		Assert.Equal(150, Play.Rewards.sheepExperience);
	}

	[Fact]
	public void ALimpZombieIsShockedByWallsAndStandsUpOnTheFloor()
	{
		Play.Level("Game_Scene");
		GameObject zombie = Play.Zombie;
		GameObject skin = GameObject.FindGameObjectWithTag("zombieSkin");
		// The camera message makes the zombie limp; it is then placed mid-air and flung left at 20
		// units/s into a wall.
		Camera.main.SendMessage("switchCharacterMode");
		zombie.transform.position = new Vector3(0, 0, 1.25f);
		zombie.rigidbody.velocity = new Vector3(-20, 0, 0);
		// Within 0.4 s the shock prints, the skin turns transparent, every bone shows and 5 shock
		// experience is given.
		string output = Play.Output(() => Host.Run(0.4f));
		Assert.Contains("shock shock shock", output);
		Assert.Equal("zombieTransparent", skin.renderer.sharedMaterial.name);
		Assert.True(zombie.GetComponent<ShockNAwe>().bones.All(b => b.activeSelf));
		Assert.Equal(5, Play.Rewards.shockExperience);
		// By one second the shock is over at 30 experience with a scream, skin and electric effect
		// restored, and the floor hit plays the death clip at speed -1 so the zombie stands up,
		// idling 2.3 s later.
		output = Play.Output(() => Host.Run(0.6f));
		Assert.Equal(30, Play.Rewards.shockExperience);
		Assert.Contains("[sound] scream", output);
		Assert.Equal("zombieSkin0", skin.renderer.sharedMaterial.name);
		Assert.False(zombie.GetComponent<ShockNAwe>().electric.activeSelf);
		Assert.Contains("hit floor", output);
		Assert.True(zombie.animation.enabled);
		Assert.True(zombie.animation.IsPlaying("Allosaurus_Die"));
		Assert.Equal(-1, zombie.animation["Allosaurus_Die"].speed);
		Host.Run(2.3f);
		Assert.True(zombie.animation.IsPlaying("Allosaurus_Idle"));

		// A slow limp slide along the floor adds only 5, bringing the total to 35.
		Camera.main.SendMessage("switchCharacterMode");
		zombie.transform.position = new Vector3(5, -1.828216f, 1.25f);
		zombie.rigidbody.velocity = new Vector3(3, 0, 0);
		Host.Run(3);
		Assert.Equal(35, Play.Rewards.shockExperience);
	}

	[Fact]
	public void AScreamBlocksSoundsUntilItsCopyIsGone()
	{
		Play.Level("Game_Scene");
		var insults = Play.Find<InsultHandler>("InsultHandler");
		Host.Run(4.5f);
		// Of five requests only the first scream is heard; the duplicate scream and the later
		// sounds are held back.
		string output = Play.Output(() =>
		{
			insults.playSound("scream");
			insults.playSound("scream");
			insults.playSound("impact");
			insults.playSound("sheep");
			insults.playSound("nervous");
		});
		Assert.Equal(1, Play.Count(output, "[sound]"));
		Assert.Contains("[sound] scream", output);
		// After 3.6 s impactSoundPlaying is cleared, so an impact plays, and it in turn blocks the
		// nervous sound requested right after it.
		Host.Run(3.6f);
		Assert.False(InsultHandler.impactSoundPlaying);
		output = Play.Output(() =>
		{
			insults.playSound("impact");
			insults.playSound("nervous");
		});
		Assert.Equal(1, Play.Count(output, "[sound] impact"));
		Assert.Equal(1, Play.Count(output, "[sound]"));
	}

	[Fact]
	public void ExperienceLevelsUpAtTheThresholdAndIsSaved()
	{
		Play.Level("Game_Scene");
		Assert.Equal(1000, PlayerPrefs.GetFloat("tossExperienceToLevel"));
		RewardHandler rewards = Play.Rewards;
		// 999 stays one short of the 1000 threshold; the next point reaches it, raising the level
		// to 2, storing 2000 and 1000 as next threshold and last-level experience, and showing a
		// tossReward clone for under three seconds.
		rewards.AddTossEXP(999);
		Assert.Equal(1, rewards.tossLevel);
		rewards.AddTossEXP(1);
		Assert.Equal(2, rewards.tossLevel);
		Assert.Equal(2000, PlayerPrefs.GetFloat("tossExperienceToLevel"));
		Assert.Equal(1000, PlayerPrefs.GetFloat("tossLastLevelExperience"));
		Assert.NotNull(GameObject.Find("tossReward(Clone)"));
		Host.Run(3);
		Assert.Null(GameObject.Find("tossReward(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetFloat("fireLevel"));

		// Play.Load keeps the saved values, so the reloaded scene and the menu badge read level 2
		// back.
		Play.Load("Game_Scene");
		Assert.Equal(2, Play.Rewards.tossLevel);
		Assert.Equal(1000, Play.Rewards.tossExperience);
		Play.Load("MainMenu");
		Assert.Equal("Level 2", Play.Find<MainMenu>("MainCamera").tossLabel.label.text);
	}
}
