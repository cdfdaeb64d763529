// The host's part: Unity would load each scene and run the frames. Here no scene file exists, so
// this program builds each scene's objects in code, runs frames through the stand-in, and delivers
// the clicks and triggers that a player and the physics would. It plays one mission from the
// mission list to its result and back.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Counts how many times the mission list is built; the main loop stops once it reaches 2,
    /// which is the return from the race.
    /// </summary>
    static int visits;
    /// <summary>
    /// Set by Race and read by Drive; the player's and enemy's lap counters.
    /// </summary>
    static lap_script player, enemy;
    /// <summary>
    /// Ordered by position number, so index i holds sensor i + 1.
    /// </summary>
    static position_sensor[] sensors;
    static CoinCollect[] coins;
    static DiamondCollect diamond;
    static Collider playerBody;
    /// <summary>
    /// lapLabel is shared: the player's lap_script and the CoinManager both get it.
    /// </summary>
    static UILabel countdown, lapLabel, placeLabel, coinLabel, diamondLabel, timerLabel;
    static FinishGame finish;
    /// <summary>
    /// The last status line printed, so Drive prints only when something other than the timer
    /// changed.
    /// </summary>
    static string shown = "";
    /// <summary>
    /// How many sensor passes the player has made; step % 3 picks the next sensor.
    /// </summary>
    static int step;

    static void Main()
    {
        Application.LoadLevel("Tournament");
        string built = "";
        // Each frame advances 0.1 s. The 3000-frame cap ends the run even if the second visit
        // never comes.
        for (int frame = 0; frame < 3000 && visits < 2; frame++)
        {
            Engine.Frame(0.1f);
            // A scene is built once, on the first frame that reports a level name different from
            // the last one built. Every later frame of the race drives the cars instead.
            if (Application.loadedLevelName != built)
            {
                built = Application.loadedLevelName;
                Console.WriteLine("== Scene " + built);
                if (built == "Tournament") Tournament();
                if (built == "Loading") Loading();
                if (built == "ToonTrack") Race();
            }
            else if (built == "ToonTrack") Drive(frame);
        }
    }

    /// <summary>
    /// Builds the object with the components already on it, with no fields set yet.
    /// </summary>
    static GameObject Make(string name, params Type[] components) { return new GameObject(name, components); }

    // Built inactive, so that the scene's fields are set before Awake and OnEnable run.
    static GameObject Closed(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// A bare UILabel on its own object; src/ only reads and writes its text.
    /// </summary>
    static UILabel Label(string name) { return Make(name, typeof(UILabel)).GetComponent<UILabel>(); }

    /// <summary>
    /// Builds two mission buttons. Each one gets its index, button and cup before it is switched
    /// on, and then the state the activation left behind is printed.
    /// </summary>
    static void Tournament()
    {
        visits++;
        GameObject[] buttons = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            buttons[i] = Closed("Mission" + i, typeof(Animation), typeof(UIButton), typeof(CurrentMission), typeof(GetMission));
            CurrentMission mission = buttons[i].GetComponent<CurrentMission>();
            // CurrentMission and GetMission get the same index, 0 or 1, so both refer to one entry
            // of the mission list.
            mission.myMissionIndex = buttons[i].GetComponent<GetMission>().myMissionIndex = i;
            mission.myButton = buttons[i].GetComponent<UIButton>();
            mission.MyCup = Make("Cup" + i);
            // Activating here is what runs the components' Awake and OnEnable, now that their
            // fields are set.
            buttons[i].SetActive(true);
            Console.WriteLine("Mission " + i + ": " + (mission.myButton.isEnabled ? "playable" : "locked")
                + (mission.MyCup.activeSelf ? ", cup" : "") + (buttons[i].animation.IsPlaying("ButtonAnim 1") ? ", highlighted" : ""));
        }
        Console.WriteLine("CurrentMission = " + PlayerPrefs.GetInt("CurrentMission"));
        // Only the first visit clicks. The second visit, after the race, just prints the updated
        // list before Main stops.
        if (visits == 1)
        {
            Console.WriteLine("Click mission 0");
            // Stands in for the player's click on the first mission button.
            buttons[0].SendMessage("OnClick");
        }
    }

    static void Loading()
    {
        // Built inactive so that Tips is filled before TipsLoader wakes. The label is printed
        // right after activation, so it shows whatever TipsLoader wrote then.
        GameObject tip = Closed("Tip", typeof(UILabel), typeof(TipsLoader));
        tip.GetComponent<TipsLoader>().Tips = new[] { "Tip: drift through the corners.", "Tip: coins come back every lap." };
        tip.SetActive(true);
        Console.WriteLine(tip.GetComponent<UILabel>().text);
    }

    static void Race()
    {
        Make("PlayServices", typeof(PlayServicesPlugin));
        Make("Interstitial Ad", typeof(InterstitialAdPlugin));
        countdown = Label("Countdown");
        lapLabel = Label("Lap");
        placeLabel = Label("Position");
        coinLabel = Label("Coins");
        diamondLabel = Label("Diamonds");
        timerLabel = Label("Timer");
        ScoreManager score = Make("ScoreManager", typeof(ScoreManager)).GetComponent<ScoreManager>();
        score.CoinLabel = coinLabel;
        score.DiamondLabel = diamondLabel;
        RaceTimer timer = Make("RaceTimer", typeof(RaceTimer)).GetComponent<RaceTimer>();
        timer.TimerLabel = timerLabel;
        Make("SoundManager", typeof(SoundManager)).GetComponent<SoundManager>().CoinClip = new[] { new AudioClip() };

        // Builds three sensors numbered 1 to 3, at z = 50, 100 and 150. lap_script indexes its
        // array by positionnumber, so the numbers must run 1..N without gaps. Passing sensor 3
        // completes a lap.
        sensors = Enumerable.Range(1, 3).Select(i =>
        {
            position_sensor sensor = Make("Sensor" + i, typeof(BoxCollider), typeof(position_sensor)).GetComponent<position_sensor>();
            sensor.positionnumber = i;
            sensor.transform.position = new Vector3(0f, 0f, 50f * i);
            return sensor;
        }).ToArray();
        // Three waypoints at z = 25, 75 and 125, children of "_WayPoints".
        GameObject waypoints = Make("_WayPoints");
        for (int i = 0; i < 3; i++)
        {
            GameObject point = Make("WayPoint" + i);
            point.transform.position = new Vector3(0f, 0f, 50f * i + 25f);
            point.transform.parent = waypoints.transform;
        }

        // Built inactive; CarActivator's Awake switches it on. With a single entry, index 0 must
        // be what SelectedIndex gives.
        GameObject playerCar = Closed("PlayerCar", typeof(CarController), typeof(CarUserControl), typeof(CarUpgrades),
            typeof(lap_script), typeof(player_pos_gui), typeof(CarResetAndWrongWay));
        // Drive finds the player car by this tag.
        playerCar.tag = "Player";
        playerCar.transform.position = new Vector3(0f, 0f, 5f);
        player = playerCar.GetComponent<lap_script>();
        player.LapLabel = lapLabel;
        playerCar.GetComponent<player_pos_gui>().PositionLabel = placeLabel;
        // Starts disabled, so the place label stays unwritten until something enables the
        // component.
        playerCar.GetComponent<player_pos_gui>().enabled = false;
        // A child collider tagged "PlayerBody". Touch sends it to pickups as the collider that
        // entered them.
        GameObject body = Make("Body", typeof(BoxCollider));
        body.tag = "PlayerBody";
        body.transform.parent = playerCar.transform;
        playerBody = body.GetComponent<Collider>();
        // Also inactive. CarActivator switches it on as EnemyCars[EnemyIndex], unless the game
        // type is "TimeTrial".
        GameObject enemyCar = Closed("EnemyCar", typeof(CarAIControl), typeof(lap_script));
        enemyCar.tag = "Enemy";
        enemy = enemyCar.GetComponent<lap_script>();
        // Built inactive so that both arrays are set before its Awake. The SetActive(true) below
        // runs that Awake, which activates the cars.
        CarActivator activator = Closed("CarActivator", typeof(CarActivator)).GetComponent<CarActivator>();
        activator.PlayerCars = new[] { playerCar };
        activator.EnemyCars = new[] { enemyCar };
        activator.gameObject.SetActive(true);

        // The follow camera carries FinishGame and is tagged "MainCamera".
        GameObject followCam = Make("FollowCamera", typeof(Camera), typeof(AudioListener), typeof(AutoCam), typeof(FinishGame));
        followCam.tag = "MainCamera";
        finish = followCam.GetComponent<FinishGame>();
        finish.TimerContent = Make("TimerContent", typeof(Animation));
        finish.PositionContent = Make("PositionContent", typeof(Animation));
        finish.CoinContent = Make("CoinContent", typeof(Animation));
        finish.ControlsButtons = Make("ControlsButtons");
        finish.TimerUI = timerLabel;
        finish.Coins = coinLabel;
        finish.Diamonds = diamondLabel;
        finish.TimerObj = timer;
        finish.FinishTimer = Label("FinishTimer");
        finish.FinishCoins = Label("FinishCoins");
        finish.FinishDiamonds = Label("FinishDiamonds");
        finish.FinishMenu = Closed("FinishMenu", typeof(Animation), typeof(UISprite), typeof(GetIcon));
        finish.FinishMenu.animation["Finish"].length = 1f;
        GetIcon icon = finish.FinishMenu.GetComponent<GetIcon>();
        icon.PosLabel = placeLabel;
        icon.DigitLabel = Label("Digit");
        icon.WordLabel = Label("Word");
        // The Continue button is a child of the finish menu; Summary finds it by name.
        Make("Continue", typeof(ContinueButton)).transform.parent = finish.FinishMenu.transform;

        GameObject intro = Make("Starter", typeof(Animation), typeof(Camera), typeof(AudioListener));
        // Both camera intro states get a 1 s length, as in the finish menu.
        intro.animation["CamAnimation1"].length = 1f;
        intro.animation["CamAnimation2"].length = 1f;
        Starter starter = intro.AddComponent<Starter>();
        // A countdown starting from 3 is written to the countdown label. The race UI it is handed
        // is built inactive.
        starter.countMax = 3;
        starter.LabelText = countdown;
        starter.FollowCamera = followCam;
        starter.myCam = intro.GetComponent<Camera>();
        starter.UITimer = timer;
        starter.UIContents = new[] { Closed("RaceUI") };

        CoinManager coinManager = Make("CoinManager", typeof(CoinManager)).GetComponent<CoinManager>();
        coinManager.myLabel = lapLabel;
        coinManager.FollowCam = followCam;
        // A single inactive effect object is shared by every pickup as its CollectEffect.
        GameObject effect = Closed("CollectEffect", typeof(DestroyTimerScript));
        GameObject coinGroup = Make("Coins", typeof(CoinReset));
        // Two coins sit at z = 20 and 21 and the diamond at z = 80. The coins lie before sensor 1
        // and the diamond lies between sensors 1 and 2.
        coins = Enumerable.Range(0, 2).Select(i => Pickup<CoinCollect>(coinGroup, "Coin" + i, new Vector3(0f, 0f, 20f + i), effect)).ToArray();
        GameObject diamondGroup = Make("Diamonds", typeof(DiamondReset));
        diamond = Pickup<DiamondCollect>(diamondGroup, "Diamond", new Vector3(0f, 0f, 80f), effect);
        coinManager.CoinObjs = new[] { coinGroup };
        coinManager.DiamondsObjs = new[] { diamondGroup };
    }

    /// <summary>
    /// Adds a collider object under the group, with a child "Mesh" renderer, then attaches T. Its
    /// fields are filled by type: a coin is worth 10, a diamond 1 and also gets a "Glow" child. Any
    /// other T is returned with nothing filled in.
    /// </summary>
    static T Pickup<T>(GameObject group, string name, Vector3 position, GameObject effect) where T : MonoBehaviour
    {
        GameObject go = Make(name, typeof(BoxCollider));
        go.transform.position = position;
        go.transform.parent = group.transform;
        Renderer mesh = Make("Mesh", typeof(Renderer)).GetComponent<Renderer>();
        mesh.transform.parent = go.transform;
        T pickup = go.AddComponent<T>();
        if (pickup is CoinCollect coin)
        {
            coin.myScore = 10;
            coin.myRenderer = mesh;
            coin.CollectEffect = effect;
        }
        if (pickup is DiamondCollect gem)
        {
            gem.myScore = 1;
            gem.myRenderer = mesh;
            gem.CollectEffect = effect;
            gem.myEffect = Make("Glow");
            gem.myEffect.transform.parent = go.transform;
        }
        return pickup;
    }

    // The physics' part: a trigger reaches a pickup only while its collider is on.
    static void Touch(MonoBehaviour pickup)
    {
        if (pickup.GetComponent<BoxCollider>().enabled) pickup.gameObject.SendMessage("OnTriggerEnter", playerBody);
    }

    /// <summary>
    /// The car is moved onto the sensor before the trigger arrives. lap_script reads the
    /// position_sensor from the collider it is sent.
    /// </summary>
    static void Pass(lap_script car, position_sensor sensor)
    {
        car.transform.position = sensor.transform.position;
        car.gameObject.SendMessage("OnTriggerEnter", sensor.GetComponent<Collider>());
    }

    // After the countdown, every five frames the player passes the next sensor, collecting the
    // pickups on its way; the enemy follows a lap behind.
    static void Drive(int frame)
    {
        // The timer is left out of the comparison, so a ticking timer alone prints nothing.
        string now = "countdown \"" + countdown.text + "\", lap " + lapLabel.text + ", place " + placeLabel.text
            + ", coins " + coinLabel.text + ", diamonds " + diamondLabel.text;
        if (now != shown) Console.WriteLine(now + ", timer " + timerLabel.text);
        shown = now;

        // While time is scaled to 0, each frame prints the summary and clicks Continue instead of
        // driving.
        if (Time.timeScale == 0f)
        {
            Summary();
            return;
        }
        // Driving waits until CarUserControl is enabled and stops once the player has finished. It
        // makes at most one pass every 5 frames.
        if (!GameObject.FindWithTag("Player").GetComponent<CarUserControl>().enabled || player.hasfinished || frame % 5 != 0)
            return;
        position_sensor next = sensors[step % 3];
        // Heading for sensor 1 means starting a lap, so the pickups are collected first on every
        // lap, including the first.
        if (next.positionnumber == 1)
        {
            foreach (CoinCollect coin in coins) Touch(coin);
            Touch(diamond);
        }
        Pass(player, next);
        // Trace: the enemy passes sensor (step − 3) % 3 from step 3 on. The player's ninth pass,
        // at step 8, completes lap 3 with laps = 3. By then the enemy has made 6 passes and has
        // not finished. The player therefore counts no finished racer and places 1, and Drive
        // stops both cars from then on.
        if (step >= 3) Pass(enemy, sensors[(step - 3) % 3]);
        step++;
    }

    /// <summary>
    /// Prints the finish menu's labels and the saved totals, then clicks the Continue button under
    /// the finish menu.
    /// </summary>
    static void Summary()
    {
        GetIcon icon = finish.FinishMenu.GetComponent<GetIcon>();
        Console.WriteLine("Finish: time " + finish.FinishTimer.text + ", coins " + finish.FinishCoins.text
            + ", diamonds " + finish.FinishDiamonds.text + ", place " + icon.DigitLabel.text + icon.WordLabel.text);
        Console.WriteLine("Money = " + PlayerPrefs.GetInt("Money") + ", Diamonds = " + PlayerPrefs.GetInt("Diamonds")
            + ", CurrentMission = " + PlayerPrefs.GetInt("CurrentMission"));
        Console.WriteLine("Click Continue");
        GameObject.Find("Continue").SendMessage("OnClick");
    }
}
