/*
 * Drives the car and race scripts through the stubbed engine: each test builds objects with the
 * components it needs, fills fields and Input state, advances frames with the host's Frames and
 * asserts on transforms, physics fields, spawned clones or logged gizmo lines. The Wheel,
 * PhysicsCar, Racer and Spawner helpers build the shared setups, and they switch their objects on
 * with SetActive(true) only after the fields are filled, so the scripts first run with their
 * references in place. Clones are recognised by the "(Clone)" suffix that the stub's Instantiate
 * appends.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class CarTests : Host
{
    /// <summary>
    /// Each wheel collider gets its own object at a world position and is not parented to the car.
    /// </summary>
    static WheelCollider Wheel(string name, Vector3 position)
    {
        GameObject go = new GameObject(name, typeof(WheelCollider));
        go.transform.position = position;
        return go.GetComponent<WheelCollider>();
    }

    PlayerCar_Script PhysicsCar()
    {
        // Up covers x 0 to 100 and Down covers x 200 to 300, both from y 0 to 100; the Android
        // test touches inside each one.
        new GameObject("Up", typeof(GUITexture)).GetComponent<GUITexture>().pixelInset = new Rect(0f, 0f, 100f, 100f);
        new GameObject("Down", typeof(GUITexture)).GetComponent<GUITexture>().pixelInset = new Rect(200f, 0f, 100f, 100f);
        PlayerCar_Script car = Scene("Car", typeof(Rigidbody), typeof(AudioSource), typeof(PlayerCar_Script)).GetComponent<PlayerCar_Script>();
        car.FrontLeftWheel = Wheel("FL", Vector3.zero);
        car.FrontRightWheel = Wheel("FR", Vector3.zero);
        car.BackLeftWheel = Wheel("BL", Vector3.zero);
        car.BackRightWheel = Wheel("BR", Vector3.zero);
        foreach (WheelCollider w in new[] { car.FrontLeftWheel, car.FrontRightWheel, car.BackLeftWheel, car.BackRightWheel })
        {
            // Every wheel is grounded and turning at 500 rpm, so the engine figures asserted below
            // come from a fixed wheel speed.
            w.isGrounded = true;
            w.rpm = 500f;
        }
        // Three gears with ratios 4, 2 and 1; the car starts in gear 0, ratio 4.
        car.GearRatio = new[] { 4f, 2f, 1f };
        car.gameObject.SetActive(true);
        car.rigidbody.velocity = new Vector3(0f, 0f, 50f);
        return car;
    }

    [Fact]
    public void ThePhysicsCarDrivesFromTheKeysAndShiftsUpAtTheTopOfTheRevs()
    {
        PlayerCar_Script car = PhysicsCar();
        Input.axes["Vertical"] = 1f;
        Input.axes["Horizontal"] = 0.5f;
        Frames(1);
        // The expected 6420 rpm equals 500 × 4 × 3.21, the same 3.21 factor that appears in the
        // expected torque, and the pitch is that rpm over 7000, about 0.917.
        Assert.Equal(new Vector3(0f, -0.2f, 0.5f).ToString(), car.rigidbody.centerOfMass.ToString());
        Assert.Equal(0.2f, car.rigidbody.drag, 4);
        Assert.Equal(6420f, car.EngineRPM, 0);
        Assert.Equal(6420f / 7000f, car.audio.pitch, 4);
        Assert.Equal(600f * 4f * 3.21f * 100f, car.BackLeftWheel.motorTorque, 0);
        // A Horizontal axis of 0.5 gives 7.5 degrees of front steer.
        Assert.Equal(7.5f, car.FrontRightWheel.steerAngle);

        // By the same product, 700 rpm in ratio 4 gives 8988, past the 7000 that scales the pitch,
        // and the car shifts up; 100 rpm in ratio 2 gives 642, and it shifts back down.
        car.BackLeftWheel.rpm = car.BackRightWheel.rpm = 700f;
        Frames(1);
        Assert.Equal(1, car.CurrentGear);
        car.BackLeftWheel.rpm = car.BackRightWheel.rpm = 100f;
        Frames(1);
        Assert.Equal(0, car.CurrentGear);
    }

    [Fact]
    public void ThePhysicsCarCountsEachWaypointOncePerLap()
    {
        PlayerCar_Script car = PhysicsCar();
        car.waypointContainer = new GameObject("_WayPoints");
        // Two waypoints under the container, at z 0 and z 20, which GetWaypoints reads.
        for (int i = 0; i < 2; i++) Child(car.waypointContainer, "W" + i).transform.position = new Vector3(0f, 0f, 20f * i);
        car.GetWaypoints();
        // The car starts on W0, so the first call counts it. After the car moves onto W1 the
        // second call counts W1, and the third call from the same spot must not count it again,
        // which leaves 2.
        car.NavigateTowardsWaypoint();
        car.transform.position = new Vector3(0f, 0f, 20f);
        car.NavigateTowardsWaypoint();
        car.NavigateTowardsWaypoint();
        Assert.Equal(2, car.myWayPoint);
    }

    [Fact]
    public void OnAndroidTheCarDrivesByTouchAndSteersByTilt()
    {
        // Platform is a static field, so Android holds for everything that follows in this test.
        Application.platform = RuntimePlatform.Android;
        PlayerCar_Script car = PhysicsCar();
        Input.acceleration = new Vector3(0.5f, 0f, 0f);
        // A held touch at (50, 50) lies inside Up's inset and gives full throttle, while a tilt of
        // 0.5 steers 20 degrees.
        Input.touches = new[] { new Touch { phase = TouchPhase.Stationary, position = new Vector2(50f, 50f) } };
        Frames(1);
        Assert.Equal(1f, car.mototrInput);
        Assert.Equal(20f, car.FrontLeftWheel.steerAngle);

        // A touch at (250, 50) lies inside Down and gives -1; after two frames the back wheel
        // torque has turned negative.
        Input.touches = new[] { new Touch { phase = TouchPhase.Stationary, position = new Vector2(250f, 50f) } };
        Frames(2);
        Assert.Equal(-1f, car.mototrInput);
        Assert.True(car.BackLeftWheel.motorTorque < 0f);

        // An ended touch counts as no press, so throttle returns to 0.
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
        Frames(1);
        Assert.Equal(0f, car.mototrInput);
    }

    [Fact]
    public void TheWheelMeshSitsOnTheGroundOrHangsAndLeavesSkidMarks()
    {
        // The collider hangs at y 0.5 with radius 0.3, suspension travel 0.3 and 10 degrees of
        // steer, and the mesh is expected to copy that yaw.
        WheelCollider collider = Wheel("Collider", new Vector3(0f, 0.5f, 0f));
        collider.radius = 0.3f;
        collider.suspensionDistance = 0.3f;
        collider.steerAngle = 10f;
        WheelAlignment_Script mesh = new GameObject("Mesh", typeof(WheelAlignment_Script)).GetComponent<WheelAlignment_Script>();
        mesh.CorrespondingCollider = collider;
        mesh.SlipPrefab = Scene("Skid");
        Frames(1);
        Assert.Equal(0.3f, mesh.transform.position.y, 4);
        Assert.Equal(10f, mesh.transform.eulerAngles.y, 3);
        // The wheel is not grounded, so no skid mark is spawned.
        Assert.Null(GameObject.Find("Skid(Clone)"));

        collider.isGrounded = true;
        // Grounded with a sideways slip of 3 and a hit point at x 1, the mesh sits 0.3 below the
        // collider at y 5 and a clone of the Skid prefab appears at the hit point's x.
        collider.groundHit = new WheelHit { point = new Vector3(1f, 0f, 0f), sidewaysSlip = 3f };
        collider.transform.position = new Vector3(0f, 5f, 0f);
        Frames(1);
        Assert.Equal(4.7f, mesh.transform.position.y, 4);
        Assert.Equal(1f, GameObject.Find("Skid(Clone)").transform.position.x);
    }

    [Fact]
    public void AntiRollPushesTheCompressedSideUp()
    {
        // Only the left wheel touches the ground, at y 0, while the right one hangs; the expected
        // upward velocity of 2500 on the body after one frame is the anti-roll push.
        GameObject car = Scene("Car", typeof(Rigidbody), typeof(WheelAntiRoll_Script));
        WheelAntiRoll_Script antiRoll = car.GetComponent<WheelAntiRoll_Script>();
        antiRoll.WheelL = Wheel("L", new Vector3(-1f, 0.5f, 0f));
        antiRoll.WheelR = Wheel("R", new Vector3(1f, 0.5f, 0f));
        antiRoll.WheelL.radius = antiRoll.WheelR.radius = 0.3f;
        antiRoll.WheelL.suspensionDistance = antiRoll.WheelR.suspensionDistance = 0.4f;
        antiRoll.WheelL.isGrounded = true;
        antiRoll.WheelL.groundHit.point = new Vector3(-1f, 0f, 0f);
        car.SetActive(true);
        Frames(1);
        Assert.Equal(2500f, car.GetComponent<Rigidbody>().velocity.y, 1);
    }

    PlayerRacer Racer()
    {
        // Unlike the Spawner setup, this controller is tagged GameController, and MaximumItems 0
        // keeps any items from spawning during the racer tests.
        GameController controller = new GameObject("GameController", typeof(GameController)) { tag = "GameController" }.GetComponent<GameController>();
        controller.CheckPoints = new[] { new GameObject("CP0").transform, new GameObject("CP1").transform };
        controller.CheckPoints[1].position = new Vector3(10f, 0f, 0f);
        controller.MaximumItems = 0;
        GameObject racer = Scene("Racer", typeof(Rigidbody), typeof(PlayerRacer));
        PlayerRacer script = racer.GetComponent<PlayerRacer>();
        // The body and the two front wheels are children of the racer, and their yaw is checked
        // against the racer's heading.
        script.CarObject = Child(racer, "Body").transform;
        script.FrontWheels = new[] { Child(racer, "WheelL").transform, Child(racer, "WheelR").transform };
        racer.SetActive(true);
        return script;
    }

    [Fact]
    public void TheArcadeRacerAcceleratesAndSteersFromTheKeys()
    {
        PlayerRacer racer = Racer();
        // Holding w and d for ten frames: speed reaches 0.1, the racer moves forward along z and
        // turns right, the body keeps the same heading, and the right front wheel is turned
        // further than the body.
        Input.keysHeld.Add("w");
        Input.keysHeld.Add("d");
        Frames(10);
        Assert.Equal(0.1f, racer.Speed, 4);
        Assert.True(racer.transform.position.z > 0f);
        float heading = racer.transform.eulerAngles.y;
        Assert.InRange(heading, 0.01f, 90f);
        Assert.Equal(heading, racer.CarObject.eulerAngles.y, 2);
        Assert.True(racer.FrontWheels[1].eulerAngles.y > heading);
    }

    [Fact]
    public void HittingAnObstacleHalvesTheSpeed()
    {
        PlayerRacer racer = Racer();
        Frames(1);
        racer.Speed = 4f;
        // The stub's SendMessage delivers this Collision to OnCollisionEnter; a rock tagged
        // Obstacle halves the speed from 4 to 2 and leaves the heading at 0.
        racer.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = new GameObject("Rock") { tag = "Obstacle" }.transform });
        Assert.Equal(2f, racer.Speed);
        Assert.Equal(0f, racer.transform.eulerAngles.y);
        Assert.Equal(200f, racer.rigidbody.velocity.x, 2);
    }

    [Fact]
    public void TheFollowCameraLeadsAlongTheCarsHeading()
    {
        PlayerRacer racer = Racer();
        // The racer is switched off and its speed and heading are set by hand, so the camera check
        // does not depend on the racer's own driving.
        racer.enabled = false;
        racer.Speed = 10f;
        // A yaw of 90 points the car along +x; the camera is expected at x 4, z 0, ahead along
        // that heading rather than offset on z.
        racer.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        FollowCamera cam = Scene("Camera", typeof(FollowCamera)).GetComponent<FollowCamera>();
        cam.Target = racer.transform;
        cam.gameObject.SetActive(true);
        Frames(1);
        Assert.Equal(4f, cam.transform.position.x, 3);
        Assert.Equal(0f, cam.transform.position.z, 3);
    }

    static GameController Spawner(params string[] items)
    {
        // This controller is left untagged and is switched on only after its items, checkpoints
        // and a zero spawn interval are set.
        GameController controller = Scene("GameController", typeof(GameController)).GetComponent<GameController>();
        controller.Items = items.Select(i => Scene(i).transform).ToArray();
        controller.CheckPoints = new[] { new GameObject("CP0").transform, new GameObject("CP1").transform };
        // Checkpoints at z 10 and z 20 give each spawned item a known z.
        controller.CheckPoints[0].position = new Vector3(0f, 0f, 10f);
        controller.CheckPoints[1].position = new Vector3(0f, 0f, 20f);
        controller.SpawnTime = new Vector2(0f, 0f);
        controller.gameObject.SetActive(true);
        return controller;
    }

    static Transform[] Spawned(string name)
    {
        // FindObjectsOfType lists components of active objects only, and a Transform's name is its
        // object's name, so this picks the active clones of the named item.
        return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == name + "(Clone)").ToArray();
    }

    [Fact]
    public void ItemsSpawnAtACheckpointUpToTheMaximum()
    {
        Spawner("Item");
        // Eight frames with no spawn delay still give only five items, so a cap holds the count;
        // each item sits at y 0.3 with x between -3 and 2.
        Frames(8);
        Transform[] items = Spawned("Item");
        Assert.Equal(5, items.Length);
        Assert.All(items, i => Assert.Equal(0.3f, i.position.y, 4));
        Assert.All(items, i => Assert.InRange(i.position.x, -3f, 2f));
    }

    [Fact]
    public void TheLastItemAndTheLastCheckpointAreUsedToo()
    {
        // A cap of 40 and forty frames give many random picks, so B, the last item, and the
        // checkpoint at z 20, the last one, must each turn up at least once.
        Spawner("A", "B").MaximumItems = 40;
        Frames(40);
        Assert.NotEmpty(Spawned("B"));
        Assert.Contains(Spawned("A").Concat(Spawned("B")), i => i.position.z == 20f);
    }

    [Fact]
    public void EffectsDestroyThemselvesAfterTheirTime()
    {
        // The object is active from creation, so the timer runs without a SetActive call.
        GameObject effect = new GameObject("Sparkle", typeof(DestroyTimerScript));
        effect.GetComponent<DestroyTimerScript>().destroyAfter = 1f;
        // After nine frames the one-second timer has not fired. Two frames later the implicit bool
        // is false, because the stub's Destroy has taken effect at the end of a frame.
        Frames(9);
        Assert.True(effect);
        Frames(2);
        Assert.False(effect);
    }

    [Fact]
    public void GizmosMarkEachWaypointAndSensor()
    {
        GameObject waypoints = new GameObject("_WayPoints", typeof(DrawWaypointGizmos_Script));
        Child(waypoints, "W0");
        Child(waypoints, "W1").transform.position = new Vector3(0f, 0f, 20f);
        GameObject sensor = new GameObject("Sensor", typeof(position_sensor));
        sensor.transform.position = new Vector3(1f, 2f, 3f);

        // Console output is captured while both objects receive OnDrawGizmos.
        string log = Output(() => { waypoints.SendMessage("OnDrawGizmos"); sensor.SendMessage("OnDrawGizmos"); });
        // Three sphere lines are expected in all: the waypoint at z 20 is drawn with radius 1, the
        // sensor's cube sits 0.2 above its position, and the colour left behind has alpha 0.5.
        Assert.Equal(3, log.Split('\n').Count(l => l.StartsWith("Gizmo sphere")));
        Assert.Contains("Gizmo sphere at (0.0, 0.0, 20.0), radius 1", log);
        Assert.Contains("Gizmo cube at (1.0, 2.2, 3.0)", log);
        Assert.Equal(0.5f, Gizmos.color.a);
    }
}
