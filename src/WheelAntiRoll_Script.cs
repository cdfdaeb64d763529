/*
 * Acts as an anti-roll bar between a left and a right WheelCollider. It compares how far each
 * suspension is extended and pushes the two sides in opposite directions to level the car, using
 * this object's Rigidbody.
 */
using System;
using UnityEngine;

// Try to stop the car from rolling.
[Serializable]
public class WheelAntiRoll_Script : MonoBehaviour
{
    public WheelCollider WheelL;
    public WheelCollider WheelR;
    public float AntiRoll;

    public WheelAntiRoll_Script()
    {
        AntiRoll = 5000f;
    }

    public virtual void FixedUpdate()
    {
        var hit = new WheelHit();
        // An airborne wheel counts as fully extended (1).
        float travelL = 1f;
        float travelR = 1f;
        bool groundedL = WheelL.GetGroundHit(out hit);
        if (groundedL)
            travelL = (-WheelL.transform.InverseTransformPoint(hit.point).y -
                       WheelL.radius)/WheelL.suspensionDistance;
        bool groundedR = WheelR.GetGroundHit(out hit);
        if (groundedR)
            travelR = (-WheelR.transform.InverseTransformPoint(hit.point).y -
                       WheelR.radius)/WheelR.suspensionDistance;
        // travelL 0.8 and travelR 0.3 with AntiRoll 5000 give 2500. The left wheel is pushed down
        // and the right wheel up by that amount.
        float antiRollForce = (travelL - travelR)*AntiRoll;
        // Force is applied only at wheels touching the ground.
        if (groundedL)
            rigidbody.AddForceAtPosition(WheelL.transform.up*-antiRollForce,
                WheelL.transform.position);
        if (groundedR)
            rigidbody.AddForceAtPosition(WheelR.transform.up*antiRollForce,
                WheelR.transform.position);
    }
}
