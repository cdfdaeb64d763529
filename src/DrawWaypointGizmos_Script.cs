using UnityEngine;

public class DrawWaypointGizmos_Script : MonoBehaviour
{

    public void  OnDrawGizmos ()
    {
        // Also includes this object's own transform, so the root gets a radius-1 sphere too.
        foreach(Transform ua in gameObject.GetComponentsInChildren(typeof(Transform)))
            Gizmos.DrawSphere(ua.position,1);
    }
}
