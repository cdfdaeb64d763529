/*
 * Covers the main menu and the mission flow: connecting to play services, the leaderboard and exit
 * buttons, DontDestroy, mission buttons and the loading screen. Play services calls appear as
 * console text, captured with Output. Saved state lives in PlayerPrefs keys such as MenuStatus and
 * CurrentMission. Timed behaviour is checked by running 0.1 s frames on either side of a time
 * limit.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Host
{
    [Fact]
    public void ConnectingSendsConnectSavesTheMenuStatusAndClosesTheMenuAfterTwoSeconds()
    {
        // The play services object's calls are written to the console as "PlayServices: " followed
        // by the message, which is what the asserts look for.
        PlayServices();
        ConnectGoogle connect = new GameObject("Connect", typeof(ConnectGoogle)).GetComponent<ConnectGoogle>();
        connect.MainObj = new GameObject("Menu");
        connect.Disabler = new GameObject("Disabler");
        Frames(1);

        // Clicking is expected to send Connect and save MenuStatus as the string true.
        string log = Output(() => connect.gameObject.SendMessage("OnClick"));
        Assert.Contains("PlayServices: Connect", log);
        Assert.Equal("true", PlayerPrefs.GetString("MenuStatus"));
        // Nineteen frames of 0.1 s after the click, that is 1.9 s, the menu is still open. Two
        // more frames, reaching 2.1 s, close both the menu and the disabler.
        Frames(19);
        Assert.True(connect.MainObj.activeSelf);
        Frames(2);
        Assert.False(connect.MainObj.activeSelf || connect.Disabler.activeSelf);
    }

    /// <summary>
    /// Builds the leaderboard button with its Animation, the message to send, a hidden prompt and a
    /// disabler. It then runs one frame so that the button's start-up reads MenuStatus.
    /// </summary>
    ShowLeaderboard Leaderboard()
    {
        PlayServices();
        ShowLeaderboard button = new GameObject("Leaderboard", typeof(Animation), typeof(ShowLeaderboard)).GetComponent<ShowLeaderboard>();
        button.msg = "ShowLeaderboard";
        button.PrompteMenu = new GameObject("Prompt");
        button.PrompteMenu.SetActive(false);
        button.Disabler = new GameObject("Disabler");
        Frames(1);
        return button;
    }

    [Fact]
    public void TheLeaderboardButtonFirstSavesTheStatusAndPromptsWhenNotConnected()
    {
        ShowLeaderboard button = Leaderboard();
        // With no saved status, the first click writes false and opens the prompt.
        button.gameObject.SendMessage("OnClick");
        Assert.Equal("false", PlayerPrefs.GetString("MenuStatus"));
        Assert.True(button.PrompteMenu.activeSelf);
        button.PrompteMenu.SetActive(false);

        // A second click while still not connected reopens the prompt and plays ButtonAnim.
        button.gameObject.SendMessage("OnClick");
        Assert.True(button.PrompteMenu.activeSelf);
        Assert.True(button.animation.IsPlaying("ButtonAnim"));
    }

    [Fact]
    public void TheLeaderboardButtonWhenConnectedSendsItsMessage()
    {
        // Saved before the button is built, so the button counts as connected.
        PlayerPrefs.SetString("MenuStatus", "true");
        ShowLeaderboard button = Leaderboard();
        string log = Output(() => button.gameObject.SendMessage("OnClick"));
        Assert.Contains("PlayServices: ShowLeaderboard", log);
        Assert.False(button.PrompteMenu.activeSelf);
    }

    [Fact]
    public void ThePlayServicesExampleButtonConnectsAndLogsTheAnswer()
    {
        GameObject services = PlayServices();
        services.AddComponent<JSUseExample>();
        // A press at (50, 100) during OnGUI is expected to hit the example's connect button. Its
        // log lines include the connect call and a disconnect event.
        Input.mousePosition = new Vector3(50f, 100f, 0f);
        Input.mouseButtonDown = true;
        string log = Output(() => services.SendMessage("OnGUI"));
        Assert.Contains("ConnectToPlaySertivce", log);
        Assert.Contains("Player Disconected Event received", log);
    }

    [Fact]
    public void TheExitButtonOpensTheExitMenu()
    {
        ExitButton exit = new GameObject("Exit", typeof(ExitButton)).GetComponent<ExitButton>();
        exit.ExitMenu = new GameObject("ExitMenu");
        exit.Disabler = new GameObject("Disabler");
        exit.ExitMenu.SetActive(false);
        exit.Disabler.SetActive(false);
        // Opening shows both ExitMenu and Disabler, which start inactive.
        exit.gameObject.SendMessage("OnClick");
        Assert.True(exit.ExitMenu.activeSelf && exit.Disabler.activeSelf);
    }

    [Fact]
    public void DontDestroyKeepsItsObjectAcrossScenesAndTheScreenAwake()
    {
        GameObject kept = new GameObject("MusicManager", typeof(DontDestroy));
        GameObject other = new GameObject("Other");
        // After Garage loads and one frame runs, only the DontDestroy object survives. Unity's
        // bool conversion gives false for a destroyed object.
        Application.LoadLevel("Garage");
        Frames(1);
        Assert.True(kept);
        Assert.False(other);
        // The same component is expected to keep the screen from sleeping.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    /// <summary>
    /// Builds a mission button inactive, with CurrentMission and GetMission sharing one index. It
    /// then enables the button so that both components read the saved progress.
    /// </summary>
    static GameObject Mission(int index)
    {
        GameObject go = Scene("Mission" + index, typeof(Animation), typeof(UIButton), typeof(CurrentMission), typeof(GetMission));
        CurrentMission mission = go.GetComponent<CurrentMission>();
        mission.myMissionIndex = go.GetComponent<GetMission>().myMissionIndex = index;
        mission.myButton = go.GetComponent<UIButton>();
        mission.MyCup = new GameObject("Cup");
        go.SetActive(true);
        return go;
    }

    [Fact]
    public void WithNoSavedProgressTheFirstMissionIsPlayableAndTheNextLocked()
    {
        GameObject first = Mission(0), second = Mission(1);
        // No saved progress counts as mission 0: its button is enabled and shows no cup, while the
        // next button is disabled.
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentMission"));
        Assert.True(first.GetComponent<UIButton>().isEnabled);
        Assert.False(first.GetComponent<CurrentMission>().MyCup.activeSelf);
        Assert.False(second.GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void MissionsBeforeTheCurrentOneShowTheirCupAndLaterOnesAreLocked()
    {
        // CurrentMission 1 means mission 0 is won and shows its cup, mission 1 is playable and
        // mission 2 is locked.
        PlayerPrefs.SetInt("CurrentMission", 1);
        GameObject won = Mission(0), current = Mission(1), locked = Mission(2);
        Assert.True(won.GetComponent<UIButton>().isEnabled && won.GetComponent<CurrentMission>().MyCup.activeSelf);
        Assert.True(current.GetComponent<UIButton>().isEnabled);
        Assert.False(current.GetComponent<CurrentMission>().MyCup.activeSelf);
        Assert.False(locked.GetComponent<UIButton>().isEnabled || locked.GetComponent<CurrentMission>().MyCup.activeSelf);
    }

    [Fact]
    public void OnlyTheNewestUnlockedMissionIsHighlighted()
    {
        PlayerPrefs.SetInt("CurrentMission", 1);
        GameObject won = Mission(0), newest = Mission(1);
        // Only the mission equal to the saved progress plays the highlight clip ButtonAnim 1.
        Assert.False(won.animation.IsPlaying("ButtonAnim 1"));
        Assert.True(newest.animation.IsPlaying("ButtonAnim 1"));
    }

    [Fact]
    public void StartingAMissionSetsTheEnemyAndMissionAndLoadsTheLoadingScene()
    {
        // Clicking mission 1 sets both the enemy index and the mission index to 1. It also
        // switches the game type to Mission and loads the Loading scene.
        Mission(1).SendMessage("OnClick");
        Assert.Equal(1, CarActivator.EnemyIndex);
        Assert.Equal(1, GameManager.MissionIndex);
        Assert.Equal("Mission", GameManager.GameType);
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingShowsARandomTipThenLoadsTheTrackAfterOnePointTwoSeconds()
    {
        // Built inactive so that Tips is set before the component picks one for the label on
        // enable.
        GameObject loading = Scene("Tip", typeof(UILabel), typeof(TipsLoader));
        loading.GetComponent<TipsLoader>().Tips = new[] { "Drift!", "Collect coins" };
        loading.SetActive(true);
        Assert.Contains(loading.GetComponent<UILabel>().text, new[] { "Drift!", "Collect coins" });
        // Eleven frames of 0.1 s, that is 1.1 s, leave the Test scene loaded; the twelfth, at 1.2
        // s, loads ToonTrack.
        Frames(11);
        Assert.Equal("Test", Application.loadedLevelName);
        Frames(1);
        Assert.Equal("ToonTrack", Application.loadedLevelName);
    }
}
