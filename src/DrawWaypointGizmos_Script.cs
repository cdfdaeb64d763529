/*
 * In the editor, draws a sphere of radius 1 at this object and at each of its descendants.
 */
using UnityEngine;

public class DrawWaypointGizmos_Script : MonoBehaviour
{

    public void  OnDrawGizmos ()
    {
        foreach(Transform way in gameObject.GetComponentsInChildren(typeof(Transform)))
            Gizmos.DrawSphere(way.position,1);
    }
}
