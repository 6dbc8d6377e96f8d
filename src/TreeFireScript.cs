/*
 * Coroutine that turns on emission for every ParticleEmitter under this object, waits burnTime
 * seconds, then turns them off.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TreeFireScript : MonoBehaviour
{
    public float burnTime = 3f;

    public virtual IEnumerator startFire()
    {
        var emitters = GetComponentsInChildren(typeof(ParticleEmitter));
        for (int i = 0; i < emitters.Length; i++)
            emitters[i].particleEmitter.emit = true;
        yield return new WaitForSeconds(burnTime);
        // Queried again after the wait, so emitters added meanwhile are stopped too.
        emitters = GetComponentsInChildren(typeof(ParticleEmitter));
        for (int i = 0; i < emitters.Length; i++)
            emitters[i].particleEmitter.emit = false;
    }
}
