/*
 * Moves a thrown object by the shared static throwDirection × 20 per second, in local space, until
 * its first collision. Every instance reads the same static direction, so changing it redirects
 * all objects still flying.
 */
using UnityEngine;

[System.Serializable]
public class ShurikenThrow : MonoBehaviour{
	public static Vector3 	targetPoint;
	public static Vector3 	throwDirection;
	
	private Vector3 		velocity = Vector3.zero;
	
	private bool 			collided;
	
	public int 				xSpin;
	public int 				ySpin = 70;
	public int 				zSpin;
	public float 			rotationSpeed = 20f;
	
	public GameObject 		shurikenObject;
	public virtual void  Start (){
		// Requires a scene object named "InvisibleForefrontCollider"; otherwise Find returns null
		// and this line throws.
		Physics.IgnoreCollision(collider,GameObject.Find("InvisibleForefrontCollider").collider);
	}
	
	public virtual void FixedUpdate() {
		if(!collided)
			transform.Translate(throwDirection * Time.deltaTime * 20);
	}
	
	public virtual void  OnCollisionEnter ( Collision hit  ){
		if(hit.gameObject.tag=="Player"){
			Animation anim = (Animation)hit.gameObject.GetComponentInParent(typeof(Animation));
		}
		collided = true;
	}
	
	// The thrown sheep is gone, so the next one may be thrown.
	public virtual void OnDisable() {
		ComponentController.sheepExists = false;
	}
}
