/*
 * Circles the camera around a target at 30 degrees per second while keeping it in view, and draws
 * a column of on-screen buttons that each play one named clip on the assigned Animation.
 */
using UnityEngine;

public class OrbitCamera : MonoBehaviour {
  public Transform selectTargetObject;
  public Animation selectAnimatedObject;
 void Update () {
 transform.LookAt(selectTargetObject);
  // Scaling by deltaTime keeps the orbit at 30 degrees per second whatever the frame rate, and
  // looking at the target first keeps it centred as the camera moves.
  transform.RotateAround(selectTargetObject.position, Vector3.up, 30 * Time.deltaTime);
 }
 
 void OnGUI () {
    // GUI.Button returns true only for the click, so each press starts its clip once; buttons are
    // stacked 40 pixels apart from y 20.
    if (GUI.Button(new Rect(20, 20, 70, 30), "Idle"))
        selectAnimatedObject.Play("Allosaurus_Idle");
    
    if (GUI.Button(new Rect(20, 60, 70, 30), "Walk"))
        selectAnimatedObject.Play("Allosaurus_Walk");
    
    if (GUI.Button(new Rect(20, 100, 70, 30), "Run"))
        selectAnimatedObject.Play("Allosaurus_Run");
    
    if (GUI.Button(new Rect(20, 140, 70, 30), "Attack01"))
        selectAnimatedObject.Play("Allosaurus_Attack01");
    
    if (GUI.Button(new Rect(20, 180, 70, 30), "Attack02"))
        selectAnimatedObject.Play("Allosaurus_Attack02");

    if (GUI.Button(new Rect(20, 220, 70, 30), "Hit01"))
        selectAnimatedObject.Play("Allosaurus_Hit01");
    
    if (GUI.Button(new Rect(20, 260, 70, 30), "Hit02"))
        selectAnimatedObject.Play("Allosaurus_Hit02");
    
    if (GUI.Button(new Rect(20, 300, 70, 30), "Die"))
        selectAnimatedObject.Play("Allosaurus_Die");
    // From here the buttons widen to 120 pixels to fit the longer labels.
    if (GUI.Button(new Rect(20, 340, 120, 30), "IdleAggressive"))
        selectAnimatedObject.Play("Allosaurus_IdleAggressive");
    
    if (GUI.Button(new Rect(20, 380, 120, 30), "IdleBellow"))
        selectAnimatedObject.Play("Allosaurus_IdleBellow");
        
    if (GUI.Button(new Rect(20, 420, 120, 30), "Jump"))
        selectAnimatedObject.Play("Allosaurus_Jump");
    
    if (GUI.Button(new Rect(20, 460, 120, 30), "JumpLeft"))
        selectAnimatedObject.Play("Allosaurus_JumpLeft");
    
    if (GUI.Button(new Rect(20, 500, 120, 30), "JumpRight"))
        selectAnimatedObject.Play("Allosaurus_JumpRight");
    
	
 }
	
}
