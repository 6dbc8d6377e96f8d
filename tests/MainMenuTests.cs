/*
 * Checks the main menu scene: Play.Press clicks an iGUI element and runs a frame, after which the
 * MainMenu camera rig is checked as it moves between panels and the matching container is enabled.
 * Other tests read badge labels from saved levels, capture console text for ad and billing calls,
 * and follow the music toggle, the walking menu zombie and the bobbing pointer finger.
 */
using UnityEngine;
using iGUI;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// Looked up on each use, so after Play.Load it returns the MainMenu of the newly loaded scene.
	/// </summary>
	static MainMenu Menu => Play.Find<MainMenu>("MainCamera");

	[Fact]
	public void NavigationMovesTheRigAndShowsThatPanel()
	{
		Play.Level("MainMenu");
		Play.Press("badgesButton");
		// Right after the press the rig is partway to y 20; after a second it settles there with
		// only the badges container on, fully opaque, and the park container faded to 0.
		Assert.InRange(Menu.transform.position.y, 16, 17.5f);
		Host.Run(1);
		Assert.Equal(20, Menu.transform.position.y, 3);
		Assert.True(Menu.achievmentContainer.enabled);
		Assert.False(Menu.enterParkContainer.enabled || Menu.giftShopContainer.enabled);
		Assert.Equal(1, Menu.achievmentContainer.opacity);
		Assert.Equal(0, Menu.enterParkContainer.opacity);

		// Help desk moves the rig to (20, 0, 10) but keeps the badges container enabled.
		Play.Press("helpDeskButton");
		Host.Run(1);
		Assert.Equal(new Vector3(20, 0, 10).ToString(), Menu.transform.position.ToString());
		Assert.True(Menu.achievmentContainer.enabled);

		// Containers switch at once, before any time passes; entering the park returns the rig to
		// (0, 0, 10).
		Play.Press("giftShopButton");
		Assert.True(Menu.giftShopContainer.enabled && !Menu.achievmentContainer.enabled);
		Play.Press("enterParkButton");
		Host.Run(1);
		Assert.True(Menu.enterParkContainer.enabled && !Menu.giftShopContainer.enabled);
		Assert.Equal(new Vector3(0, 0, 10).ToString(), Menu.transform.position.ToString());
	}

	[Fact]
	public void BadgesReadTheSavedLevels()
	{
		Play.Level("MainMenu");
		// Levels are saved before reloading so the labels read them at load; fireLevel is not set
		// and shows Level 0.
		PlayerPrefs.SetFloat("shockLevel", 3);
		PlayerPrefs.SetFloat("tossLevel", 2);
		Play.Load("MainMenu");
		Assert.Equal("Level 3", Menu.shockLabel.label.text);
		Assert.Equal("Level 2", Menu.tossLabel.label.text);
		Assert.Equal("Level 0", Menu.fireLabel.label.text);
	}

	[Fact]
	public void PlayAsksForAnAdAndLoadsTheGame()
	{
		Play.Level("MainMenu");
		string output = Play.Output(() => { Play.Press("playButton"); Host.Frame(); });
		Assert.Contains("[ads] an ad was asked for", output);
		Assert.Equal("Game_Scene", Application.loadedLevelName);
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
	}

	[Fact]
	public void BillingAnswersUnpaidAndTheMenuGoesOn()
	{
		Play.Level("MainMenu");
		// Of the two remove-ads presses only one prints the unpaid result, restore finds nothing,
		// and navigation still works afterwards.
		string output = Play.Output(() =>
		{
			Play.Press("removeAdsButton");
			Play.Press("giftShopButton");
			Play.Press("removeAdsButton");
			Play.Press("restoreButton");
		});
		Assert.Equal(1, Play.Count(output, "purchase 0 not made"));
		Assert.Contains("nothing to restore", output);
		Play.Press("badgesButton");
		Assert.True(Menu.achievmentContainer.enabled);
	}

	[Fact]
	public void MusicButtonTogglesTheSavedValueAndTheMusic()
	{
		Play.Level("MainMenu");
		var music = Play.Find<AudioSource>("Music");
		var button = GameObject.Find("MusicButton");
		Assert.True(music.isPlaying);
		// The first click stores 0 under music, relabels the button and stops the source; the
		// second restarts it and plays the theme once.
		Play.Click(button);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal("Music: OFF", button.GetComponent<TextMesh>().text);
		Assert.False(music.isPlaying);
		string output = Play.Output(() => { Play.Click(button); Host.Run(1); });
		Assert.Equal("Music: ON", button.GetComponent<TextMesh>().text);
		Assert.Equal(1, Play.Count(output, "[sound] theme"));
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void MenuZombieRisesThenWalksBetweenTheWalls()
	{
		Play.Level("MainMenu");
		GameObject zombie = GameObject.Find("MenuZombie");
		// The zombie rises for under 2.5 s, then walks at 90 degrees with rising x, faces 270 four
		// seconds later and 90 again after six more.
		Assert.True(zombie.animation.IsPlaying("AriseFromGround"));
		Host.Run(2.5f);
		Assert.True(zombie.animation.IsPlaying("Walk"));
		Assert.Equal(90, zombie.transform.eulerAngles.y, 1);
		float x = zombie.transform.position.x;
		Host.Run(4);
		Assert.True(zombie.transform.position.x > x);
		Assert.Equal(270, zombie.transform.eulerAngles.y, 1);
		Host.Run(6);
		Assert.Equal(90, zombie.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void PointerFingerRisesAndFallsEachSecond()
	{
		Play.Level("MainMenu");
		Transform finger = GameObject.Find("PointerFinger").transform;
		// Running up to exactly t = 1 s puts the finger at its top, 0.8, and one second later it
		// is at 0.
		Host.Run(1 - Time.time);
		Assert.Equal(0.8f, finger.position.y, 2);
		Host.Run(1);
		Assert.Equal(0, finger.position.y, 2);
	}
}
