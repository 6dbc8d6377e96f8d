/*
 * Tests of the game level's spawn, modes, HUD, settings and 3D-text buttons. Each test loads
 * Game_Scene through Play.Level, then drives it with Play.Press on named controls, Play.Click on
 * objects and Host.Frame and Host.Mouse. It then checks the static state on ComponentController,
 * fields of the scene's scripts and Application.loadedLevelName. Several tests build their own
 * TextControl buttons with Play.TextButton, set one flag on each, and run Host.Frame once before
 * the first click on them. Zombies finds the spawned zombie by its "Player" tag.
 */
using System.Linq;
using UnityEngine;
using iGUI;
using Xunit;

/// <summary>The game level's spawn, modes, HUD, settings and 3D-text buttons.</summary>
public class GameSceneTests
{
	/// <summary>
	/// The scene objects tagged "Player"; Assert.Single on it checks that a respawn leaves exactly
	/// one zombie.
	/// </summary>
	static GameObject[] Zombies => GameObject.FindGameObjectsWithTag("Player");

	[Fact]
	public void ResetAndRespawnButtonReplaceTheZombie()
	{
		Play.Level("Game_Scene");
		Transform first = ComponentController.playerCharacterClone;
		Assert.Equal("testasaur1(Clone)", Assert.Single(Zombies).name);
		Play.Press("settingsButton");
		Play.Press("resetButton");
		// Object's == overload treats a destroyed object as null. So this passes once the old
		// clone is destroyed, even though the reference itself is not null.
		Assert.True(first == null);
		Transform second = Assert.Single(Zombies).transform;
		Assert.True(second == ComponentController.playerCharacterClone);

		Play.TextButton("RespawnButton", new Vector3(2, 0, 4), "Respawn").isRespawnButton = true;
		// The new button gets one frame before Play.Click reaches it.
		Host.Frame();
		Play.Click(GameObject.Find("RespawnButton"));
		Assert.True(second == null);
		Assert.Single(Zombies);
	}

	[Fact]
	public void ModeButtonsCycleTheModes()
	{
		Play.Level("Game_Scene");
		var mode = Play.Find<iGUIImage>("modeButton");
		// Four presses walk the mode through 1, 2, 3 and then wrap to 0, with the button image
		// following each step.
		foreach (var (expected, image) in new[] { (1, "explodeButton"), (2, "flameButton"), (3, "feedButton"), (0, "tossButton") })
		{
			Play.Press("modeButton");
			Assert.Equal(expected, ComponentController.mode);
			Assert.Equal(image, mode.image.name);
		}

		TextControl weapon = Play.TextButton("WeaponButton", new Vector3(2, 0, 4), "Toss");
		weapon.isWeaponButton = true;
		var bottom = new GameObject("BottomText") { tag = "bottomWeaponText" }.AddComponent<TextMesh>();
		Host.Frame();
		// Starting from 3, the first weapon click gives 0. The following clicks give 1, 2 and then
		// 0 again, so this button never reaches 3 as the mode button does.
		ComponentController.mode = 3;
		foreach (var (expected, text, label) in new[] { (0, "Toss", "Mode"), (1, "Cause", "Explosion"), (2, "Flame", "Thrower"), (0, "Toss", "Mode") })
		{
			Play.Click(weapon.gameObject);
			Assert.Equal(expected, ComponentController.mode);
			Assert.Equal(text, weapon.GetComponent<TextMesh>().text);
			Assert.Equal(label, bottom.text);
		}
	}

