/*
 * Pushes the book up and forward in periodic bursts; touching a bookCatch trigger freezes its
 * physics and glides it back to its start, and a bookBack trigger releases it.
 */
using UnityEngine;

public class BookThrowing : MonoBehaviour {
	
	private float startTime;
	private float currentTime;
	private Vector3 startingPosition;
	private bool thrown = false;
	
	public float timeToStart;
	private Vector3 forceToAdd = new Vector3(0,5,5);
	
	// Use this for initialization
	void Start ()
	{
		startTime = Time.time;
		startingPosition = transform.position;
		Physics.IgnoreLayerCollision(0,8);
	}
	
	private Vector3 velocity = Vector3.zero;
	public float smoothTime = 0.3F;
	
	// Update is called once per frame
	void Update ()
	{
		transform.rotation = Quaternion.identity;
		currentTime = Time.time;
		
		// Force is added every frame while elapsed time modulo timeToStart is at most 0.5; with
		// timeToStart 3, elapsed 3.2 gives 0.2 and pushes, while 4.0 gives 1.0 and does not.
		if (!(((currentTime - startTime) % timeToStart) > .5) && currentTime >= .5 && thrown == false)
		{
			if(!this.rigidbody)
  				gameObject.AddComponent("Rigidbody");
			rigidbody.AddForce(forceToAdd);
		}
		
		if (thrown == true)
		{
			transform.position = Vector3.SmoothDamp(transform.position, startingPosition, ref velocity, smoothTime);
		}
	}
	
	void OnTriggerEnter (Collider hit)
	{
		if(hit.gameObject.tag =="bookCatch")
		{
			thrown = true;
			this.gameObject.rigidbody.isKinematic = true;
		}
		if(hit.gameObject.tag =="bookBack")
		{
			thrown = false;
			this.gameObject.rigidbody.isKinematic = false;
		}
	}
}
