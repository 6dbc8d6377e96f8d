/*
 * Colours this renderer's material each frame with the clamped r, g, b. With colorChange set, it
 * swings between that colour and the end colour, taking duration seconds each way; duration 2
 * gives 2 s out and 2 s back.
 */
using UnityEngine;

[System.Serializable]
public class TestColor : MonoBehaviour{
	
	public float r;
	public float g;
	public float b;
	
	public float rEnd;
	public float gEnd;
	public float bEnd;
	
	public float duration = 1f;
	public bool colorChange;
	public virtual void Update(){
		r = Mathf.Clamp(r,0,1);
		g = Mathf.Clamp(g,0,1);	
		b = Mathf.Clamp(b,0,1);
		
		if(colorChange)
		{
			Color to = new Color(r,g,b);
			Color from = new Color(rEnd,gEnd,bEnd);
			float interpolate = Mathf.PingPong(Time.time, duration) / duration;
			renderer.material.color = Color.Lerp (to,from,interpolate);
		}
		else{
			renderer.material.color = new Color(r,g,b,1);
		}
	}
}
