/*
 * Handles the in-game iGUI toolbar: the menu button loads the MainMenu scene, Mode cycles
 * ComponentController.mode and its icon, Settings opens the settings panel, and Hide toggles the
 * main menu container.
 */
using UnityEngine;
using iGUI;

[System.Serializable]
public class TextControliGUI : MonoBehaviour{
	
	public iGUIContainer    mainMenuContainer;
	public iGUIContainer	settingsContainer;
	
	public iGUIImage		mainMenuButton;
	public iGUIImage		modeButton;
	public iGUIImage		settingsButton;
	
	public iGUIImage		hideButton;
	public Texture2D		eyeballOpen;
	public Texture2D		eyeballClosed;
	
	public Texture2D		tossButton;
	public Texture2D		explodeButton;
	public Texture2D		flameButton;
	public Texture2D		feedButton;
	/// <summary>
	/// Starts true, so the first Hide click disables the menu container and shows the closed
	/// eyeball.
	/// </summary>
	private bool			hidden = true;
	
	public virtual void Start(){
		mainMenuButton.clickCallback = new iGUIEventCallback(MainMenu);
		modeButton.clickCallback = new iGUIEventCallback(Mode);
		settingsButton.clickCallback = new iGUIEventCallback(Settings);
		hideButton.clickCallback = new iGUIEventCallback(Hide);
	}
	
	public virtual void Update(){
			
	}
	public virtual void MainMenu (iGUIElement call)
	{
		Application.LoadLevel("MainMenu");
	}
	
	public virtual void Mode (iGUIElement call)
	{
		// Cycles 0 → 1 → 2 → 3 → 0, each with its own icon; any value outside 0–2 resets to 0 with
		// the toss icon.
		if(ComponentController.mode == 0)
		{
			ComponentController.mode = 1;
			modeButton.image = explodeButton;
		}
		else if(ComponentController.mode == 1)
		{
			ComponentController.mode = 2;
			modeButton.image = flameButton;
		}
		else if(ComponentController.mode == 2)
		{
			ComponentController.mode = 3;
			modeButton.image = feedButton;
		}
		else
		{	
			ComponentController.mode = 0;
			modeButton.image = tossButton;
		}
	}
	
	public virtual void Settings (iGUIElement call)
	{
		settingsContainer.enabled = true;
	}
	
	public virtual void Hide (iGUIElement call)
	{
		if(!hidden)
		{
			mainMenuContainer.enabled = true;
			
			hidden = true;
			hideButton.image = eyeballOpen;
		}
		else if(hidden)
		{
			mainMenuContainer.enabled = false;
			
			hidden = false;
			hideButton.image = eyeballClosed;
		}
		
		// Every Hide click also closes the settings panel, whichever way the menu toggles.
		settingsContainer.enabled = false;
	}
}
