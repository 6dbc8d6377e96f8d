/*
 * Plays sound clips by spawning copies of a template object, each destroyed 1.5 seconds after its
 * clip ends. Requests are ignored unless ZombieAnimation.isIdle is set.
 */
using UnityEngine;

[System.Serializable]
public class InsultHandler : MonoBehaviour
{

    public GameObject soundSourceObject;
    public AudioClip[] screamSoundList;
    public AudioClip[] idleSoundList;
    public AudioClip[] impactSoundList;
	public AudioClip sheepSound;
    public static bool impactSoundPlaying;
	private AudioSource soundSource;
	
    // Use this for initialization
	public virtual void  Start ()
	{
		soundSource = (AudioSource)soundSourceObject.GetComponent("AudioSource");

	}

	public virtual void  playSound ( string priority  )
	{
		if(!ZombieAnimation.isIdle)
			return;
		
		//Sounds go here
		int chooseSound;
		if(priority == "scream" && !impactSoundPlaying)
		{
			// This class never clears the flag. Once a scream has played, scream, impact and sheep
			// requests stay blocked until other code resets it.
			impactSoundPlaying = true;
			// Integer Random.Range excludes its maximum, so the index runs from 0 to Length - 1.
			chooseSound = Random.Range(0, screamSoundList.Length );
			soundSource.audio.clip = screamSoundList[chooseSound];
			Destroy(Instantiate(soundSourceObject), soundSource.audio.clip.length + 1.5f);
		}
		if(priority == "impact" && !impactSoundPlaying)
		{
			chooseSound = Random.Range(0, impactSoundList.Length );
			soundSource.audio.clip = impactSoundList[chooseSound];
			Destroy(Instantiate(soundSourceObject), soundSource.audio.clip.length + 1.5f);
		}
		if(priority == "sheep" && !impactSoundPlaying)
		{	
			soundSourceObject.audio.clip = sheepSound;
			Destroy(Instantiate(soundSourceObject), soundSource.audio.clip.length + 1.5f);
		}
		else if (!GameObject.FindWithTag("soundSource") && priority == "nervous")
		{
			chooseSound = Random.Range(0, idleSoundList.Length );
			soundSource.audio.clip = idleSoundList[chooseSound];
			Destroy(Instantiate(soundSourceObject), soundSource.audio.clip.length + 1.5f);		
		}
	}
}
