/*
 * Each physics step, places a visual wheel at its WheelCollider's ground contact, or at full
 * suspension extension when nothing is hit. It rotates the wheel by the collider's orientation,
 * steer angle and accumulated spin, and spawns a skid prefab where sideways slip is high.
 */
using System;
using UnityEngine;

// Position at the wheel colliders.
[Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;
    public GameObject SlipPrefab;
    private float RotationValue;

    public virtual void FixedUpdate()
    {
        var hit = new RaycastHit();
        Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
        // Casts down from the collider's center over the suspension distance plus the radius. On a
        // hit, the wheel's center sits one radius above the hit point.
        if (Physics.Raycast
            (ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit,
                CorrespondingCollider.suspensionDistance +
                CorrespondingCollider.radius))
            transform.position = hit.point + CorrespondingCollider.transform.up*CorrespondingCollider.radius;
        else
            transform.position = ColliderCenterPoint -
                                 CorrespondingCollider.transform.up*
                                 CorrespondingCollider.suspensionDistance;
        transform.rotation = CorrespondingCollider.transform.rotation*
                             Quaternion.Euler(RotationValue,
                                 CorrespondingCollider.steerAngle, 0f);
        // rpm times 6 converts revolutions per minute to degrees per second (360/60); for example,
        // 100 rpm gives 600 degrees per second.
        RotationValue += (CorrespondingCollider.rpm*6)*Time.deltaTime;

        // Add slippery car skid marks
        var wheelHit = new WheelHit();
        CorrespondingCollider.GetGroundHit(out wheelHit);
        // A sideways slip above 2 in either direction spawns a prefab every physics step for as
        // long as it lasts.
        if (Mathf.Abs(wheelHit.sidewaysSlip) > 2f)
        {
            if (SlipPrefab)
            {
                Instantiate(SlipPrefab, wheelHit.point, Quaternion.identity);
            }
        }
    }
}
