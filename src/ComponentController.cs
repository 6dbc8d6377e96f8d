/*
 * Spawns the player character from a prefab and turns left clicks above a bottom strip of the
 * screen into an action chosen by the static mode. The clone is kept in static
 * playerCharacterClone, which the collision, explosion and flame scripts read directly, so spawn
 * must run before they touch it. In mode 3 each frame also starts a coroutine that walks the clone
 * toward the nearest pumpkin and destroys that pumpkin three seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ComponentController : MonoBehaviour
{
	
	public GameObject explosion;
	public ExplosionSpawner exp;
	public Transform playerCharacter;
	public Transform electrosaur;

	/// <summary>
	/// Selects the click action: 1 explosion, 2 flame stream, 3 shuriken plus pumpkin seeking; any
	/// other value does nothing on click.
	/// </summary>
	public static int mode;
	public static Transform playerCharacterClone;
	private Transform electrosaurClone;

	public iGUI.iGUIImage button;
	private RewardHandler rewardInstance;
	public AdManager adManager;
	
	public int counter;
	public GameObject shuriken;
	
	private GameObject[] gos;
	public static bool eatingFood;
	public static bool sheepExists;
	
	// Use this for initialization
	public virtual void Start ()
	{
		spawn();

		// Needs spawn to have set the clone first; the handler is looked up once here and used
		// later for sheep EXP.
		rewardInstance = (RewardHandler)playerCharacterClone.GetComponentInChildren(typeof(RewardHandler));
	}
	
	public virtual void  respawn ()
	{
		if (playerCharacterClone)
                        Destroy(playerCharacterClone.gameObject);
		spawn();
	}
	
	public virtual void  spawn ()
	{
		if (playerCharacter)
                        playerCharacterClone = (Transform)Instantiate(playerCharacter);
	}
	
	public virtual void  Update ()
	{
		if (Input.GetMouseButtonDown(0) && notHitGUI(Input.mousePosition))
		{
			if (mode == 1)
				Explosion(Input.mousePosition);
			if (mode == 2)
				throwFlame(Input.mousePosition);
			if (mode == 3)
				throwShuriken(Input.mousePosition);
		}
		// This runs every frame in mode 3, so several EatFood runs can be waiting on their
		// three-second delay at the same time.
		if (mode == 3)
			StartCoroutine(EatFood());
	}
	
	// Explosion Function
	public virtual void  Explosion ( Vector2 touchPos  )
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(touchPos);
		if (Physics.Raycast(ray, out hit, 100)) {
			// A click that lands on an object with a TextControl component makes no explosion.
			if (!hit.collider.gameObject.GetComponent("TextControl"))
                                exp.SpawnExplosion(explosion, touchPos);
		}
	}
	
	public virtual void  throwShuriken ( Vector2 touchPos  )
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(touchPos);
		// sheepExists is set here and cleared when the thrown sheep goes (ShurikenThrow.OnDisable), so
		// only one sheep is out at a time.
		if (Physics.Raycast(ray, out hit, 100) && !sheepExists)
		{
			GameObject.Find("InsultHandler").SendMessage("playSound", "sheep");
			rewardInstance.AddSheepEXP(75);
			sheepExists = true;
			
			// The sound, EXP and flag above are applied even when this check fails and no shuriken
			// is thrown.
			if (!hit.collider.gameObject.GetComponent("TextControl"))
			{
				// The thrown object is destroyed after four seconds, and the static target point
				// and direction pass the aim to ShurikenThrow.
				Destroy(Instantiate(shuriken, Camera.main.transform.position, Quaternion.identity), 4);
				ShurikenThrow.targetPoint = hit.point;
				ShurikenThrow.throwDirection = ray.direction;
			}
		}
	}
	
	public virtual IEnumerator  EatFood ()
	{
		print("eat? "+ ZombieAnimation.eat);
		if(ZombieAnimation.eat)
			eatingFood = false;
		else
			eatingFood = true;

	    gos = GameObject.FindGameObjectsWithTag("pumpkin"); 

	    GameObject closest = null; 

	    float distance  = float.PositiveInfinity; 

	    Vector3 position = playerCharacterClone.transform.position; 

	    for (int i = 0; i < gos.Length; i++) {
	        Vector3 diff = gos[i].transform.position - position; 
	        // Squared distance ranks the pumpkins the same way true distance would, without a
	        // square root. For example, 9 beats 16 just as 3 beats 4.
	        float curDistance = diff.sqrMagnitude; 
	        if (curDistance < distance)
	        {
	           closest = gos[i]; 
	           distance = curDistance; 
	        } 
	    } 
	    if (closest != null) { 
	       // Reflects the pumpkin through the character's position, so the character faces
	       // directly away from it.
	       playerCharacterClone.transform.LookAt(2 * playerCharacterClone.transform.position - closest.transform.position);
		   playerCharacterClone.transform.position = Vector3.MoveTowards(playerCharacterClone.transform.position, closest.transform.position, 10*Time.deltaTime);
		   Quaternion rv = playerCharacterClone.transform.rotation;
		   // Clamping to 0..0 sets the quaternion's x component to zero, and the same trick pins y
		   // to -1.828216 below.
		   rv.x = Mathf.Clamp(rv.x, 0, 0);
		   playerCharacterClone.transform.rotation = rv;
		   Vector3 pv = playerCharacterClone.transform.position;
		   pv.y = Mathf.Clamp(pv.y, -1.828216f, -1.828216f);
		   playerCharacterClone.transform.position = pv;
		   yield return new WaitForSeconds(3f);
		   Destroy(closest);
	    } 
	}
	
	public virtual void  throwFlame ( Vector2 touchPos  )
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(touchPos);
		if (Physics.Raycast(ray, out hit, 100) && !hit.collider.gameObject.GetComponent("TextControl"))
			GameObject.Find("FlameThrower").SendMessage("flameRequestReciever");
	}

	public virtual  bool notHitGUI(Vector2 touchPos) 
	{
		// Unity screen y grows upward, so this rejects clicks in the bottom 1/12.8 of the screen.
		// On a 640-pixel-high screen, any y of 50 or less counts as GUI.
		return touchPos.y > Screen.height / 12.8f;
	}
	
	public virtual void  switchCharacterMode ()
	{
		print("switchCharMode");
		((Animation)playerCharacterClone.GetComponent(typeof(Animation))).enabled = !((Animation)playerCharacterClone.GetComponent(typeof(Animation))).enabled;
	}
}
