/*
 * Exercises the end-of-race flow and the menus around it on the stubbed engine. FollowCamera
 * builds a camera carrying AutoCam and FinishGame, with animated panels and labels; the tests then
 * feed it lap text, coins and PlayerPrefs values and advance frames to check coin resets, the
 * finish summary and earnings, the ad call and the time stop. Other tests cover the result icon's
 * mission unlock, the Continue button's choice of level, the reset button's cooldown and the pause
 * toggle. Several of these rest on static state shared across the program: PlayerPrefs,
 * Time.timeScale and GameManager fields.
 */
using UnityEngine;
using Xunit;

public class FinishTests : Host
{
    static GameObject Panel(string name, string clip)
    {
        // Each panel gets an Animation whose named clip is given a length of 1; the finish checks
        // later read that same clip back, as with the Timer clip's speed.
        GameObject go = new GameObject(name, typeof(Animation));
        go.animation[clip].length = 1f;
        return go;
    }

    FinishGame FollowCamera()
    {
        // The score object supplies the coin and diamond labels, so the score and the finish
        // screen share them.
        ScoreManager score = Score();
        new GameObject("Interstitial Ad", typeof(InterstitialAdPlugin));
        GameObject cam = new GameObject("FollowCamera", typeof(AutoCam), typeof(FinishGame));
        FinishGame finish = cam.GetComponent<FinishGame>();
        finish.TimerContent = Panel("Timer", "Timer");
        finish.PositionContent = Panel("Position", "PositionHolder");
        finish.CoinContent = Panel("Coins", "CoinHolder");
        finish.ControlsButtons = new GameObject("Controls");
        finish.FinishMenu = Panel("FinishMenu", "Finish");
        // The finish menu starts hidden, and the tests check for its later activation.
        finish.FinishMenu.SetActive(false);
        finish.TimerUI = Label();
        finish.Coins = score.CoinLabel;
        finish.Diamonds = score.DiamondLabel;
        finish.FinishTimer = Label();
        finish.FinishCoins = Label();
        finish.FinishDiamonds = Label();
        // The race timer writes into the same label that the finish reads as TimerUI.
        finish.TimerObj = new GameObject("RaceTimer", typeof(RaceTimer)).GetComponent<RaceTimer>();
        finish.TimerObj.TimerLabel = finish.TimerUI;
        // One frame lets the new components start before a test changes anything.
        Frames(1);
        return finish;
    }

    [Fact]
    public void EachNewLapBringsTheCoinsBackAndFinishedStartsTheFinish()
    {
        FinishGame finish = FollowCamera();
        CoinManager manager = new GameObject("CoinManager", typeof(CoinManager)).GetComponent<CoinManager>();
        manager.myLabel = Label();
        manager.FollowCam = finish.gameObject;
        GameObject coins = new GameObject("Coins", typeof(CoinReset));
        GameObject coin = new GameObject("Coin", typeof(BoxCollider), typeof(CoinCollect));
        coin.transform.parent = coins.transform;
        coin.GetComponent<CoinCollect>().myRenderer = coin.AddComponent<Renderer>();
        manager.CoinObjs = new[] { coins };
        manager.DiamondsObjs = new[] { new GameObject("Diamonds", typeof(DiamondReset)) };
        // The coin's collider is switched off before each lap text is shown. After a frame it is
        // back on only for 2/3 and 3/3, so only laps after the first bring the coins back.
        foreach (string lap in new[] { "1/3", "2/3", "3/3" })
        {
            coin.GetComponent<BoxCollider>().enabled = false;
            manager.myLabel.text = lap;
            Frames(1);
            Assert.Equal(lap != "1/3", coin.GetComponent<BoxCollider>().enabled);
        }

        // "Finished" switches AutoCam off within one frame, and the menu shows within thirteen
        // more.
        manager.myLabel.text = "Finished";
        Frames(1);
        Assert.False(finish.GetComponent<AutoCam>().enabled);
        Frames(13);
        Assert.True(finish.FinishMenu.activeSelf);
    }

    [Fact]
    public void TheFinishShowsTheSummaryAddsTheEarningsShowsTheAdAndStopsTime()
    {
        // Saved totals of 100 and 2, plus earnings of 30 and 1, should give 130 and 3 after the
        // finish.
        PlayerPrefs.SetInt("Money", 100);
        PlayerPrefs.SetInt("Diamonds", 2);
        FinishGame finish = FollowCamera();
        ScoreManager score = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
        score.AddCoins(30);
        score.AddDiamond(1);
        finish.TimerObj.StartNow();
        finish.TimerUI.text = "01:05";

        // FinishIt is started by hand here. Twelve frames in, the controls are hidden, the timer
        // clip runs backward at speed -1, the menu shows the copied labels and ShowBanner has been
        // logged, while time still runs; eleven frames later timeScale is 0.
        string log = Output(() => { finish.StartCoroutine(finish.FinishIt()); Frames(12); });
        Assert.False(finish.ControlsButtons.activeSelf);
        Assert.Equal(-1f, finish.TimerContent.animation["Timer"].speed);
        Assert.True(finish.FinishMenu.activeSelf);
        Assert.Equal(new[] { "01:05", "30", "1" }, new[] { finish.FinishTimer.text, finish.FinishCoins.text, finish.FinishDiamonds.text });
        Assert.Equal(130, PlayerPrefs.GetInt("Money"));
        Assert.Equal(3, PlayerPrefs.GetInt("Diamonds"));
        Assert.Contains("ShowBanner", log);
        Assert.Equal(1f, Time.timeScale);
        Frames(11);
        Assert.Equal(0f, Time.timeScale);
    }

