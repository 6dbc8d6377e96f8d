/*
 * Pushes the ball along the main camera's forward direction with up/down or W/S, harder forward
 * than back, and turns it with left/right or A/D.
 */
using UnityEngine;

public class RollingBall : MonoBehaviour {
		void FixedUpdate () {
		if (Input.GetKey("up") || Input.GetKey("w"))
			rigidbody.AddForce(Camera.main.transform.forward * 450);
		if (Input.GetKey ("down") || Input.GetKey("s"))
			rigidbody.AddForce(Camera.main.transform.forward * -250);
		if (Input.GetKey("right") || Input.GetKey("d"))
			transform.Rotate(Camera.main.transform.up, Space.World);
		if (Input.GetKey("left") || Input.GetKey("a"))
			transform.Rotate(-Camera.main.transform.up, Space.World);
	}
}
