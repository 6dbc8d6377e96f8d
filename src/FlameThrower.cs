/*
 * Aims a flame stream at the cursor while the mouse button is held. When its particles hit the
 * Player, it sets the shared onFire flag for burnTime seconds. During that time Update paces the
 * target back and forth, and afterwards 100 fire EXP is granted.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlameThrower : MonoBehaviour
{
	
	private GameObject zombieFire;
	public static bool onFire;
	public float burnTime = 3.0f;
	private bool switchDirection;
	private GameObject flameTarget;
	private Vector3 lookLeft = new Vector3(0, -90, 0);
	private Vector3 lookRight = new Vector3(0, 90, 0);
	private Vector3 lookForward = new Vector3(0, 180, 0);
	
	private RewardHandler RewardInstance;

    // Use this for initialization
	public virtual void  Start ()
	{
		zombieFire = GameObject.FindGameObjectWithTag("zombieFlame");
		flameTarget = GameObject.Find("testasaur1(Clone)");
		
		// Requires an object tagged zombieFlame to exist at start, because the RewardHandler is
		// looked up among its parents.
		RewardInstance = (RewardHandler)zombieFire.GetComponentInParent(typeof(RewardHandler));
	}
	
	// Update is called once per frame
	
	public virtual void  Update (){
        
        // Moves 0.1 units per frame, so pace depends on frame rate. Below x -3 the target turns
        // toward +x, and above x 2 it turns back. For example, at -3.05 it starts moving right.
        if(onFire && flameTarget){
			if(switchDirection){
				Vector3 pv = flameTarget.transform.position;
				pv.x += 0.1f;
				flameTarget.transform.position = pv;
				
                flameTarget.transform.eulerAngles = lookLeft;
                print("true");
			}
			else{
				Vector3 pv = flameTarget.transform.position;
				pv.x -= 0.1f;
				flameTarget.transform.position = pv;
				
				flameTarget.transform.eulerAngles = lookRight;
				print("false");				
			}
			if(!(flameTarget.transform.position.x >= -3.0f))
				switchDirection = true;			
			if(!(flameTarget.transform.position.x <= 2.0f))
				switchDirection = false;
        }
	}
	

	public virtual IEnumerator  OnParticleCollision ( GameObject hit  )
	{
		print("BURN BABY BURN!!");
		// The onFire check keeps a new burn from starting while one is already running.
		if(hit.tag == "Player" && !onFire)
		{	
			onFire = true;
			Component[] emitters = zombieFire.GetComponentsInChildren(typeof(ParticleEmitter));
			for(int i = 0; i < emitters.Length; i++)
                emitters[i].particleEmitter.emit = true;
			yield return new WaitForSeconds(burnTime);
			onFire = false;
			if(flameTarget)
				flameTarget.transform.eulerAngles = lookForward;
			if(zombieFire)
			{
				print("fire?");
				RewardInstance.AddFireEXP(100);
				emitters = zombieFire.GetComponentsInChildren(typeof(ParticleEmitter));
				for(int i = 0; i < emitters.Length; i++)
                    emitters[i].particleEmitter.emit = false;
			}
		}
	}
	
	public virtual void  flameRequestReciever ()
	{
		// The flame and target are looked up again on each request, so a respawned clone is found.
		zombieFire = GameObject.FindGameObjectWithTag("zombieFlame");
		flameTarget = GameObject.Find("testasaur1(Clone)");
		StartCoroutine("throwFlame");
	}
	
	/// <summary>
	/// The do-while aims for at least one frame, then keeps slerping toward the cursor's hit point
	/// while the button is held.
	/// </summary>
	public virtual IEnumerator  throwFlame (){
		particleEmitter.emit = true;
		
		do{
			
			
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast (ray, out hit, 100)){
				Quaternion rotate = Quaternion.LookRotation(hit.point - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotate, Time.deltaTime * 10);
			}
			yield return null;
		}while(Input.GetMouseButton(0));
		particleEmitter.emit = false;
		
	}
}
