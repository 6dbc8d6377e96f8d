using UnityEngine;

/// <summary>
/// Toss mode: a press on a body picks it up, the body follows the mouse while the button is held and
/// flies on with the speed of the last move when it is let go.
/// </summary>
[System.Serializable]
public class DragRigidbody : MonoBehaviour
{
	public static bool isBeingHeld;
	private Rigidbody heldBody;
	private float distance;
	private Vector3 offset;
	private Vector3 lastPosition;
	
	public virtual void  Update ()
	{
		if (ComponentController.mode == 0 && Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100) && hit.rigidbody && !hit.rigidbody.isKinematic)
			{
				// The zombie goes limp before it is picked up, as it does for an explosion.
				if (hit.rigidbody.transform == ComponentController.playerCharacterClone && ((Animation)hit.rigidbody.GetComponent(typeof(Animation))).enabled)
					Camera.main.SendMessage("switchCharacterMode");
				heldBody = hit.rigidbody;
				distance = hit.distance;
				offset = heldBody.transform.position - hit.point;
				lastPosition = heldBody.transform.position;
				isBeingHeld = true;
			}
		}
		if (!heldBody)
			return;
		if (Input.GetMouseButton(0))
		{
			Vector3 p = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(distance) + offset;
			heldBody.velocity = (p - lastPosition) / Time.deltaTime;
			heldBody.transform.position = p;
			lastPosition = p;
		}
		else
		{
			isBeingHeld = false;
			if (heldBody.transform == ComponentController.playerCharacterClone)
				((RewardHandler)heldBody.GetComponent(typeof(RewardHandler))).AddTossEXP(50);
			heldBody = null;
		}
	}
}
