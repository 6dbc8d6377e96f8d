/*
 * A menu creature rises from the ground, then walks back and forth between points just outside two
 * wall objects. Start works out both endpoints, and Update switches to the walk clip once nothing
 * is playing, then moves along a ping-pong path. Facing comes from is90, which collisions with the
 * walls set.
 */
using System;
using UnityEngine;

[Serializable]
public class ZombieMainMenuAnimation : MonoBehaviour
{
    private Animation animations;
    public GameObject leftWall;
    public GameObject rightWall;
    private Vector3 startPosition;
    private Vector3 endPosition;
    public int walkSpeed = 6;
    private bool is90 = true;
    private bool isWalking;

    public virtual void Start()
    {
        startPosition = leftWall.transform.position;
        // Moved left of the wall by its x scale divided by 1.5, and y is pinned to the same ground
        // height at both ends.
        startPosition.x = startPosition.x - leftWall.transform.localScale.x/1.5f;
        startPosition.y = -1.828216f;
        endPosition = rightWall.transform.position;
        endPosition.x = endPosition.x + rightWall.transform.localScale.x/1.5f;
        endPosition.y = -1.828216f;
        animations = (Animation) GetComponent(typeof (Animation));
        animations.CrossFade("AriseFromGround");
    }

    public virtual void Update()
    {
        if (!(animations.isPlaying))
        {
            animations.CrossFade("Walk");
            isWalking = true;
        }
        if (isWalking)
        {
            // With walkSpeed 6, t is 0.5 at 3s, 1 at 6s and 0.5 at 9s, so walkSpeed is the one-way
            // time in seconds.
            var t = Mathf.PingPong(Time.time, walkSpeed)/walkSpeed;
            transform.position = Vector3.Lerp(startPosition, endPosition, t);
            var quaternion = transform.rotation;
            // Zeroing the raw x and z quaternion components strips pitch and roll.
            quaternion.x = 0;
            transform.rotation = quaternion;
            quaternion = transform.rotation;
            quaternion.z = 0;
            transform.rotation = quaternion;
            if (is90)
            {
                // A yaw of 90 faces +x toward the right end, and 270 faces back.
                var rotation = transform.rotation;
                var eulerAngles = rotation.eulerAngles;
                eulerAngles.y = 90;
                rotation.eulerAngles = eulerAngles;
                transform.rotation = rotation;
            }
            else
            {
                var rotation = transform.rotation;
                var eulerAngles = rotation.eulerAngles;
                eulerAngles.y = 270;
                rotation.eulerAngles = eulerAngles;
                transform.rotation = rotation;
            }
        }
    }

    public virtual void OnCollisionEnter(Collision hit)
    {
        if (hit.transform.name == "LeftWall")
        {
            is90 = true;
        }
        if (hit.transform.name == "RightWall")
        {
            is90 = false;
        }
    }
}
