/*
 * Runs the settings panel. Start wires its buttons and shows the tutorial image only on the first
 * launch, ChangeSkin cycles the zombie's texture, Reset asks the main camera to respawn, and
 * ExitSettings swaps back to the menu. Update hides the tutorial on any left-click press.
 */
using UnityEngine;
using iGUI;

[System.Serializable]
public class SettingsiGUI : MonoBehaviour{
	
	public iGUIContainer    menuContainer;
	
	public iGUIContainer    settingsContainer;
	
	public iGUIImage        changeSkinButton;
	public iGUIImage        tutorialButton;
	public iGUIImage        resetButton;
	public iGUIImage        exitSettingsButton;
    public iGUIImage        tutorialImage;
	
	public Texture2D[]		zombieTextures;
	/// <summary>
	/// Starts at 0, but the first click advances before applying, so texture 0 is shown only after
	/// wrapping around.
	/// </summary>
	private int				currentZombieSkin;
	
    private GameObject      zombie;

	
	public virtual void  Start (){
		changeSkinButton.clickCallback = new iGUIEventCallback(ChangeSkin);
        tutorialButton.clickCallback = new iGUIEventCallback(Tutorial);
		resetButton.clickCallback = new iGUIEventCallback(Reset);
		exitSettingsButton.clickCallback = delegate(iGUIElement call) { ExitSettings(); };
        if (!PlayerPrefs.HasKey("help"))
        {
            tutorialImage.enabled = true;
            PlayerPrefs.SetInt("help", 1);
        }
	}
	
    public virtual void ChangeSkin(iGUIElement call)
    {
        zombie = GameObject.FindGameObjectWithTag("zombieSkin");
        
        Debug.Log("Zombie: " + zombie);
       
        // Wraps to 0 after the last entry; with 3 textures, clicks give 1, 2, 0, 1. With an empty
        // array, the lookup below throws.
        if(currentZombieSkin < zombieTextures.Length - 1)
            currentZombieSkin ++;
            
        else
            currentZombieSkin = 0;
    
        zombie.renderer.material.mainTexture = zombieTextures[currentZombieSkin];
    }
		
	
	public virtual void Tutorial (iGUIElement call)
	{
        tutorialImage.enabled = true;
	}
	public virtual void  Reset ( iGUIElement call  ){
		// SendMessage calls every "respawn" method on the main camera's object and logs an error
		// if none exists.
		Camera.main.SendMessage("respawn");
	}
	
	public virtual void  ExitSettings (){
		
		settingsContainer.enabled = false;
		menuContainer.enabled = true;
		
	}
	
    public virtual void Update()
    {

        if (Input.GetMouseButtonDown(0) && tutorialImage.enabled == true)
        {
            tutorialImage.enabled = false;
        }
    }
}