	[Fact]
	public void HudOpensSettingsHidesTheMenuAndGoesBack()
	{
		Play.Level("Game_Scene");
		var hud = Play.Find<TextControliGUI>("Main Camera");
		Play.Press("settingsButton");
		Assert.True(hud.settingsContainer.enabled);
		Play.Press("hideButton");
		Assert.False(hud.mainMenuContainer.enabled || hud.settingsContainer.enabled);
		Assert.Equal("eyeballClosed", hud.hideButton.image.name);
		// With the menu hidden, pressing modeButton leaves the mode at 0.
		Play.Press("modeButton");
		Assert.Equal(0, ComponentController.mode);
		Play.Press("hideButton");
		Assert.True(hud.mainMenuContainer.enabled);
		Assert.Equal("eyeballOpen", hud.hideButton.image.name);
		Play.Press("mainMenuButton");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsChangeSkinTutorialAndExit()
	{
		Play.Level("Game_Scene");
		var settings = Play.Find<SettingsiGUI>("Main Camera");
		Assert.True(settings.tutorialImage.enabled);
		// The tutorial image shown at the start is dismissed by a click at (500, 500).
		Host.Click(500, 500);
		Assert.False(settings.tutorialImage.enabled);
		Play.Press("settingsButton");
		Play.Press("tutorialButton");
		Assert.True(settings.tutorialImage.enabled);

		Renderer skin = GameObject.FindGameObjectWithTag("zombieSkin").renderer;
		foreach (string texture in new[] { "zombieSkin1", "zombieSkin2", "zombieSkin0" })
		{
			Play.Press("changeSkinButton");
			// Each press steps the texture of the renderer's own material copy: 1, 2, then back to
			// 0.
			Assert.Equal(texture, skin.material.mainTexture.name);
		}
		Play.Press("exitSettingsButton");
		Assert.False(settings.settingsContainer.enabled);
		Assert.True(settings.menuContainer.enabled);

		Play.Load("Game_Scene");
		// After Play.Load of the same scene, the tutorial image starts disabled.
		Assert.False(Play.Find<SettingsiGUI>("Main Camera").tutorialImage.enabled);
	}

	[Fact]
	public void TextButtonsShowHideFollowAndLoad()
	{
		Play.Level("Game_Scene");
		TextControl showHide = Play.TextButton("ShowHide", new Vector3(2, 0, 4), "Hide");
		showHide.isShowHideText = true;
		TextControl other = Play.TextButton("Other", new Vector3(-2, 0, 4), "Other");
		showHide.textButtons = new[] { other.gameObject };
		TextControl shadow = Play.TextButton("Shadow", new Vector3(-2, 0, 3), "");
		shadow.isBackgroundText = true;
		shadow.transform.parent = other.transform;
		Host.Frame();
		// After one frame, the background text parented under Other shows Other's text.
		Assert.Equal("Other", shadow.GetComponent<TextMesh>().text);

		Play.Click(showHide.gameObject);
		Assert.False(other.gameObject.activeInHierarchy);
		Assert.Equal("Show", showHide.GetComponent<TextMesh>().text);
		Play.Click(showHide.gameObject);
		Assert.True(other.gameObject.activeInHierarchy);
		Assert.Equal("Hide", showHide.GetComponent<TextMesh>().text);

		Vector3 p = Play.ScreenPoint(other.gameObject);
		// Hovering over Other's screen point turns only Other green; moving to (0, 0) turns it
		// white again.
		Host.Mouse(p.x, p.y);
		Host.Frame();
		Assert.Equal(Color.green.ToString(), other.renderer.material.color.ToString());
		Assert.Equal(Color.white.ToString(), showHide.renderer.material.color.ToString());
		Host.Mouse(0, 0);
		Host.Frame();
		Assert.Equal(Color.white.ToString(), other.renderer.material.color.ToString());

		Play.TextButton("RemoveAds", new Vector3(0, 1, 4), "Remove ads").isRemoveAds = true;
		Host.Frame();
		// Play.Output returns what the click printed.
		Assert.Contains("purchase 1 not made", Play.Output(() => Play.Click(GameObject.Find("RemoveAds"))));
		Assert.Equal("Hide", showHide.GetComponent<TextMesh>().text);
		Play.TextButton("Menu", new Vector3(0, -0.5f, 4), "Menu").isMainMenuButton = true;
		Host.Frame();
		Play.Click(GameObject.Find("Menu"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play.TextButton("Play", new Vector3(0, 0, 4), "Play").isPlayButton = true;
		Host.Frame();
		Play.Click(GameObject.Find("Play"));
		Assert.Equal("Game_Scene", Application.loadedLevelName);
	}

	[Fact]
	public void PadScreenMovesTheCameraAndTheButtons()
	{
		Play.Level("Game_Scene");
		Screen.width = 1024;
		Play.TextButton("WeaponButton", new Vector3(2, 0, 4), "Toss").isWeaponButton = true;
		TextControl other = Play.TextButton("Other", new Vector3(-2, 1, 4), "Other");
		Host.Frame();
		// With Screen.width set to 1024, the camera ends at z 6.4 and WeaponButton at y -1.25,
		// while Other keeps y 1. The last argument is the number of decimal places compared.
		Assert.Equal(6.4f, Camera.main.transform.position.z, 4);
		Assert.Equal(-1.25f, GameObject.Find("WeaponButton").transform.position.y, 4);
		Assert.Equal(1, other.transform.position.y, 4);
	}
}
