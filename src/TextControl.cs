/*
 * Makes a 3D text object act as a button whose roles come from the is… flags; several flags may be
 * set, and each runs on the same click. Start fills the weapon captions, defaults the music
 * setting and adjusts the layout on pads. Update casts a ray on every left-click press and, when
 * the hit object's name equals this object's, runs each flagged action.
 */
using UnityEngine;

[System.Serializable]
public partial class TextControl : MonoBehaviour{
	
	public bool 			isPlayButton;
	public bool 			isRemoveAdsButton;
	public bool				isMainMenuButton;	
	public bool 			isHelpButton;
	public bool				isBuyWeaponsButton;
	public bool				isMusicButton;
	public bool				isCrossPromoButton;

	public bool				isRespawnButton;
	public bool				isWeaponButton;
	public bool				isShowHideText;
	public bool				isBackgroundText;
	public bool 			isRemoveAds;
	
	public GameObject 		purchaseObj;
	private PurchaseHandler purchase;

	
	/// <summary>
	/// Rows match ComponentController.mode; column 0 is this button's caption and column 1 the text
	/// for the "bottomWeaponText" object, while column 2 stays null.
	/// </summary>
	public string [,] 		switchText = new string[3,3];	

	public GameObject[]		textButtons;

	public virtual void  OnMouseEnter (){
		renderer.material.color = Color.green;
	}
	
	public virtual void  OnMouseExit (){
		renderer.material.color = Color.white;
	}
	
	public virtual void  Start (){
		switchText[0,0] = "Toss"; switchText[0,1] = "Mode";
		switchText[1,0] = "Cause"; switchText[1,1] = "Explosion";
		switchText[2,0] = "Flame"; switchText[2,1] = "Thrower";
		PurchaseHandler purchase  = (PurchaseHandler)purchaseObj.GetComponent(typeof(PurchaseHandler));
		
		if(isMusicButton){
			
			// Music defaults to on; MusicController reads this same key every frame.
			if(!PlayerPrefs.HasKey("music"))
				PlayerPrefs.SetInt("music",1);
				
			if(PlayerPrefs.GetInt("music") == 0)
				((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Music: OFF";
		
			else
				((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Music: ON";
		
		}
		
		//if on a pad, move the camera, and the respawn and weapons buttons
		if(isPad()){
			Vector3 v = Camera.main.transform.position;
			v.z = 6.4f;
			Camera.main.transform.position = v;
			
			if(isRespawnButton || isWeaponButton){
				Vector3 v2 = transform.position;
				v2.y = -1.25f;
				transform.position = v2;
			}
			
		}
	}
	
	
	
	public virtual bool  isPad (){
		if(iPhoneSettings.generation == iPhoneGeneration.iPad1Gen || Screen.width == 1024 || Screen.width == 768)
			return true;
		else
			return false;	
	}
	
	public virtual void  Update (){

		// Copies the parent's TextMesh text every frame, so a background copy always matches its
		// parent's caption; this requires a parent with a TextMesh.
		if(isBackgroundText)
			((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = ((TextMesh)gameObject.transform.parent.GetComponent(typeof(TextMesh))).text;
			
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit))
			{
				// Matching is by name, so objects sharing a name all react to a click on any of
				// them; each TextControl casts its own ray per click.
				if(hit.transform.name == gameObject.name)
				{
					if(isPlayButton)
						Application.LoadLevel("Game_Scene");
						
					if(isMainMenuButton)
						Application.LoadLevel("MainMenu");
					
					if(isRemoveAds)
						PurchaseHandler.purchaseHandler.PurchaseCoins(1);
						
					if(isMusicButton)
						if(PlayerPrefs.GetInt("music") == 0){
							PlayerPrefs.SetInt("music",1);
							((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Music: ON";
						}
						else{
							PlayerPrefs.SetInt("music",0);
							((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Music: OFF";
						}
	
					if(isRespawnButton)
						Camera.main.SendMessage("respawn");
					
					if(isWeaponButton)
					{
						// Cycles 0, 1, 2, 0 so the mode stays a valid row of switchText; a mode of
						// 3 set by TextControliGUI also falls back to 0 here.
						if(ComponentController.mode == 0)
							ComponentController.mode = 1;
						else if(ComponentController.mode == 1)
							ComponentController.mode = 2;
						else
							ComponentController.mode = 0;
							
						((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = switchText[ComponentController.mode,0];
						((TextMesh)GameObject.FindWithTag("bottomWeaponText").GetComponent(typeof(TextMesh))).text = switchText[ComponentController.mode,1];
					}
					
					if(isShowHideText)
						if(((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text == "Hide"){
							foreach(GameObject a in textButtons){
	
								showHideText(a,false);
								
							}
							((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Show";
							
						}
						else if(((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text == "Show"){
							foreach(GameObject a in textButtons){
	
								showHideText(a,true);
							}
							((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Hide";
							
						}
						
				}
				
				
			}
		}
	}
	
	public virtual void  showHideText ( GameObject textButton ,   bool show  ){
		textButton.SetActive(show);
	}
}
