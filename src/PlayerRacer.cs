/*
 * Drives a car from keyboard input every frame. The up and down keys change Speed toward a cap,
 * and the left and right keys ease RotateSpeed toward plus or minus MaxRotateSpeed. The transform
 * is then moved and turned, the visual body is yawed by a drift angle, and an active nitro boost
 * counts down and switches off. When LoseControl is set, only the input step is skipped, so the
 * car keeps coasting and turning on its last Speed and RotateSpeed. Hitting an "Obstacle" halves
 * speed and pushes the car toward the next checkpoint held by the GameController object that Start
 * looks up.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerRacer : MonoBehaviour
{
    public Transform CarObject;
    public Transform[] FrontWheels;
    public UnityScript.Lang.Array FrontWheelsRotation = new UnityScript.Lang.Array();
    public Transform[] BackWheels;
    public float MaxSpeed = 8f;
    public float MaxReverse = -3f;
    public float SpeedAcceleration = 0.01f;
    public float Speed;
    public float MaxRotateSpeed = 30f;
    private float RotateSpeed;
    public float Drag = 0.095f;
    public float MaxDrift = 20f;
    private float Drift;
    public Color CarColor;
    public string LeftButton = "a";
    public string RightButton = "d";
    public string UpButton = "w";
    public string DownButton = "s";
    private bool StartRace = true;
    private bool LoseControl;
    private bool FinishRace;
    private string FinishText = string.Empty;
    private bool Drifting;
    private int NextCheckPoint = 1;
    private int Laps;
    private bool NearFinishLine;
    private GameObject GameController;
    private bool NitroOn;
    private float NitroTime;
    private float NitroSpeed;
    private float NitroAcceleration;

    public PlayerRacer()
    {
        FrontWheelsRotation = new UnityScript.Lang.Array();
        MaxSpeed = 8;
        MaxReverse = -3;
        SpeedAcceleration = 0.01f;
        MaxRotateSpeed = 30;
        Drag = 0.095f;
        MaxDrift = 20;
        LeftButton = "a";
        RightButton = "d";
        UpButton = "w";
        DownButton = "s";
        StartRace = true;
        FinishText = string.Empty;
        NextCheckPoint = 1;
    }

    public virtual void Start()
    {
        GameController = GameObject.FindWithTag("GameController");
    }

    public virtual void Update()
    {
        if (!LoseControl)
        {
            if (Input.GetKey(UpButton))
            {
                // Nitro raises both the cap and the step. With defaults and no nitro, speed climbs
                // 0.01 per frame while below 8, so it can pass the cap by at most one step.
                if (Speed < MaxSpeed + NitroSpeed)
                    Speed += SpeedAcceleration + NitroAcceleration;
            }
            else if (Input.GetKey(DownButton))
            {
                if (Speed > MaxReverse)
                    Speed -= SpeedAcceleration*2;
            }
            else
            {
                // With no throttle key held, Drag scales speed every frame. At 0.095 a speed of 8
                // becomes 0.76 after one frame, so the car stops almost at once.
                Speed *= Drag;
            }

            if (Input.GetKey(RightButton))
            {
                // Moves RotateSpeed 10% of the remaining way toward +MaxRotateSpeed each frame.
                // From 0 with the default of 30 it goes 3, 5.7, 8.1, and so on.
                RotateSpeed -= (RotateSpeed - MaxRotateSpeed)*0.1f;
            }
            else if (Input.GetKey(LeftButton))
            {
                RotateSpeed -= (RotateSpeed + MaxRotateSpeed)*0.1f;
            }
            else if (RotateSpeed != 0f)
            {
                // With no steering key held, turning decays by 20% per frame and the drifting flag
                // is cleared.
                RotateSpeed *= 0.8f;
                Drifting = false;
            }

            for (int wheel = 0;
                 wheel < FrontWheels.Length;
                 wheel++)
            {
                // Front wheels face the car's heading plus 0.3 times the turn rate, which is at
                // most 9 degrees at the default full turn rate of 30.
                float YAngle = transform.eulerAngles.y + RotateSpeed*0.3f;
                Vector3 wheelAngles = FrontWheels[wheel].eulerAngles;
                wheelAngles.y = YAngle;
                FrontWheels[wheel].eulerAngles = wheelAngles;
                // Wheels at even indices are turned a further 180 degrees, so they face the
                // opposite way to the odd ones.
                if (wheel % 2 == 0)
                {
                    float Flip = FrontWheels[wheel].eulerAngles.y - 180;
                    Vector3 flippedAngles = FrontWheels[wheel].eulerAngles;
                    flippedAngles.y = Flip;
                    FrontWheels[wheel].eulerAngles = flippedAngles;
                }
            }
        }

        transform.Translate(Vector3.forward*Time.deltaTime*Speed, Space.Self);
        transform.Rotate(
            Vector3.up*Time.deltaTime*RotateSpeed*Mathf.Clamp(Speed, -1f,
                1f), Space.World);
        Quaternion quaternion = transform.rotation;
        // Zeroes the z component of the rotation quaternion every frame, so the car doesn't keep a
        // tilt around that axis.
        quaternion.z = 0;
        transform.rotation = quaternion;
        // Drift needs at least 80% of MaxSpeed (6.4 by default) and a turn rate beyond 60% of
        // MaxRotateSpeed (18). Drifting also applies Drag, so speed soon falls below the threshold
        // and the drift eases off.
        if (Speed >= MaxSpeed*0.8f)
        {
            if (RotateSpeed >= MaxRotateSpeed*0.6f)
            {
                Drift -= (Drift - MaxDrift)*0.1f;
                Speed *= Drag;
                Drifting = true;
            }
            else if (RotateSpeed <= -MaxRotateSpeed*0.6f)
            {
                Drift -= (Drift + MaxDrift)*0.1f;
                Speed *= Drag;
                Drifting = true;
            }
        }

        // Drift decays by 20% in the same frame it grows, so the body swings back as soon as the
        // drift condition stops holding.
        if (Drift != 0f)
            Drift *= 0.8f;
        // Only the visual CarObject gets the drift offset; the root transform's heading and
        // direction of travel are unchanged.
        float OffSet = transform.eulerAngles.y + Drift;
        Vector3 carAngles = CarObject.eulerAngles;
        carAngles.y = OffSet;
        CarObject.eulerAngles = carAngles;
        // Once the nitro time is used up, every boost value is reset and emission is turned off on
        // each child named "NitroJet" under "Hull".
        if (NitroOn == true)
            if (NitroTime > 0f)
                NitroTime -= Time.deltaTime;
            else
            {
                NitroOn = false;
                NitroTime = 0f;
                NitroSpeed = 0f;
                NitroAcceleration = 0f;
                foreach (Transform child in transform.Find("Hull").transform)
                {
                    if (child.name == "NitroJet")
                    {
                        child.particleEmitter.emit = false;
                    }
                }
            }
    }

    public virtual void FixedUpdate()
    {
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Obstacle")
        {
            // The car briefly faces the next checkpoint so that the force points along that line,
            // and then its saved rotation is restored. NextCheckPoint must be a valid index into
            // CheckPoints.
            Speed *= 0.5f;
            Quaternion quaternion = transform.rotation;
            transform.LookAt(
                GameController.GetComponent<GameController>().CheckPoints[
                    NextCheckPoint].position);
            rigidbody.AddForce(transform.forward*Speed*100f);
            transform.rotation = quaternion;
        }
    }

    public virtual void OnCollisionExit(Collision collision)
    {
    }
}
