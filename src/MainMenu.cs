/*
 * Drives the main menu: button callbacks wired in Start pick a target location and show one of
 * three panels, while Update glides this object toward that target every frame. moveToLocation is
 * the only state shared between the click handlers and the per-frame movement, and it starts at
 * the park entrance. Play and the purchase buttons hand off to ad, purchase and scene-loading
 * code.
 */
using UnityEngine;
using iGUI;

[System.Serializable]
public class MainMenu : MonoBehaviour{
	
	public GameObject enterParkLocation;
	public GameObject helpDeskLocation;
	public GameObject giftShopLocation;
	public GameObject badgesLocation;
	
	/// <summary>
	/// Current camera target: click handlers overwrite it and Update reads it every frame, so a
	/// later click just redirects the glide from wherever the camera is now.
	/// </summary>
	private GameObject moveToLocation;
	
	public iGUIContainer    achievmentContainer;
	public iGUIContainer    giftShopContainer;
	public iGUIContainer    enterParkContainer;
	
	public iGUIImage        enterParkButton;
    public iGUIImage        helpDeskButton;
    public iGUIImage        giftShopButton;
    public iGUIImage        badgesButton;
	public iGUIImage        playButton;
	
	public iGUILabel        shockLabel;
	public iGUILabel        fireLabel;
	public iGUILabel        tossLabel;
	public iGUILabel        sheepLabel;
	
	public iGUIImage        removeAdsButton;
	public iGUIImage        restoreButton;
	
	public AdManager 		adManager;
	public PurchaseHandler 	purchaseHandler;
	
	public virtual void  Start (){
       
        enterParkButton.clickCallback = new iGUIEventCallback(EnterPark);
        helpDeskButton.clickCallback = delegate(iGUIElement call) { HelpDesk(); };
        giftShopButton.clickCallback = delegate(iGUIElement call) { GiftShop(); };
        badgesButton.clickCallback = delegate(iGUIElement call) { Badges(); };
		playButton.clickCallback = new iGUIEventCallback(Play);
		
		removeAdsButton.clickCallback = new iGUIEventCallback(RemoveAds);
		restoreButton.clickCallback = new iGUIEventCallback(Restore);
       
		moveToLocation = enterParkLocation;
		
		// A missing key reads as 0, so until RewardHandler.Awake has seeded the defaults these
		// labels show "Level 0".
		shockLabel.label.text = "Level " + PlayerPrefs.GetFloat("shockLevel").ToString();
		fireLabel.label.text = "Level " + PlayerPrefs.GetFloat("fireLevel").ToString();
		sheepLabel.label.text = "Level " + PlayerPrefs.GetFloat("sheepLevel").ToString();
		tossLabel.label.text = "Level " + PlayerPrefs.GetFloat("tossLevel").ToString();
	}
	
	public virtual void  Update (){
		
		MoveCamera(moveToLocation);
		
	}
	
	public virtual void  Play ( iGUIElement call  ){	
	
		AdManager.ShowAds();
		
		// Level 1 is a build index, not a scene name.
		Application.LoadLevel(1);
		
	}
	
	public virtual void RemoveAds (iGUIElement call){
		
		// Goes through the inspector-assigned purchaseHandler, whereas TextControl reaches the
		// static PurchaseHandler.purchaseHandler.
		purchaseHandler.PurchaseCoins(0);
		
	}
	
	public virtual void Restore (iGUIElement call){
		
		Unibiller.restoreTransactions();
		
	}
	
	public virtual void EnterPark (iGUIElement call){
		moveToLocation = enterParkLocation;
		
		enterParkContainer.fadeTo(1f,1f);
		giftShopContainer.fadeTo(0,0);
		achievmentContainer.fadeTo(0,0);
		
		// Exactly one panel stays enabled; HelpDesk leaves the panels alone, so whichever was
		// shown last remains while the camera moves to the help desk.
		enterParkContainer.enabled = true;
		giftShopContainer.enabled = false;
		achievmentContainer.enabled = false;
	}
	
	public virtual void HelpDesk (){
		moveToLocation = helpDeskLocation;
	}
	
	public virtual void GiftShop (){
		moveToLocation = giftShopLocation;
		
		enterParkContainer.fadeTo(0,0);
		giftShopContainer.fadeTo(1f,1f);
		achievmentContainer.fadeTo(0,0);
		
		enterParkContainer.enabled = false;
		giftShopContainer.enabled = true;
		achievmentContainer.enabled = false;
	}
	
	public virtual void Badges (){
		moveToLocation = badgesLocation;
		
		enterParkContainer.fadeTo(0,0);
		giftShopContainer.fadeTo(0,0);
		achievmentContainer.fadeTo(1f,1f);
		
		enterParkContainer.enabled = false;
		giftShopContainer.enabled = false;
		achievmentContainer.enabled = true;
	}
	
	
	
	public virtual void  MoveCamera ( GameObject location  ){
		// MoveTowards caps each step at 500 × deltaTime and never overshoots; at 60 fps that is
		// about 8.3 units a frame, so a 100-unit trip takes about 12 frames.
		transform.position = Vector3.MoveTowards (transform.position, location.transform.position, 500 * Time.deltaTime);
	}
}
