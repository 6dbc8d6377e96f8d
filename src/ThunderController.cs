/*
 * Plays a random thunder clip and briefly flashes this object's light at random gaps. Update
 * counts whole seconds from Start and fires when that count is a multiple of the current gap.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public partial class ThunderController : MonoBehaviour
{
    public AudioClip[] thunderSoundList;
    private AudioSource soundSource;
    private int startTime;
    private int currentTime;
    private int timeBetweenStrikes;

    void Start()
    {
        soundSource = (AudioSource)GetComponent("AudioSource");
        // The integer Range excludes its upper bound, so the first gap is 7 to 14 seconds.
        timeBetweenStrikes = UnityEngine.Random.Range(7, 15);
        startTime = (int)Time.time;
    }

    void Update()
    {
        currentTime = (int)Time.time;
        // The count is never reset. With a gap of 7, a strike comes at 7 s, and a new gap of 4
        // allows the next one at 8 s. The isPlaying check stops the other frames in that same
        // second from restarting the clip.
        if ((((currentTime - startTime) % timeBetweenStrikes) == 0) && (((currentTime - startTime) > 0) && !soundSource.isPlaying)) {
            int soundToPlay = UnityEngine.Random.Range(0, thunderSoundList.Length);
            soundSource.audio.clip = thunderSoundList[soundToPlay];
            soundSource.Play();
            // Later gaps are 3 to 9 seconds.
            timeBetweenStrikes = UnityEngine.Random.Range(3, 10);
            StartCoroutine(showLightning());
        }
    }

    // The lightning flash: the light is on for a moment with each strike.
    IEnumerator showLightning()
    {
        light.enabled = true;
        yield return new WaitForSeconds(0.2f);
        light.enabled = false;
    }
}