    static GetIcon Result(string place, int mission, int current)
    {
        // GameManager fields and the saved mission are set before the result object is built and
        // switched on.
        GameManager.GameType = "Mission";
        GameManager.MissionIndex = mission;
        PlayerPrefs.SetInt("CurrentMission", current);
        GetIcon icon = Scene("Result", typeof(UISprite), typeof(GetIcon)).GetComponent<GetIcon>();
        icon.PosLabel = Label();
        icon.PosLabel.text = place;
        icon.DigitLabel = Label();
        icon.WordLabel = Label();
        icon.gameObject.SetActive(true);
        return icon;
    }

    [Fact]
    public void WinningTheNewestMissionUnlocksTheNext()
    {
        // First place in mission 0 while the saved current mission is 0 unlocks mission 1.
        GetIcon icon = Result("1", 0, 0);
        Assert.Equal("1st", icon.DigitLabel.text + icon.WordLabel.text);
        Assert.Equal("Mission", icon.GetComponent<UISprite>().spriteName);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentMission"));
    }

    [Fact]
    public void WinningAnOlderMissionOrComingSecondUnlocksNothing()
    {
        // First place in mission 0 while the current mission is already 2 leaves 2; second place
        // in mission 1 leaves 1 and reads "2nd".
        Result("1", 0, 2);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentMission"));

        GetIcon second = Result("2", 1, 1);
        Assert.Equal("2nd", second.DigitLabel.text + second.WordLabel.text);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentMission"));
    }

    [Fact]
    public void ContinueGoesBackToTheTournamentAfterAMissionWithTimeRestored()
    {
        GameManager.GameType = "Mission";
        // Time is stopped first, to show that Continue sets timeScale back to 1 as well as loading
        // Tournament.
        Time.timeScale = 0f;
        new GameObject("Continue", typeof(ContinueButton)).SendMessage("OnClick");
        Assert.Equal("Tournament", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ContinueGoesToTheGarageAfterATimeTrial()
    {
        // No game type is set here, so this checks the other branch, which loads Garage.
        new GameObject("Continue", typeof(ContinueButton)).SendMessage("OnClick");
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    GameObject car;
    GameObject button;

    void ResetFixture()
    {
        // Three waypoints at z 0, 20 and 40. The car is placed at z 19 near W1 and then moved on
        // to (5, 0, 30), past W1, with frames in between.
        GameObject waypoints = new GameObject("_WayPoints");
        for (int i = 0; i < 3; i++)
        {
            GameObject w = new GameObject("W" + i);
            w.transform.position = new Vector3(0f, 0f, 20f * i);
            w.transform.parent = waypoints.transform;
        }
        car = new GameObject("Car", typeof(CarResetAndWrongWay)) { tag = "Player" };
        button = new GameObject("Reset", typeof(UIButton), typeof(CarReset));
        Frames(1);
        car.transform.position = new Vector3(0f, 0f, 19f);
        Frames(2);
        car.transform.position = new Vector3(5f, 0f, 30f);
        Frames(40);
    }

    [Fact]
    public void ResettingPutsTheCarOnTheLastWaypointPassedThenCoolsDown()
    {
        ResetFixture();
        Assert.True(button.GetComponent<UIButton>().isEnabled);
        button.SendMessage("OnClick");
        // The reset puts the car on W1 at z 20, the last waypoint passed, and disables the button;
        // 41 frames later the button is enabled again.
        Assert.Equal(new Vector3(0f, 0f, 20f).ToString(), car.transform.position.ToString());
        Assert.False(button.GetComponent<UIButton>().isEnabled);
        Frames(41);
        Assert.True(button.GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void ASecondResetWithinFourSecondsIsIgnored()
    {
        ResetFixture();
        // The first reset starts the cooldown. After 39 frames a second reset leaves the car at x
        // 5; two frames later, 41 in all, a third reset moves it back to x 0.
        car.SendMessage("ResetCar");
        car.transform.position = new Vector3(5f, 0f, 30f);
        Frames(39);
        car.SendMessage("ResetCar");
        Assert.Equal(5f, car.transform.position.x);
        Frames(2);
        car.SendMessage("ResetCar");
        Assert.Equal(0f, car.transform.position.x);
    }

    [Fact]
    public void PauseStopsTimeAndASecondClickResumes()
    {
        GameObject go = Scene("Pause", typeof(GUITexture), typeof(PauseUnpause));
        PauseUnpause pause = go.GetComponent<PauseUnpause>();
        pause.targetGui = go.GetComponent<GUITexture>();
        pause.pauseTex = new Texture2D(1, 1);
        pause.unpauseTex = new Texture2D(1, 1);
        go.SetActive(true);

        // Each OnMouseDown toggles the pause: the first stops time, and the second brings
        // timeScale back to 1.
        go.SendMessage("OnMouseDown");
        Frames(1);
        Assert.Equal(0f, Time.timeScale);
        go.SendMessage("OnMouseDown");
        Frames(1);
        Assert.Equal(1f, Time.timeScale);
    }
}
