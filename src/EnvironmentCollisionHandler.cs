/*
 * Reacts to the player's collisions and keeps the player inside a box. While the clone's Animation
 * is disabled, hitting Environment-tagged objects shocks the player and grants EXP. Hitting the
 * floor while not held snaps the clone back upright at a fixed height. Touching a pumpkin triggers
 * eating.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnvironmentCollisionHandler : MonoBehaviour
{

	public ShockNAwe shockInstance;
	public RewardHandler RewardInstance;
	//Use this for initialization
	public virtual void  Start (){
	}
	
	public virtual IEnumerator OnCollisionEnter( Collision hit )
	{
		if (hit.gameObject.CompareTag("Environment") && !((Animation)ComponentController.playerCharacterClone.GetComponent(typeof(Animation))).enabled) 
		{
			print("shock shock shock");
			StartCoroutine(shockInstance.Shock());
			RewardInstance.AddShockEXP(5);
			// The relative velocity is checked only after this half-second wait. A magnitude above
			// 4 adds 25 EXP on top of the 5 and plays the scream and impact sounds.
			yield return new WaitForSeconds(.5f);
			print("testShock");
			if (!(hit.relativeVelocity.magnitude <= 4))
			{
				RewardInstance.AddShockEXP(25);
				GameObject.Find("InsultHandler").SendMessage("playSound", "scream");
				GameObject.Find("InsultHandler").SendMessage("playSound", "impact");
			}
		}
		if (hit.gameObject.tag == "environmentFloor" && ((!((Animation)ComponentController.playerCharacterClone.GetComponent(typeof(Animation))).enabled) && !DragRigidbody.isBeingHeld))
		{	
			print("hit floor");
			GameObject.Find("InsultHandler").SendMessage("playSound", "impact");
			// Moves the clone to this object's position at the fixed standing height. It then
			// toggles Animation back on through the main camera and sends StandUp.
			ComponentController.playerCharacterClone.transform.position = this.transform.position;
			Vector3 pv = ComponentController.playerCharacterClone.transform.position;
			pv.y = -1.828216f;
			ComponentController.playerCharacterClone.transform.position = pv;
			Camera.main.gameObject.SendMessage("switchCharacterMode");
			ComponentController.playerCharacterClone.SendMessage("StandUp");
		}
		if (hit.gameObject.tag == "pumpkin")
		{
			// Clears the flag that EatFood sets, then sends Eat to the clone.
			ComponentController.eatingFood = false;
			print("hit da pumpkin "+ ComponentController.eatingFood);
			ComponentController.playerCharacterClone.SendMessage("Eat");
		}
		
	}
	// Update is called once per frame
	public virtual void  Update (){	
		
		// When mode is 3 the position is left unclamped; otherwise z stays in 1.0..1.5 and x in
		// -6.5..6.5.
		if(ComponentController.mode != 3)
		{
			
			var p = Mathf.Clamp(transform.position.z, 1.0f, 1.5f);
			var v = transform.position;
			v.z = p;
			transform.position = v;
			// The x clamp reads the position again, so it keeps the z value just written.
			p = Mathf.Clamp(transform.position.x, -6.5f, 6.5f);
			v = transform.position;
			v.x = p;
			transform.position = v;
		}
	}

}
