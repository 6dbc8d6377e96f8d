// The host's part: builds the game's two levels in code, with only the objects, names, tags and field
// values that the scripts look up. Art and sound are blank placeholders (named textures and clips).
using UnityEngine;
using iGUI;

public static class Levels
{
	/// <summary>
	/// Shared ground height. The zombies and the menu walls stand at it, and the pumpkins sit 0.2
	/// below it. The game floor's centre is one unit under it.
	/// </summary>
	const float floorHeight = -1.828216f;

	/// <summary>
	/// Registration order gives each level its index, so Program's Application.LoadLevel(0) builds
	/// MainMenu. A level loaded by name must use one of these two strings exactly.
	/// </summary>
	public static void Register()
	{
		Host.Level("MainMenu", MainMenuLevel);
		Host.Level("Game_Scene", GameScene);
	}

	/// <summary>
	/// Every builder below goes through this. It gives an object with a name, a tag (Untagged
	/// unless given), an optional parent and a position, and no other components.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.position = position;
		return g;
	}

	/// <summary>
	/// Adds a collider and a renderer whose material and texture both carry the object's own name,
	/// so Look reports the floor as "texture Floor". A Solid is never parented.
	/// </summary>
	static GameObject Solid(string name, Vector3 position, Vector3 scale, string tag = "Untagged")
	{
		GameObject g = Make(name, position, null, tag);
		g.transform.localScale = scale;
		g.AddComponent<Collider>();
		Paint(g, name);
		return g;
	}

	/// <summary>
	/// Each call makes a new Material and adds a new Renderer to g. The material is returned so
	/// that a caller, such as the zombie's Skin, can keep it in a field.
	/// </summary>
	static Material Paint(GameObject g, string texture)
	{
		var material = new Material { name = texture, mainTexture = Texture(texture) };
		g.AddComponent<Renderer>().sharedMaterial = material;
		return material;
	}

	/// <summary>
	/// These are placeholders: a 1x1 texture and a clip with only a name and a length.
	/// </summary>
	static Texture2D Texture(string name) => new Texture2D(1, 1) { name = name };
	static AudioClip Sound(string name, float length) => new AudioClip { name = name, length = length };
	/// <summary>
	/// A GUI element is an object at the origin. Giving a parent element puts it under that
	/// element's transform, which is the chain that iGUIElement.click and Program's Shown climb to
	/// find a disabled container.
	/// </summary>
	static T Gui<T>(string name, iGUIElement parent = null) where T : iGUIElement => Make(name, Vector3.zero, parent ? parent.transform : null).AddComponent<T>();

	/// <summary>
	/// Each tuple becomes one clip stored under its own name, and the flag picks Loop or Once. For
	/// example, ("Walk", 1, true) is a one-second clip that repeats.
	/// </summary>
	static void Clips(GameObject g, params (string name, float length, bool loop)[] clips)
	{
		var animation = g.AddComponent<Animation>();
		foreach (var c in clips)
			animation.AddClip(new AnimationClip { name = c.name, length = c.length, wrapMode = c.loop ? WrapMode.Loop : WrapMode.Once }, c.name);
	}

	static void MainMenuLevel()
	{
		// The MainCamera tag is what Camera.main looks up, and both Program's Look and
		// DragRigidbody go through Camera.main.
		GameObject rig = Make("MainCamera", new Vector3(0, 0, 10), null, "MainCamera");
		// Turned 180 degrees about y, the camera at z 10 looks along -z, toward the music button
		// at z 4 and the zombie at z 0.
		rig.transform.rotation = Quaternion.Euler(0, 180, 0);
		rig.AddComponent<Camera>();
		var menu = rig.AddComponent<MainMenu>();
		// The camera starts at this first location. The other three are 20 units off along x or y.
		menu.enterParkLocation = Make("enterParkLocation", new Vector3(0, 0, 10));
		menu.helpDeskLocation = Make("helpDeskLocation", new Vector3(20, 0, 10));
		menu.giftShopLocation = Make("giftShopLocation", new Vector3(-20, 0, 10));
		menu.badgesLocation = Make("badgesLocation", new Vector3(0, 20, 10));
		menu.enterParkContainer = Gui<iGUIContainer>("enterParkContainer");
		menu.giftShopContainer = Gui<iGUIContainer>("giftShopContainer");
		menu.achievmentContainer = Gui<iGUIContainer>("achievmentContainer");
		// Only the park container starts enabled. The buttons and labels parented to the other two
		// are hidden from Look and ignore clicks until their container is enabled.
		menu.giftShopContainer.enabled = menu.achievmentContainer.enabled = false;
		menu.enterParkButton = Gui<iGUIImage>("enterParkButton");
		menu.helpDeskButton = Gui<iGUIImage>("helpDeskButton");
		menu.giftShopButton = Gui<iGUIImage>("giftShopButton");
		menu.badgesButton = Gui<iGUIImage>("badgesButton");
		menu.playButton = Gui<iGUIImage>("playButton");
		menu.removeAdsButton = Gui<iGUIImage>("removeAdsButton", menu.giftShopContainer);
		menu.restoreButton = Gui<iGUIImage>("restoreButton", menu.giftShopContainer);
		menu.shockLabel = Gui<iGUILabel>("shockLabel", menu.achievmentContainer);
		menu.fireLabel = Gui<iGUILabel>("fireLabel", menu.achievmentContainer);
		menu.tossLabel = Gui<iGUILabel>("tossLabel", menu.achievmentContainer);
		menu.sheepLabel = Gui<iGUILabel>("sheepLabel", menu.achievmentContainer);

		GameObject store = Make("Store", Vector3.zero);
		menu.adManager = store.AddComponent<AdManager>();
		menu.purchaseHandler = store.AddComponent<PurchaseHandler>();

		GameObject music = Make("Music", Vector3.zero);
		var source = music.AddComponent<AudioSource>();
		source.clip = Sound("theme", 120);
		// With playOnAwake off, the theme does not start by itself. It plays only when a script
		// plays the source.
		source.playOnAwake = false;
		music.AddComponent<MusicController>();
		// Solid gives the button its collider and renderer, and the TextMesh holds its label,
		// whose text Look prints.
		GameObject musicButton = Solid("MusicButton", new Vector3(3, -2, 4), new Vector3(2, 0.5f, 0.2f));
		musicButton.AddComponent<TextMesh>();
		var text = musicButton.AddComponent<TextControl>();
		text.isMusicButton = true;
		text.purchaseObj = store;

		GameObject zombie = Solid("MenuZombie", new Vector3(-6, floorHeight, 0), Vector3.one);
		zombie.AddComponent<Rigidbody>().isKinematic = true;
		Clips(zombie, ("AriseFromGround", 2, false), ("Walk", 1, true));
		var walk = zombie.AddComponent<ZombieMainMenuAnimation>();
		// The zombie starts at the left wall's position. The two walls stand 12 units apart, at x
		// -6 and x 6.
		walk.leftWall = Solid("LeftWall", new Vector3(-6, floorHeight, 0), new Vector3(0.3f, 3, 3));
		walk.rightWall = Solid("RightWall", new Vector3(6, floorHeight, 0), new Vector3(0.3f, 3, 3));

		// The finger is drawn but, unlike the Solid objects, has no collider.
		GameObject finger = Make("PointerFinger", new Vector3(2, 0, 4));
		Paint(finger, "pointerFinger");
		finger.AddComponent<PointerFingerBehavior>();
	}

	static void GameScene()
	{
		// The camera comes first, so the zombie is spawned before the flame thrower looks for it.
		GameObject cam = Make("Main Camera", new Vector3(0, 0, 8), null, "MainCamera");
		cam.transform.rotation = Quaternion.Euler(12, 180, 0);
		cam.AddComponent<Camera>();
		var control = cam.AddComponent<ComponentController>();
		cam.AddComponent<DragRigidbody>();
		// ComponentController's exp field and the local spawner are the same ExplosionSpawner, set
		// to radius 10 and power 300.
		var spawner = control.exp = cam.AddComponent<ExplosionSpawner>();
		spawner.radius = 10;
		spawner.power = 300;
		var hud = cam.AddComponent<TextControliGUI>();
		var settings = cam.AddComponent<SettingsiGUI>();
		cam.AddComponent<SetFPS>();

		// The HUD and the settings script get the very same two containers, so a change to a
		// container's enabled flag is seen by both.
		iGUIContainer menu = hud.mainMenuContainer = settings.menuContainer = Gui<iGUIContainer>("mainMenuContainer");
		iGUIContainer panel = hud.settingsContainer = settings.settingsContainer = Gui<iGUIContainer>("settingsContainer");
		// The settings panel starts disabled, which hides its four buttons below and makes them
		// ignore clicks.
		panel.enabled = false;
		hud.mainMenuButton = Gui<iGUIImage>("mainMenuButton", menu);
		hud.modeButton = Gui<iGUIImage>("modeButton", menu);
		hud.settingsButton = Gui<iGUIImage>("settingsButton", menu);
		// The hide button is not parented to the menu container, so disabling that container
		// leaves this button shown and clickable.
		hud.hideButton = Gui<iGUIImage>("hideButton");
		hud.hideButton.image = hud.eyeballOpen = Texture("eyeballOpen");
		hud.eyeballClosed = Texture("eyeballClosed");
		// The mode button shows the toss texture first. The explode, flame and feed textures are
		// only stored on the HUD.
		hud.modeButton.image = hud.tossButton = Texture("tossButton");
		hud.explodeButton = Texture("explodeButton");
		hud.flameButton = Texture("flameButton");
		hud.feedButton = Texture("feedButton");
		settings.changeSkinButton = Gui<iGUIImage>("changeSkinButton", panel);
		settings.tutorialButton = Gui<iGUIImage>("tutorialButton", panel);
		settings.resetButton = Gui<iGUIImage>("resetButton", panel);
		settings.exitSettingsButton = Gui<iGUIImage>("exitSettingsButton", panel);
		// The tutorial image is outside the panel and disabled itself, so it stays hidden whatever
		// the panel's state.
		settings.tutorialImage = Gui<iGUIImage>("tutorialImage");
		settings.tutorialImage.enabled = false;
		settings.tutorialImage.image = Texture("tutorial");
		// These are three skin choices. The first, zombieSkin0, is also the Skin child's starting
		// texture.
		settings.zombieTextures = new[] { Texture("zombieSkin0"), Texture("zombieSkin1"), Texture("zombieSkin2") };

		// The zombie's spawn point, also used for its Skin, Flame and emitter children.
		Vector3 at = new Vector3(0, floorHeight, 1.25f);
		// As a prefab, the zombie is kept out of the scene and only copied. playerCharacter (set
		// below) therefore refers to this template, not to a live object.
		GameObject zombie = Host.Prefab(Solid("testasaur1", at, Vector3.one, "Player"));
		zombie.transform.rotation = Quaternion.Euler(0, 180, 0);
		zombie.AddComponent<Rigidbody>();
		// Idle and Run loop, while Die plays once over 2.25 seconds.
		Clips(zombie, ("Allosaurus_Idle", 2, true), ("Allosaurus_Run", 1, true), ("Allosaurus_Die", 2.25f, false));
		zombie.AddComponent<ZombieAnimation>();
		var collisions = zombie.AddComponent<EnvironmentCollisionHandler>();
		var shock = collisions.shockInstance = zombie.AddComponent<ShockNAwe>();
		var rewards = collisions.RewardInstance = zombie.AddComponent<RewardHandler>();
		rewards.shockReward = Reward("shockReward");
		rewards.fireReward = Reward("fireReward");
		rewards.tossReward = Reward("tossReward");
		rewards.sheepReward = Reward("sheepReward");
		// Skin is the child that carries the normal material. The transparent material is attached
		// to no renderer and is held only in the ShockNAwe field.
		shock.materialObject = Make("Skin", at, zombie.transform, "zombieSkin");
		shock.normalMaterial = Paint(shock.materialObject, "zombieSkin0");
		shock.transparentMaterial = new Material { name = "zombieTransparent", mainTexture = Texture("zombieTransparent") };
		// The Flame child has no renderer of its own; its two emitter children carry the
		// particles.
		GameObject flame = Make("Flame", at, zombie.transform, "zombieFlame");
		Make("FlameEmitter", at, flame.transform).AddComponent<ParticleEmitter>();
		Make("FlameEmitter", at, flame.transform).AddComponent<ParticleEmitter>();
		shock.electric = Part("Electric", zombie);
		shock.bones = new[] { Part("Bone", zombie), Part("Bone", zombie) };
		control.playerCharacter = zombie.transform;

		control.explosion = Host.Prefab(Make("Explosion", Vector3.zero, null, "explosion"));
		Paint(control.explosion, "explosion");
		// The shuriken field holds an object named Sheep. Its body is kinematic, and
		// DragRigidbody's pick-up test skips kinematic bodies.
		control.shuriken = Host.Prefab(Solid("Sheep", Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f)));
		control.shuriken.AddComponent<Rigidbody>().isKinematic = true;
		control.shuriken.AddComponent<ShurikenThrow>();
		Make("InvisibleForefrontCollider", cam.transform.position).AddComponent<Collider>();

		var insults = Make("InsultHandler", Vector3.zero).AddComponent<InsultHandler>();
		// The InsultHandler is given the prefab template, which carries an AudioSource and the
		// impact trigger.
		GameObject sound = insults.soundSourceObject = Host.Prefab(Make("SoundSource", Vector3.zero, null, "soundSource"));
		sound.AddComponent<AudioSource>();
		sound.AddComponent<impactSoundPlayingTrigger>();
		insults.screamSoundList = new[] { Sound("scream1", 1.5f), Sound("scream2", 2) };
		insults.idleSoundList = new[] { Sound("nervous1", 2), Sound("nervous2", 2.5f) };
		insults.impactSoundList = new[] { Sound("impact1", 1), Sound("impact2", 1) };
		insults.sheepSound = Sound("sheep", 1);

		// Turned 90 degrees about y, the thrower's forward +z becomes +x. It therefore points from
		// x -6 toward the zombie at x 0.
		GameObject thrower = Make("FlameThrower", new Vector3(-6, -1.8f, 1.25f));
		thrower.transform.rotation = Quaternion.Euler(0, 90, 0);
		Paint(thrower, "flameThrower");
		thrower.AddComponent<ParticleEmitter>();
		thrower.AddComponent<FlameThrower>();

		// The floor is a 40 by 40 slab centred one unit below floorHeight. Its tag,
		// environmentFloor, differs from the walls' Environment tag.
		Solid("Floor", new Vector3(0, floorHeight - 1, 0), new Vector3(40, 1, 40), "environmentFloor");
		Solid("LeftWall", new Vector3(-7.5f, 0, 0), new Vector3(1, 10, 40), "Environment");
		Solid("RightWall", new Vector3(7.5f, 0, 0), new Vector3(1, 10, 40), "Environment");
		Solid("Pumpkin", new Vector3(4, floorHeight - 0.2f, 3), new Vector3(0.6f, 0.6f, 0.6f), "pumpkin");
		Solid("Pumpkin", new Vector3(-4, floorHeight - 0.2f, 3), new Vector3(0.6f, 0.6f, 0.6f), "pumpkin");

		GameObject thunder = Make("Thunder", new Vector3(0, 10, 0));
		thunder.AddComponent<AudioSource>().playOnAwake = false;
		thunder.AddComponent<Light>().enabled = false;
		thunder.AddComponent<ThunderController>().thunderSoundList = new[] { Sound("thunder1", 3), Sound("thunder2", 4) };
	}

	/// <summary>
	/// Reward objects are prefabs at a fixed point. Paint runs after the prefab flag is set, so the
	/// template itself carries the renderer.
	/// </summary>
	static GameObject Reward(string name)
	{
		GameObject g = Host.Prefab(Make(name, new Vector3(0, 1.5f, 3)));
		Paint(g, name);
		return g;
	}

	/// <summary>
	/// A part starts at the zombie's position as its child, and inactive. It stays out of the live
	/// scene until something activates it.
	/// </summary>
	static GameObject Part(string name, GameObject zombie)
	{
		GameObject g = Make(name, zombie.transform.position, zombie.transform);
		Paint(g, name);
		g.SetActive(false);
		return g;
	}
}
