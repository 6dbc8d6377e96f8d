/*
 * Publishes its own collider in the static animateTrigger at Start so other classes can reach it;
 * with several instances, the last one to start wins.
 */
using UnityEngine;

[System.Serializable]
public class ReAnimate : MonoBehaviour{
	public static Collider animateTrigger;


	public virtual void  Start (){
		
		animateTrigger = (Collider)GetComponent(typeof(Collider));
	}
	
	public virtual void  OnTriggerEnter ( Collider hit  ){
		if(hit.gameObject.tag == "environmentFloor" && !((Animation)ComponentController.playerCharacterClone.GetComponent(typeof(Animation))).enabled){
	
		
		}
	}
}
