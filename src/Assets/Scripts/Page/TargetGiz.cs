using UnityEngine;

//simple gizmo object for setting target positions relative to world space
//this works for maintaining the target position throughout the whole pipeline
public class TargetGiz : MonoBehaviour {

    public Color gizColour;
    public float gizDiameter;

    void OnDrawGizmos()
    {
        Gizmos.color = gizColour;
        // Drawn only in the Scene view; gizmos do not appear in builds.
        Gizmos.DrawSphere(transform.position, gizDiameter);

    }

}
