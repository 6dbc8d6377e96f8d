/*
 * Mirrors the "music" preference onto this object's AudioSource every frame: 0 disables it, and
 * any other value enables it and calls Play once per switch-on.
 */
using UnityEngine;

[System.Serializable]
public class MusicController : MonoBehaviour{
	
	private bool musicStarted;
	
	public virtual void  Update (){
		if(PlayerPrefs.GetInt("music") == 0){
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).enabled = false;
			musicStarted = false;
			
		}
		else{
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).enabled = true;
			if(!musicStarted){
				((AudioSource)gameObject.GetComponent(typeof(AudioSource))).Play();
				musicStarted = true;
			}
		}
	}
}
