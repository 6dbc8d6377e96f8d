using UnityEngine;
using System.Collections;

public class respawner : MonoBehaviour 
{
	public Transform target;
	public Transform replace;
	
	private Vector3 posBuffer;
	private Quaternion rotBuffer;
	public bool spawning;
	public float timer;
	// Use this for initialization
	void Start ()
	{
		// Pose is cached before the pickup can be destroyed, and respawns reuse it.
		posBuffer = target.position;
		rotBuffer = target.rotation;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Destroyed Unity objects compare equal to null, so collecting the pickup starts the
		// countdown.
		if (target == null)
		{
			timer += Time.deltaTime;
			
			if (timer >= 4)
			{	
				StartCoroutine(Spawn());
			}
		}
	}
	public IEnumerator Spawn()
	{
		
		Vector3 spawnPoint = replace.position;
		Collider[] hitColliders = Physics.OverlapSphere(spawnPoint, 1);
		// Reset before any yield, so only one Spawn starts per 4 seconds.
		timer = 0;
		spawning = true;
		// Only the player occupies the spawn point; the floor under it and other colliders do not.
		foreach(Collider hitCollider in hitColliders)
		{
			if (hitCollider.name == "Floor")
				{
					continue;
				}
			else if (hitCollider.tag == "Player")
			{
					Debug.Log("Spawn Occupied");
					spawning = false;
			}
		}
		if (spawning)
		{
			target = Instantiate(replace, posBuffer, rotBuffer) as Transform;
			Debug.Log("Checked and spawning");
			yield return new WaitForSeconds(1);
			Debug.Log("Pickup spawned restarting");
		}
	}
}
