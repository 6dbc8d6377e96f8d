/*
 * Pushes rigidbodies with explosion force and places an explosion effect where the click projects,
 * 5 units in front of the camera. The force is always centred on this object's own position, not
 * on the click point.
 */
using UnityEngine;

[System.Serializable]
public class ExplosionSpawner : MonoBehaviour
{
	
	
	public float radius = 5f;
	public float power = 10f;
	public virtual void  SpawnExplosion ( GameObject explosion  )
	{
		Vector3 mousePos = Input.mousePosition;
		mousePos.z = 5;
		Vector3 explosionPos = Camera.main.ScreenToWorldPoint(mousePos);
		Vector3 explosionPoint = transform.position;
		Collider[] colliders = Physics.OverlapSphere (explosionPoint, radius);
		
		foreach (Collider hit in colliders)
		{
			if (!hit)
				continue;
			if (hit.rigidbody)
				hit.rigidbody.AddExplosionForce(power, explosionPoint, radius);
		}
		Instantiate(explosion, explosionPos, Quaternion.identity);
	}

	public virtual void  SpawnExplosion ( GameObject explosion ,   Vector3 mousePos  )
	{
		// Only one explosion can exist at a time: while any object tagged explosion is present,
		// further calls do nothing. Each effect is destroyed after 1.5 seconds.
		if(!GameObject.FindWithTag("explosion"))
		{
			mousePos.z = 5;
			Vector3 explosionPos = Camera.main.ScreenToWorldPoint(mousePos);
			Vector3 explosionPoint = transform.position;
			Collider[] colliders = Physics.OverlapSphere (explosionPoint, radius);
			
			// If the character is animated, it is switched out of that state before the force is
			// applied.
			if (((Animation)ComponentController.playerCharacterClone.GetComponent(typeof(Animation))).enabled)
				Camera.main.gameObject.SendMessage("switchCharacterMode");
			
			foreach (Collider hit in colliders)
			{
				if (!hit)
					continue;
				if (hit.rigidbody)
					hit.rigidbody.AddExplosionForce(power, explosionPoint, radius);
			}
			Destroy(Instantiate(explosion, explosionPos, Quaternion.identity), 1.5f);
		}
	}
}
