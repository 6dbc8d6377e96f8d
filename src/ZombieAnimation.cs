/*
 * Plays the creature's idle, run and reversed death clips and asks the InsultHandler object to
 * play a nervous sound; its state is kept in static fields shared by every instance.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ZombieAnimation : MonoBehaviour
{
    public static Animation animations;
    public static bool isIdle;
    public static bool eatingFood;
    private GameObject[] gos;
    private bool standingUp = true;
    public static bool animationPlaying;
    public static bool eat;

    public virtual void Start()
    {
        animations = (Animation)GetComponent(typeof(Animation));
        animations.CrossFade("Allosaurus_Idle");
        isIdle = true;
        GameObject.Find("InsultHandler").SendMessage("playSound", "nervous");
    }

    public virtual void ChangeAnimation()
    {
        print("change animation");
        animationPlaying = true;
        animations.CrossFade("Allosaurus_Run");
    }

    public virtual IEnumerator StandUp()
    {
        standingUp = false;
        // Negative speed plays the death clip backwards, so the creature appears to get up.
        animation["Allosaurus_Die"].speed = -1f;
        animations.CrossFade("Allosaurus_Die");
        // Idle resumes after a fixed 2.25 seconds, not when the clip ends.
        yield return new WaitForSeconds(2.25f);
        animations.CrossFade("Allosaurus_Idle");
        standingUp = true;
    }

    public virtual void Eat()
    {
        eat = true;
    }

    public virtual IEnumerator playIdleSounds()
    {
        // Sends the sound message once per frame for as long as isIdle stays true.
        while (isIdle)
        {
            GameObject.Find("InsultHandler").SendMessage("playSound", "nervous");
            yield return null;
        }
    }
}
