/*
 * Drives a WheelCollider car from keyboard axes on desktop, or from tilt and on-screen Up and Down
 * touch buttons on Android. Each Update sets drag from speed, derives engine RPM from the rear
 * wheels, lets ShiftGears pick a gear, pitches the engine audio, then applies rear torque and
 * front steering. Start and FixedUpdate hold the centre of mass at COMX, COMY, COMZ. GetWaypoints
 * builds the list that NavigateTowardsWaypoint walks in a loop.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
    private float native_width;

    private float native_height;

    public WheelCollider FrontLeftWheel;

    public WheelCollider FrontRightWheel;

    public WheelCollider BackLeftWheel;

    public WheelCollider BackRightWheel;

    public float[] GearRatio;

    public float DifferentialRatio;

    public int CurrentGear;

    [NonSerialized]
    public static int myGear;

    public GUITexture myback;

    public GUITexture myfarword;

    public float mototrInput;

    public float EngineTorque;

    public float MaxEngineRPM;

    public float MinEngineRPM;

    public float EngineRPM;

    public int SteerInput;

    public float dist;

    public GameObject waypointContainer;

    private Transform[] waypoints;

    private int currentWaypoint;

    public float COMX;

    public float COMY;

    public float COMZ;

    public Transform wayPoint;

    public int myWayPoint;

    private Rect ResetR;

    public GUIStyle ResetStyle;

    private bool reset;

    public PlayerCar_Script()
    {
        native_width = 1280f;
        native_height = 800f;
        DifferentialRatio = 3.21f;
        EngineTorque = 600f;
        MaxEngineRPM = 7000f;
        MinEngineRPM = 1000f;
        SteerInput = 15;
        dist = 5f;
        COMY = -0.2f;
        COMZ = 0.5f;
        ResetR = new Rect(0f, 668f, 128f, 128f);
        reset = true;
    }

    public virtual void Awake()
    {
        // Both lookups must succeed, as the touch checks in Update call HitTest on these textures.
        myback = GameObject.Find("Down").guiTexture;
        myfarword = GameObject.Find("Up").guiTexture;
    }

    public void Start()
    {
        myGear = 0;
        // centerOfMass returns a copy, so the axes are set on it and written back.
        Vector3 centerOfMass = rigidbody.centerOfMass;
        centerOfMass.x = COMX;
        centerOfMass.y = COMY;
        centerOfMass.z = COMZ;
        rigidbody.centerOfMass = centerOfMass;
    }

    public void FixedUpdate()
    {
        myGear = CurrentGear;
        Vector3 centerOfMass = rigidbody.centerOfMass;
        centerOfMass.x = COMX;
        centerOfMass.y = COMY;
        centerOfMass.z = COMZ;
        rigidbody.centerOfMass = centerOfMass;
    }

    public void Update()
    {
        if (FrontLeftWheel.isGrounded || FrontRightWheel.isGrounded || BackLeftWheel.isGrounded || BackRightWheel.isGrounded)
        {
            // Drag grows with speed only while a wheel is grounded: at 50 units per second it is
            // 0.2. In the air the last value stays.
            rigidbody.drag = rigidbody.velocity.magnitude / 250f;
        }
        // Abs makes reversing count the same as driving forward; e.g. a 500 rpm rear average in a
        // gear of ratio 4 gives 500 × 4 × 3.21 = 6420.
        EngineRPM = Mathf.Abs((BackLeftWheel.rpm + BackRightWheel.rpm) / 2f) * GearRatio[CurrentGear] * DifferentialRatio;
        ShiftGears();
        audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 0f;
        if (audio.pitch > 1.5f)
        {
            audio.pitch = 1.5f;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, torque follows mototrInput and is applied even with no wheel grounded.
            // Elsewhere it follows the Vertical axis, and while airborne the previous torque is
            // left in place.
            BackLeftWheel.motorTorque = EngineTorque * GearRatio[CurrentGear] * DifferentialRatio * mototrInput * 100f;
            BackRightWheel.motorTorque = EngineTorque * GearRatio[CurrentGear] * DifferentialRatio * mototrInput * 100f;
        }
        else if (FrontLeftWheel.isGrounded || FrontRightWheel.isGrounded || BackLeftWheel.isGrounded || BackRightWheel.isGrounded)
        {
            BackLeftWheel.motorTorque = EngineTorque * GearRatio[CurrentGear] * DifferentialRatio * Input.GetAxis("Vertical") * 100f;
            BackRightWheel.motorTorque = EngineTorque * GearRatio[CurrentGear] * DifferentialRatio * Input.GetAxis("Vertical") * 100f;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            // Sideways tilt is scaled by 40, so a reading of 0.5 steers 20 degrees.
            FrontLeftWheel.steerAngle = 40f * Input.acceleration.x;
            FrontRightWheel.steerAngle = 40f * Input.acceleration.x;
        }
        else
        {
            FrontLeftWheel.steerAngle = SteerInput * Input.GetAxis("Horizontal");
            FrontRightWheel.steerAngle = SteerInput * Input.GetAxis("Horizontal");
        }
        Touch[] touches = Input.touches;
        for (int i = 0; i < touches.Length; i++)
        {
            Touch touch = touches[i];
            // Forward needs any wheel grounded, reverse needs both rear wheels. The reverse check
            // runs second, so a held Down touch overrides Up in the same frame, and a touch ending
            // anywhere on screen zeroes the input.
            if (touch.phase == TouchPhase.Stationary && myfarword.HitTest(touch.position))
            {
                if (FrontLeftWheel.isGrounded || FrontRightWheel.isGrounded || BackLeftWheel.isGrounded || BackRightWheel.isGrounded)
                {
                    mototrInput = 1f;
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                if (myfarword != null)
                {
                    mototrInput = 0f;
                }
            }
            if (touch.phase == TouchPhase.Stationary && myback.HitTest(touch.position))
            {
                if (BackLeftWheel.isGrounded && BackRightWheel.isGrounded)
                {
                    mototrInput = -1f;
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                if (myback != null)
                {
                    mototrInput = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Acts only outside the MinEngineRPM to MaxEngineRPM band. Above it, the first index counting
    /// up from 0 whose ratio brings rpm under the maximum is taken; below it, the first index
    /// counting down from the last that keeps rpm above the minimum. If none qualifies, CurrentGear
    /// stays. E.g. wheels at 600 rpm with ratios {4, 2.5}: gear 0 gives 7704, so gear 1 at 4815 is
    /// chosen.
    /// </summary>
    public virtual void ShiftGears()
    {
        int currentGear;
        if (EngineRPM >= MaxEngineRPM)
        {
            currentGear = CurrentGear;
            for (int i = 0; i < GearRatio.Length; i++)
            {
                if (Mathf.Abs((BackLeftWheel.rpm + BackRightWheel.rpm) / 2f) * GearRatio[i] * DifferentialRatio < MaxEngineRPM)
                {
                    currentGear = i;
                    break;
                }
            }
            CurrentGear = currentGear;
        }
        if (EngineRPM <= MinEngineRPM)
        {
            currentGear = CurrentGear;
            for (int j = GearRatio.Length - 1; j >= 0; j--)
            {
                if (Mathf.Abs((BackLeftWheel.rpm + BackRightWheel.rpm) / 2f) * GearRatio[j] * DifferentialRatio > MinEngineRPM)
                {
                    currentGear = j;
                    break;
                }
            }
            CurrentGear = currentGear;
        }
    }

    public virtual void GetWaypoints()
    {
        // GetComponentsInChildren also returns the container's own transform, hence one slot fewer
        // and the skip below.
        Transform[] allTransforms = waypointContainer.GetComponentsInChildren<Transform>();
        waypoints = new Transform[allTransforms.Length - 1];
        int wayPointCounter = 0;
        foreach (Transform way in allTransforms)
        {
            if (way != waypointContainer.transform)
            {
                waypoints[wayPointCounter] = way;
                wayPointCounter++;
            }
        }
    }

    public virtual void NavigateTowardsWaypoint()
    {
        // The target is moved to the car's own height, so only horizontal distance counts. Coming
        // within dist (5) advances to the next waypoint and wraps to 0 after the last.
        // GetWaypoints must run first.
        Vector3 relativePoint = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].position.x, transform.position.y, waypoints[currentWaypoint].position.z));
        if (currentWaypoint > 0)
        {
            wayPoint = waypoints[currentWaypoint - 1];
        }
        else
        {
            wayPoint = waypoints[currentWaypoint];
        }
        if (relativePoint.magnitude < dist)
        {
            currentWaypoint++;
            myWayPoint++;
            if (currentWaypoint >= waypoints.Length)
            {
                currentWaypoint = 0;
            }
        }
    }

    /// <summary>
    /// Coroutine: it must be started with StartCoroutine, and it sets reset to true two seconds
    /// later.
    /// </summary>
    public virtual IEnumerator Reset()
    {
        yield return new WaitForSeconds(2f);
        reset = true;
    }

    public virtual void Main()
    {
    }
}
