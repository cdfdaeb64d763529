/*
 * Eases the camera toward a point that rides with Target and leads ahead of it as the car speeds
 * up. Start creates an empty helper parented to Target with Target's pose, so its local forward is
 * the car's heading, and Update places it and moves the camera.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowCamera : MonoBehaviour
{
    public Transform Target;

    private Vector3 InitPos;

    private GameObject CameraOffset;

    public FollowCamera()
    {
    }

    public void Start()
    {
        InitPos = transform.position;
        CameraOffset = new GameObject();
        CameraOffset.transform.position = Target.position;
        CameraOffset.transform.rotation = Target.rotation;
        CameraOffset.transform.parent = Target;
    }

    public void Update()
    {
        CameraOffset.transform.position = Target.position;
        // Target needs a PlayerRacer. The point leads along the car's heading by 0.4 units per
        // unit of Speed.
        CameraOffset.transform.Translate(Vector3.forward * (Target.GetComponent<PlayerRacer>().Speed * 0.4f), Space.Self);
        // A Lerp factor of deltaTime × 10 closes about a sixth of the gap per frame at 60 fps, so
        // the camera trails smoothly instead of snapping.
        transform.position = Vector3.Lerp(transform.position, CameraOffset.transform.position, Time.deltaTime * 10f);
    }

    public virtual void Main()
    {
    }
}
