/*
 * Bobs the object up by raiseFingerBy and back down, taking one second each way, because
 * PingPong(Time.time, 1) sweeps 0 to 1 and back every two seconds.
 */
using UnityEngine;

[System.Serializable]
public class PointerFingerBehavior : MonoBehaviour{
	private Vector3 startPosition;
	private Vector3 endPosition;
	public float raiseFingerBy = 0.8f;
	
	public virtual void  Start (){
		startPosition = transform.position;
		endPosition = startPosition;
		endPosition.y += raiseFingerBy;
	}
	
	public virtual void Update() {
		transform.position = Vector3.Lerp (startPosition,endPosition,Mathf.PingPong(Time.time,1));
	}


}
