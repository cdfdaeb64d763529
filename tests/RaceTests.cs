/*
 * Checks the race scene: which cars are activated, saved upgrades, the start countdown, the race
 * timer, coin and diamond pickups, and lap and position tracking. Racers, sensors and pickups are
 * plain objects. Triggers are simulated by moving a car and sending OnTriggerEnter with the other
 * collider. Frames are then run so that per-frame updates recompute the labels. Lap tests rely on
 * three sensors in a line, passed in order 1, 2, 3 on each lap, with three laps to finish.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Host
{
    [Fact]
    public void TheSelectedCarAndTheMissionsEnemyAreActivated()
    {
        // Selected car 1 and, in a mission, enemy 0: only those two are activated when the
        // activator is enabled.
        PlayerPrefs.SetInt("SelectedIndex", 1);
        GameManager.GameType = "Mission";
        CarActivator.EnemyIndex = 0;
        CarActivator activator = Scene("CarActivator", typeof(CarActivator)).GetComponent<CarActivator>();
        activator.PlayerCars = new[] { Scene("Player0"), Scene("Player1") };
        activator.EnemyCars = new[] { Scene("Enemy0"), Scene("Enemy1") };
        activator.gameObject.SetActive(true);
        Assert.Equal(new[] { false, true }, activator.PlayerCars.Select(c => c.activeSelf));
        Assert.Equal(new[] { true, false }, activator.EnemyCars.Select(c => c.activeSelf));
    }

    [Fact]
    public void ATimeTrialActivatesNoEnemy()
    {
        // Host leaves the game type as TimeTrial, so no enemy car is switched on.
        CarActivator activator = Scene("CarActivator", typeof(CarActivator)).GetComponent<CarActivator>();
        activator.PlayerCars = new[] { Scene("Player0") };
        activator.EnemyCars = new[] { Scene("Enemy0") };
        activator.gameObject.SetActive(true);
        Assert.True(activator.PlayerCars[0].activeSelf);
        Assert.False(activator.EnemyCars[0].activeSelf);
    }

    [Fact]
    public void SavedUpgradesAboveTheDefaultRaiseTheCar()
    {
        // Speed 5 is 2 above the default of 3, so maxSpeed 100 is expected to become 102. Accel 2
        // is below the default, so maxTorque stays 50.
        PlayerPrefs.SetInt("1Speed", 5);
        PlayerPrefs.SetInt("1Accel", 2);
        GameObject car = new GameObject("Car", typeof(CarController), typeof(CarUpgrades)) { tag = "Player" };
        CarUpgrades upgrades = car.GetComponent<CarUpgrades>();
        upgrades.myCarIndex = 1;
        upgrades.defaultSpeedValue = upgrades.defaultTorqueVaule = 3;
        car.GetComponent<CarController>().maxSpeed = 100f;
        car.GetComponent<CarController>().maxTorque = 50f;
        Frames(1);
        Assert.Equal(102f, car.GetComponent<CarController>().maxSpeed);
        Assert.Equal(50f, car.GetComponent<CarController>().maxTorque);
    }

    /// <summary>
    /// Builds the player, an optional enemy and the intro camera, with both clip lengths set to 1 s
    /// so that the intro fits in the frames the tests run. The position display starts disabled so
    /// that enabling it later shows the hand-over.
    /// </summary>
    Starter Countdown(bool withEnemy)
    {
        GameObject player = new GameObject("Player", typeof(CarUserControl), typeof(lap_script), typeof(player_pos_gui)) { tag = "Player" };
        player.GetComponent<player_pos_gui>().enabled = false;
        player.GetComponent<player_pos_gui>().PositionLabel = Label();
        if (withEnemy) new GameObject("Enemy", typeof(CarAIControl)) { tag = "Enemy" };
        GameObject go = new GameObject("Starter", typeof(Animation), typeof(Camera), typeof(AudioListener));
        go.animation["CamAnimation1"].length = 1f;
        go.animation["CamAnimation2"].length = 1f;
        Starter starter = go.AddComponent<Starter>();
        starter.countMax = 3;
        starter.LabelText = Label();
        starter.FollowCamera = new GameObject("FollowCamera", typeof(Camera), typeof(AudioListener));
        starter.myCam = go.GetComponent<Camera>();
        starter.UITimer = new GameObject("Timer", typeof(RaceTimer)).GetComponent<RaceTimer>();
        starter.UITimer.TimerLabel = Label();
        starter.UIContents = new[] { Scene("RaceUI") };
        return starter;
    }

    [Fact]
    public void TheIntroCountsDownThenHandsOverControl()
    {
        // Mission type, so that the enemy takes part in the hand-over.
        GameManager.GameType = "Mission";
        Starter starter = Countdown(true);
        GameObject player = GameObject.FindWithTag("Player"), enemy = GameObject.FindWithTag("Enemy");
        // After one frame, both drivers and the follow camera are still disabled.
        Frames(1);
        Assert.False(player.GetComponent<CarUserControl>().enabled || enemy.GetComponent<CarAIControl>().enabled);
        Assert.False(starter.FollowCamera.GetComponent<Camera>().enabled);

        var shown = new List<string>();
        // Runs 70 frames of 0.1 s, that is 7 s, recording each change of the label text once.
        for (int i = 0; i < 70; i++)
        {
            if (shown.LastOrDefault() != starter.LabelText.text) shown.Add(starter.LabelText.text);
            Frames(1);
        }

        // The label starts empty, counts 3, 2, 1, shows Go! and clears. By then the second camera
        // clip is playing and the follow camera has replaced the intro camera. Both drivers and
        // the race UI are on, the timer has text, and the Starter has removed itself.
        Assert.Equal(new[] { "", "3", "2", "1", "Go!", "" }, shown);
        Assert.True(starter.animation.IsPlaying("CamAnimation2"));
        Assert.True(starter.FollowCamera.GetComponent<Camera>().enabled && !starter.myCam.enabled);
        Assert.True(player.GetComponent<CarUserControl>().enabled && enemy.GetComponent<CarAIControl>().enabled);
        Assert.True(player.GetComponent<player_pos_gui>().enabled && starter.UIContents[0].activeSelf);
        Assert.NotEqual("", starter.UITimer.TimerLabel.text);
        Assert.False(starter);
    }

    [Fact]
    public void ATimeTrialCountsDownWithNoEnemy()
    {
        Starter starter = Countdown(false);
        // Without an enemy tagged Enemy, the countdown still completes and enables the player.
        Frames(70);
        Assert.True(GameObject.FindWithTag("Player").GetComponent<CarUserControl>().enabled);
        Assert.False(starter);
    }

    [Fact]
    public void TheRaceTimerShowsMinutesAndSecondsWhileItRuns()
    {
        RaceTimer timer = new GameObject("Timer", typeof(RaceTimer)).GetComponent<RaceTimer>();
        timer.TimerLabel = Label();
        timer.StartNow();
        // Five frames of 13 s make 65 s, shown as 01:05. After StopTimer, five more frames leave
        // the label unchanged.
        Frames(5, 13f);
        Assert.Equal("01:05", timer.TimerLabel.text);
        timer.StopTimer();
        Frames(5, 13f);
        Assert.Equal("01:05", timer.TimerLabel.text);
    }

    /// <summary>
    /// Adds the pickup under a group, with a collider, a child mesh renderer and an inactive
    /// Sparkle object as the collect effect. Pattern matching fills the fields of whichever pickup
    /// type T is, and a diamond also gets a Glow child.
    /// </summary>
    static T Pickup<T>(GameObject group, int score) where T : MonoBehaviour
    {
        GameObject go = Child(group, typeof(T).Name, typeof(BoxCollider), typeof(T));
        GameObject effect = Scene("Sparkle");
        GameObject mesh = Child(go, "Mesh", typeof(Renderer));
        if (go.GetComponent<CoinCollect>() is CoinCollect coin)
        {
            coin.myScore = score;
            coin.myRenderer = mesh.GetComponent<Renderer>();
            coin.CollectEffect = effect;
        }
        if (go.GetComponent<DiamondCollect>() is DiamondCollect diamond)
        {
            diamond.myScore = score;
            diamond.myRenderer = mesh.GetComponent<Renderer>();
            diamond.CollectEffect = effect;
            diamond.myEffect = Child(go, "Glow");
        }
        return go.GetComponent<T>();
    }

    /// <summary>
    /// A lone collider with the given tag, passed as the argument of OnTriggerEnter.
    /// </summary>
    static Collider Body(string tag)
    {
        GameObject body = new GameObject("Body", typeof(BoxCollider)) { tag = tag };
        return body.GetComponent<Collider>();
    }

    [Fact]
    public void ThePlayerBodyCollectsCoinsAndDiamonds()
    {
        ScoreManager score = Score();
        // Gives the sound manager one coin clip to play.
        new GameObject("SoundManager", typeof(SoundManager)).GetComponent<SoundManager>().CoinClip = new[] { new AudioClip() };
        new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" };
        CoinCollect coin = Pickup<CoinCollect>(new GameObject("Coins"), 5);
        coin.transform.position = new Vector3(1f, 1f, 1f);
        DiamondCollect diamond = Pickup<DiamondCollect>(new GameObject("Diamonds"), 1);
        Frames(1);

        // An untagged collider collects nothing.
        coin.gameObject.SendMessage("OnTriggerEnter", Body("Untagged"));
        Assert.Equal(0, score.CurrentCoins);

        // PlayerBody collects both pickups: coin score 5 and diamond score 1 are shown and both
        // colliders are disabled. The coin hides its mesh object and the diamond disables its
        // renderer.
        coin.gameObject.SendMessage("OnTriggerEnter", Body("PlayerBody"));
        diamond.gameObject.SendMessage("OnTriggerEnter", Body("PlayerBody"));
        Assert.Equal("5", score.CoinLabel.text);
        Assert.Equal("1", score.DiamondLabel.text);
        Assert.False(coin.GetComponent<BoxCollider>().enabled || diamond.GetComponent<BoxCollider>().enabled);
        Assert.False(coin.myRenderer.gameObject.activeSelf || diamond.myRenderer.enabled);
        // The coin sits at y 1 and its sparkle clone is expected at y 1.5. One shot audio is the
        // object name Unity uses for AudioSource.PlayClipAtPoint.
        Assert.Equal(1.5f, GameObject.Find("Sparkle(Clone)").transform.position.y);
        Assert.NotNull(GameObject.Find("One shot audio"));
    }

    /// <summary>
    /// Three sensors with colliders at z 10, 20 and 30, numbered 1 to 3.
    /// </summary>
    static position_sensor[] Sensors()
    {
        return Enumerable.Range(1, 3).Select(i =>
        {
            GameObject go = new GameObject("Sensor" + i, typeof(BoxCollider), typeof(position_sensor));
            go.transform.position = new Vector3(0f, 0f, 10f * i);
            go.GetComponent<position_sensor>().positionnumber = i;
            return go.GetComponent<position_sensor>();
        }).ToArray();
    }

    /// <summary>
    /// Moves the car onto the sensor and delivers the sensor's collider, as driving through it
    /// would.
    /// </summary>
    static void Pass(lap_script car, position_sensor sensor)
    {
        car.transform.position = sensor.transform.position;
        car.gameObject.SendMessage("OnTriggerEnter", sensor.GetComponent<Collider>());
    }

    /// <summary>
    /// Only the player gets the lap label, the position display and the end-of-race component.
    /// </summary>
    static lap_script Racer(string name, bool player)
    {
        GameObject car = new GameObject(name, typeof(lap_script));
        if (player)
        {
            car.GetComponent<lap_script>().LapLabel = Label();
            car.AddComponent<player_pos_gui>().PositionLabel = Label();
            car.AddComponent<GeneralEndOfRace>().lapScript = car.GetComponent<lap_script>();
        }
        return car.GetComponent<lap_script>();
    }

    [Fact]
    public void LapsAreCountedOverTheSensorsAndPlacesFollowTheRace()
    {
        position_sensor[] sensors = Sensors();
        lap_script player = Racer("Player", true), enemy = Racer("Enemy", false);
        UILabel place = player.GetComponent<player_pos_gui>().PositionLabel;
        Frames(1);
        // Before any sensor is passed, the label reads lap 1 of 3.
        Assert.Equal("1/3", player.LapLabel.text);

        // The player passes all three sensors and starts lap 2, ahead of the enemy, which has
        // passed one sensor.
        foreach (position_sensor s in sensors) Pass(player, s);
        Pass(enemy, sensors[0]);
        Frames(1);
        Assert.Equal("2/3", player.LapLabel.text);
        Assert.Equal("1", place.text);

        // The enemy passes sensors 2 and 3 to finish its first lap, then two more full laps. That
        // makes nine sensors in all, three laps, so it finishes first and pushes the player to
        // place 2.
        for (int lap = 0; lap < 3; lap++)
            foreach (position_sensor s in sensors.Skip(lap == 0 ? 1 : 0)) Pass(enemy, s);
        Frames(1);
        Assert.True(enemy.hasfinished);
        Assert.Equal(1, enemy.positionfinished);
        Assert.Equal("2", place.text);

        // Two more laps bring the player to nine sensors, so it finishes second and its label
        // reads Finished.
        for (int lap = 0; lap < 2; lap++)
            foreach (position_sensor s in sensors) Pass(player, s);
        Frames(1);
        Assert.Equal("Finished", player.LapLabel.text);
        Assert.True(player.hasfinished);
        Assert.Equal(2, player.positionfinished);
        Assert.Equal("2", place.text);
    }

    [Fact]
    public void ASensorOutOfOrderOrAnotherColliderIsIgnored()
    {
        position_sensor[] sensors = Sensors();
        lap_script player = Racer("Player", true);
        Frames(1);
        // Passing sensors 3 and 2 before 1, or touching an unrelated collider, leaves the count at
        // 0. After sensor 1, skipping straight to sensor 3 is ignored as well.
        Pass(player, sensors[2]);
        Pass(player, sensors[1]);
        player.gameObject.SendMessage("OnTriggerEnter", Body("PlayerBody"));
        Assert.Equal(0, player.sensorspassed);
        Pass(player, sensors[0]);
        Pass(player, sensors[2]);
        Assert.Equal(1, player.sensorspassed);
        Assert.Equal("1/3", player.LapLabel.text);
    }

    [Fact]
    public void WithAsManySensorsPassedTheRacerNearerToTheNextIsAhead()
    {
        position_sensor[] sensors = Sensors();
        lap_script player = Racer("Player", true), enemy = Racer("Enemy", false);
        Frames(1);
        // Both racers have passed sensor 1, so the next is sensor 2 at z 20. The enemy at 15 is 5
        // away and the player at 12 is 8 away, so the player is second. At 18 the player is 2 away
        // and takes first place.
        Pass(player, sensors[0]);
        Pass(enemy, sensors[0]);
        enemy.transform.position = new Vector3(0f, 0f, 15f);
        player.transform.position = new Vector3(0f, 0f, 12f);
        Frames(1);
        Assert.Equal("2", player.GetComponent<player_pos_gui>().PositionLabel.text);
        player.transform.position = new Vector3(0f, 0f, 18f);
        Frames(1);
        Assert.Equal("1", player.GetComponent<player_pos_gui>().PositionLabel.text);
    }
}
