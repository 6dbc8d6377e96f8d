/*
 * Shock is a coroutine and must be started with StartCoroutine. It swaps in the transparent
 * material and activates the bones and electric effect for 0.35 seconds of scaled time, then
 * restores the normal material and hides them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShockNAwe : MonoBehaviour{
	
	public GameObject materialObject;
	public GameObject electric;
	public Material normalMaterial;
	public Material transparentMaterial;
	public GameObject[] bones;

	
	public virtual void  Start (){
		
	}
	
	
	
	public virtual void  Update (){
		
	}
	
	//shock the player
	public virtual IEnumerator Shock (){
		print("test");
		materialObject.renderer.material = transparentMaterial;
		
		for(int i=0; i<bones.Length; i++){
			bones[i].SetActive(true);
		}
		electric.SetActive(true);
		
		yield return new WaitForSeconds(.35f);
		materialObject.renderer.material = normalMaterial;
		
		for(int x=0; x<bones.Length; x++){
			bones[x].SetActive(false);
		}
		electric.SetActive(false);
	}
}
