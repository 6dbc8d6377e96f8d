using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TreeFireScript : MonoBehaviour
{
    public float burnTime = 3f;

    public virtual IEnumerator startFire()
    {
        var index = 0;
        var componentsInChildren = GetComponentsInChildren(typeof(ParticleEmitter));
        for (int i = componentsInChildren.Length; index < i; index++)
            componentsInChildren[index].particleEmitter.emit = true;
        // Emission stays on for burnTime seconds.
        yield return new WaitForSeconds(burnTime);
        var stopIndex = 0;
        // Looks up the emitters again after the wait, so emitters added or removed during the burn
        // are handled.
        var emitters = GetComponentsInChildren(typeof(ParticleEmitter));
        for (int j = emitters.Length; stopIndex < j; stopIndex++)
            emitters[stopIndex].particleEmitter.emit = false;
    }
}
