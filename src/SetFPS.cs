/*
 * Locks the game to 30 frames per second, with one physics step per frame.
 */
using UnityEngine;

public class SetFPS : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 30;
       	Time.captureFramerate = 30; 		
       	Time.fixedDeltaTime = 0.033333335f; 	
       	QualitySettings.vSyncCount = 2; 	
	}
}
