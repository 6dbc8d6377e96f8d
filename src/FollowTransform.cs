/*
 * Each frame, snaps this object to a target's position and, if faceForward is set, to its facing
 * too.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;
    public bool faceForward;
    private Transform thisTransform;

    public virtual void Start()
    {
        // Cached once here, so Update depends on Start having run first.
        thisTransform = transform;
    }

    public virtual void Update()
    {
        thisTransform.position = targetTransform.position;
        if (faceForward)
        {
            thisTransform.forward = targetTransform.forward;
        }
    }
}
