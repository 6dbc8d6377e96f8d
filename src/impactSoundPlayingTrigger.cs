/*
 * Clears InsultHandler's impactSoundPlaying flag whenever this component is disabled.
 */
using System;
using UnityEngine;

[Serializable]
public class impactSoundPlayingTrigger : MonoBehaviour
{
    public virtual void OnDisable()
    {
        InsultHandler.impactSoundPlaying = false;
    }
}
