/*
 * Exercises the garage screens: car choice, stat panels, camera views, credits, speed upgrades,
 * vinyl and tyre purchases, tabs and music volume. Each test builds plain GameObjects, often
 * inactive through Host.Scene so that fields are set before enable logic runs. It then drives them
 * by sending the messages the UI would, runs frames, and checks PlayerPrefs, labels, sprite names,
 * active states and console output. Saved keys join a numeric prefix and a name, such as 2Accel,
 * 0Speed and 0Vinyl01. The Upgrade and Vinyl helpers seed saved values before enabling, because
 * the components read them at that point.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : Host
{
    /// <summary>
    /// Builds count separate active objects, each with one UISprite, to fill the pip arrays that
    /// the stat and upgrade panels light up to the saved level.
    /// </summary>
    static UISprite[] Sprites(int count)
    {
        return Enumerable.Range(0, count).Select(i => new GameObject("Pip", typeof(UISprite)).GetComponent<UISprite>()).ToArray();
    }

    /// <summary>
    /// The manager is active at once, so its start-up runs on the next frame. Tests that read its
    /// labels either run a frame first or rely on a message that rereads the balances.
    /// </summary>
    static CreditManager Credits()
    {
        CreditManager credits = new GameObject("CreditManager", typeof(CreditManager)).GetComponent<CreditManager>();
        credits.MoneyLabel = Label();
        credits.DiamondLabel = Label();
        return credits;
    }

    [Fact]
    public void ChoosingACarSavesItAndShowsOnlyThatCarAndItsSpecs()
    {
        GameObject[] cars = { new GameObject("Car0"), new GameObject("Car1") };
        GameObject[] specs = { new GameObject("Specs0"), new GameObject("Specs1") };
        CarManager manager = new GameObject("CarManager", typeof(CarManager)).GetComponent<CarManager>();
        manager.Cars = cars;
        manager.Specs = specs;
        SelectCar button = new GameObject("Car1Button", typeof(SelectCar)).GetComponent<SelectCar>();
        button.myIndex = 1;
        button.carManager = manager;
        // One frame with no saved index must leave the first car visible; only the click below
        // changes that.
        Frames(1);
        Assert.True(cars[0].activeSelf);

        // OnClick is delivered by message, as the UI would deliver it. It is expected to save
        // index 1 under SelectedIndex and leave only the matching car and specs object active.
        button.gameObject.SendMessage("OnClick");

        Assert.Equal(1, PlayerPrefs.GetInt("SelectedIndex"));
        Assert.Equal(new[] { false, true }, cars.Select(c => c.activeSelf));
        Assert.Equal(new[] { false, true }, specs.Select(c => c.activeSelf));
    }

    [Fact]
    public void SpecsAreSeededOnceThenReadFromTheSavedValues()
    {
        // Built inactive so that CarIndex, the seed values and the sprite arrays are in place
        // before its enable logic runs on SetActive(true).
        GameObject panel = Scene("Specs", typeof(GetMySpecs));
        GetMySpecs specs = panel.GetComponent<GetMySpecs>();
        specs.CarIndex = 2;
        specs.AccelValue = 3;
        specs.SpeedValue = 2;
        specs.NitroValue = 1;
        specs.Accel = Sprites(5);
        specs.Speed = Sprites(5);
        specs.Nitro = Sprites(5);
        panel.SetActive(true);
        // With no saved values, the seeds 3, 2 and 1 are written under keys formed from car index
        // 2 and the stat name. Pips are lit up to each level: Speed 2 lights index 1 and Nitro 1
        // lights index 0.
        Assert.Equal(new[] { 3, 2, 1 }, new[] { "2Accel", "2Speed", "2Nitro" }.Select(PlayerPrefs.GetInt));
        Assert.Equal("SpeedUp", specs.Speed[1].spriteName);
        Assert.Equal("NitroUp", specs.Nitro[0].spriteName);

        // Overwriting the saved accel with 1 and re-enabling checks that the seed is not written
        // again and that the panel redraws from the saved value.
        PlayerPrefs.SetInt("2Accel", 1);
        panel.SetActive(false);
        panel.SetActive(true);

        // Level 1 lights only the first accel pip and the next two read UpgradeValueOff. The
        // fourth pip is expected to have an empty name.
        Assert.Equal(new[] { "AccelUp", "UpgradeValueOff", "UpgradeValueOff", "" }, specs.Accel.Take(4).Select(s => s.spriteName));
    }

    [Fact]
    public void ConfirmPlaysThePanelsBackwardsAndShowsTheModeButtonsAndBackUndoesIt()
    {
        GameObject topBar = new GameObject("TopBar", typeof(Animation));
        GameObject[] specs = { new GameObject("Specs0", typeof(Animation)), new GameObject("Specs1", typeof(Animation)) };
        specs[1].SetActive(false);
        // The rig carries both the Animation and the GarageCam. The buttons get no field for it;
        // the child camera tagged MainCamera is what the test gives them to reach it.
        GameObject rig = new GameObject("CamRig", typeof(Animation), typeof(GarageCam));
        Child(rig, "Camera", typeof(Camera)).tag = "MainCamera";
        SelectButton[] buttons = { new GameObject("Select", typeof(SelectButton)).GetComponent<SelectButton>(), new GameObject("Back", typeof(SelectButton)).GetComponent<SelectButton>() };
        GameObject[] modes = { new GameObject("TimeTrial"), new GameObject("Tournament"), new GameObject("BackButton") };
        foreach (SelectButton b in buttons)
        {
            b.TopBar = topBar;
            b.mySpecs = specs;
            b.Cars = new GameObject("Cars", typeof(Animation));
            b.bu = new GameObject("Bu", typeof(Animation));
            b.TimeTrial = modes[0];
            b.Tournament = modes[1];
            b.BackButton = modes[2];
        }
        // The second button becomes the back button and sends IdleView to the camera rig instead
        // of taking the confirm path.
        buttons[1].isBack = true;
        buttons[1].CamMsg = "IdleView";

        // Confirm plays TopBar at speed -1, that is, backwards. It plays Specs only on the spec
        // object that is active, since specs[1] was switched off above.
        buttons[0].gameObject.SendMessage("OnClick");
        Assert.Equal(-1f, topBar.animation["TopBar"].speed);
        Assert.True(topBar.animation.IsPlaying("TopBar"));
        Assert.True(specs[0].animation.IsPlaying("Specs"));
        Assert.False(specs[1].animation.IsPlaying("Specs"));
        Assert.True(rig.GetComponent<GarageCam>().isCar);
        Assert.All(modes, m => Assert.True(m.activeSelf));

        // Back is expected to replay Specs at speed 1.9, put the camera into idle and hide all
        // three mode buttons again.
        buttons[1].gameObject.SendMessage("OnClick");
        Assert.Equal(1.9f, specs[0].animation["Specs"].speed);
        Assert.True(rig.GetComponent<GarageCam>().isIdle);
        Assert.All(modes, m => Assert.False(m.activeSelf));
    }

    [Fact]
    public void GarageCameraPlaysEachViewOnceWhenSwitchingIntoIt()
    {
        // Inactive first, so that clip names and speeds are set before its enable logic starts the
        // idle clip at 0.5.
        GameObject rig = Scene("CamRig", typeof(Animation), typeof(GarageCam));
        GarageCam cam = rig.GetComponent<GarageCam>();
        cam.IdleAnim = "Idle";
        cam.IdleSpeed = 0.5f;
        cam.TireViewAnim = "Tire";
        cam.TireViewSpeed = 2f;
        cam.RotateAnim = "Rotate";
        rig.SetActive(true);
        Assert.True(rig.animation.IsPlaying("Idle"));
        Assert.Equal(0.5f, rig.animation["Idle"].speed);

        rig.SendMessage("TireView");
        Assert.True(rig.animation.IsPlaying("Tire"));
        // Changing the speed by hand and repeating TireView shows that a second switch into the
        // current view neither restarts nor resets the clip: the speed stays 7.
        rig.animation["Tire"].speed = 7f;
        rig.SendMessage("TireView");
        Assert.Equal(7f, rig.animation["Tire"].speed);

        rig.SendMessage("CarView");
        Assert.True(rig.animation.IsPlaying("Rotate"));
        // The three view flags are expected to be exclusive, so switching to CarView clears isTire
        // and isIdle.
        Assert.True(cam.isCar && !cam.isTire && !cam.isIdle);
    }

    [Fact]
    public void BalancesShowTheSavedValuesAndUpdateCreditsRereadsThem()
    {
        PlayerPrefs.SetInt("Money", 500);
        PlayerPrefs.SetInt("Diamonds", 7);
        CreditManager credits = Credits();
        Frames(1);
        Assert.Equal("500", credits.MoneyLabel.text);
        Assert.Equal("7", credits.DiamondLabel.text);

        // A frame after the saved money changes, the label still shows 500, so the manager does
        // not poll the saved value; only UpdateCredits rereads it.
        PlayerPrefs.SetInt("Money", 200);
        Frames(1);
        Assert.Equal("500", credits.MoneyLabel.text);
        credits.gameObject.SendMessage("UpdateCredits");
        Assert.Equal("200", credits.MoneyLabel.text);
    }

    /// <summary>
    /// Seeds the speed level and money for prefix 0 before building the panel inactive, so its
    /// enable logic reads them. Nine pips cover the levels and the base price is 500.
    /// </summary>
    SpeedUpgrade Upgrade(int level, int money)
    {
        PlayerPrefs.SetInt("0Speed", level);
        PlayerPrefs.SetInt("Money", money);
        GameObject go = Scene("SpeedUpgrade", typeof(SpeedUpgrade));
        SpeedUpgrade upgrade = go.GetComponent<SpeedUpgrade>();
        upgrade.Speed = Sprites(9);
        upgrade.UpgradePrice = 500;
        upgrade.PriceLabel = Label();
        upgrade.creditManager = Credits().gameObject;
        upgrade.PlayService = PlayServices();
        upgrade.PromptMenu = Scene("Prompt");
        upgrade.PurchasedMenu = Scene("Purchased");
        upgrade.Disabler = Scene("Disabler");
        upgrade.BuyButton = new GameObject("Buy", typeof(UISprite), typeof(UIButton), typeof(BoxCollider)).GetComponent<UISprite>();
        go.SetActive(true);
        return upgrade;
    }

    [Fact]
    public void BuyingASpeedUpgradeChargesThePriceShownThenRaisesIt()
    {
        // At level 3 the third pip (index 2) is lit and the fourth is off, and the base price of
        // 500 is shown.
        SpeedUpgrade upgrade = Upgrade(3, 1000);
        Assert.Equal("500", upgrade.PriceLabel.text);
        Assert.Equal(new[] { "SpeedUp", "UpgradeValueOff" }, upgrade.Speed.Skip(2).Take(2).Select(s => s.spriteName));

        // Buying with 1000 is expected to leave 1000 - 500 = 500 and raise the level to 4,
        // lighting index 3. It should also show the next price of 650, refresh the credit label
        // and open the purchased menu.
        upgrade.gameObject.SendMessage("UpdateValue");

        Assert.Equal(500, PlayerPrefs.GetInt("Money"));
        Assert.Equal(4, PlayerPrefs.GetInt("0Speed"));
        Assert.Equal("SpeedUp", upgrade.Speed[3].spriteName);
        Assert.Equal("650", upgrade.PriceLabel.text);
        Assert.Equal("500", upgrade.creditManager.GetComponent<CreditManager>().MoneyLabel.text);
        Assert.True(upgrade.PurchasedMenu.activeSelf);
    }

    [Fact]
    public void SpeedUpgradeShortOfMoneyOpensThePrompt()
    {
        // 400 is below the 500 price, so the prompt opens and neither the money nor the level
        // changes.
        SpeedUpgrade upgrade = Upgrade(3, 400);
        upgrade.gameObject.SendMessage("UpdateValue");
        Assert.True(upgrade.PromptMenu.activeSelf);
        Assert.Equal(400, PlayerPrefs.GetInt("Money"));
        Assert.Equal(3, PlayerPrefs.GetInt("0Speed"));
    }

    [Fact]
    public void TheNinthSpeedLevelShowsMaxAndUnlocksTheAchievementOnce()
    {
        // Buying from level 8 reaches the ninth and last level, one level per pip.
        SpeedUpgrade upgrade = Upgrade(8, 1000);
        // Output captures console text, where the play services object's calls appear; the
        // achievement call is expected here.
        string log = Output(() => upgrade.gameObject.SendMessage("UpdateValue"));
        Assert.Equal("Max", upgrade.PriceLabel.text);
        Assert.False(upgrade.BuyButton.GetComponent<UIButton>().isEnabled);
        Assert.Contains("FullAchived", log);

        // Re-enabling a panel that is already at the top level must show Max again without
        // reporting the achievement a second time.
        log = Output(() => { upgrade.gameObject.SetActive(false); upgrade.gameObject.SetActive(true); });
        Assert.Equal("Max", upgrade.PriceLabel.text);
        Assert.DoesNotContain("FullAchived", log);
    }

    /// <summary>
    /// Shared by the Vinyl helper so that every vinyl in one test previews onto the same manager.
    /// xUnit makes a new test class instance per test, so it starts null each time.
    /// </summary>
    VinylManager vinyls;

    /// <summary>
    /// Creates the manager on first use with one car body and three textures. It then builds the
    /// vinyl inactive and wires its labels, buttons, its own CreditManager, its prompts and the
    /// manager before enabling it.
    /// </summary>
    VinylLocked Vinyl(string name, int index, int price)
    {
        if (vinyls == null)
        {
            vinyls = new GameObject("VinylManager", typeof(VinylManager)).GetComponent<VinylManager>();
            vinyls.CarBodies = new[] { new GameObject("Body", typeof(Renderer)).GetComponent<Renderer>() };
            vinyls.Vinyls = new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
        }
        VinylLocked vinyl = Scene(name, typeof(VinylLocked)).GetComponent<VinylLocked>();
        vinyl.VinylName = name;
        vinyl.myTexIndex = index;
        vinyl.VinylPrice = price;
        vinyl.OwnedLabel = Label();
        vinyl.PriceSprite = new GameObject("Price");
        vinyl.BuyButton = new GameObject("Buy", typeof(BoxCollider));
        vinyl.myToggle = new GameObject("Toggle", typeof(UIToggle)).GetComponent<UIToggle>();
        vinyl.creditManager = Credits().gameObject;
        vinyl.PlayService = PlayServices();
        vinyl.PromptMenu = Scene("Prompt");
        vinyl.PurchasedMenu = Scene("Purchased");
        vinyl.Disabler = Scene("Disabler");
        vinyl.vinylManager = vinyls;
        vinyl.gameObject.SetActive(true);
        return vinyl;
    }

    [Fact]
    public void ALockedVinylShowsItsPricePreviewsAndIsBoughtWithCredits()
    {
        PlayerPrefs.SetInt("Money", 1000);
        VinylLocked vinyl = Vinyl("Vinyl01", 1, 300);
        // After one frame, a locked vinyl shows its price in OwnedLabel and the price sprite is
        // visible.
        Frames(1);
        Assert.Equal("300", vinyl.OwnedLabel.text);
        Assert.True(vinyl.locked && vinyl.PriceSprite.activeSelf);

        // Clicking a locked vinyl only previews texture 1 on the car body; nothing is saved under
        // 0Vinyl.
        vinyl.gameObject.SendMessage("OnClick");
        Assert.Same(vinyls.Vinyls[1], vinyls.CarBodies[0].material.mainTexture);
        Assert.False(PlayerPrefs.HasKey("0Vinyl"));

        // BuyOrSelect pays 300 from 1000, leaving 700, and marks 0Vinyl01 as Unlocked. It selects
        // texture 1 and switches the item to owned and ticked, with the purchased menu open.
        vinyl.gameObject.SendMessage("BuyOrSelect");
        Assert.Equal(700, PlayerPrefs.GetInt("Money"));
        Assert.Equal("Unlocked", PlayerPrefs.GetString("0Vinyl01"));
        Assert.Equal(1, PlayerPrefs.GetInt("0Vinyl"));
        Assert.Equal("Owned", vinyl.OwnedLabel.text);
        Assert.True(vinyl.myToggle.isChecked && vinyl.PurchasedMenu.activeSelf);
    }

    [Fact]
    public void ASecondVinylIsChargedFromTheBalanceLeftByTheFirst()
    {
        PlayerPrefs.SetInt("Money", 1000);
        VinylLocked first = Vinyl("Vinyl01", 1, 300);
        VinylLocked second = Vinyl("Vinyl02", 2, 300);
        Frames(1);
        // Each vinyl has its own CreditManager. So 1000 - 300 - 300 = 400 shows that the second
        // purchase charges the saved balance left by the first, not a balance read at start.
        first.gameObject.SendMessage("BuyOrSelect");
        second.gameObject.SendMessage("BuyOrSelect");
        Assert.Equal(400, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void AProVinylIsPaidWithDiamondsAndShortOfThemOpensThePrompt()
    {
        PlayerPrefs.SetInt("Money", 1000);
        PlayerPrefs.SetInt("Diamonds", 50);
        VinylLocked pro = Vinyl("Vinyl01", 1, 20);
        VinylLocked dear = Vinyl("Vinyl02", 2, 40);
        // Set after enabling but before the first frame and before any purchase.
        pro.isPro = dear.isPro = true;
        Frames(1);

        // A pro item charges diamonds, 50 - 20 = 30, and leaves the money at 1000.
        pro.gameObject.SendMessage("BuyOrSelect");
        Assert.Equal(30, PlayerPrefs.GetInt("Diamonds"));
        Assert.Equal(1000, PlayerPrefs.GetInt("Money"));

        // The second pro item costs 40 but only 30 diamonds remain, so the prompt opens and its
        // saved state stays Locked.
        dear.gameObject.SendMessage("BuyOrSelect");
        Assert.True(dear.PromptMenu.activeSelf);
        Assert.Equal("Locked", PlayerPrefs.GetString("0Vinyl02"));
    }

    [Fact]
    public void AnOwnedVinylIsSelectedOnClickAndVinyl00IsAlwaysOwned()
    {
        // Vinyl02 is saved as owned. Vinyl00 has no saved state, yet it is expected to show Owned
        // as well.
        PlayerPrefs.SetString("0Vinyl02", "Unlocked");
        VinylLocked basic = Vinyl("Vinyl00", 0, 100);
        VinylLocked owned = Vinyl("Vinyl02", 2, 100);
        Frames(1);
        Assert.Equal("Owned", basic.OwnedLabel.text);
        Assert.Equal("Owned", owned.OwnedLabel.text);

        // Clicking an owned vinyl selects it: texture index 2 is saved under 0Vinyl and that
        // texture is applied.
        owned.gameObject.SendMessage("OnClick");
        Assert.Equal(2, PlayerPrefs.GetInt("0Vinyl"));
        Assert.Same(vinyls.Vinyls[2], vinyls.CarBodies[0].material.mainTexture);
    }

    [Fact]
    public void OpeningTheTyrePanelRefreshesItsItems()
    {
        VinylLocked tyre = Vinyl("Tyre01", 1, 300);
        // GetEnable is expected to refresh each item in Tyres on every enable, so the label
        // follows the saved state.
        GameObject panel = Scene("Tyres", typeof(GetEnable));
        panel.GetComponent<GetEnable>().Tyres = new[] { tyre };
        panel.SetActive(true);
        Assert.Equal("300", tyre.OwnedLabel.text);

        // Unlocking through PlayerPrefs and toggling the panel shows that the refresh happens on
        // re-enable, with no message sent to the item.
        PlayerPrefs.SetString("0Tyre01", "Unlocked");
        panel.SetActive(false);
        panel.SetActive(true);
        Assert.Equal("Owned", tyre.OwnedLabel.text);
    }

    [Fact]
    public void TyresAndVinylsTabsShowTheirContentAndDeselectTheOther()
    {
        ShowTyres tyres = new GameObject("TyresTab", typeof(ShowTyres)).GetComponent<ShowTyres>();
        ShowVinyls vinylsTab = new GameObject("VinylsTab", typeof(ShowVinyls)).GetComponent<ShowVinyls>();
        // Each tab's content is the other tab's field for the same object, so a tab can hide its
        // partner's content. TyreContent starts inactive.
        tyres.myContent = vinylsTab.TyreContent = Scene("TyreContent");
        vinylsTab.myContent = tyres.VinylsContent = new GameObject("VinylContent");
        tyres.showVinyl = vinylsTab;
        vinylsTab.showTyre = tyres;

        // Clicking one tab shows its content and marks it selected, and hides and deselects the
        // other tab.
        tyres.gameObject.SendMessage("OnClick");
        Assert.True(tyres.myContent.activeSelf && tyres.isSelected);
        Assert.False(vinylsTab.myContent.activeSelf);

        vinylsTab.gameObject.SendMessage("OnClick");
        Assert.True(vinylsTab.myContent.activeSelf && vinylsTab.isSelected);
        Assert.False(tyres.myContent.activeSelf || tyres.isSelected);
    }

    [Fact]
    public void MusicIsLoudInTheGarageAndLowElsewhere()
    {
        // The music object carries DontDestroy alongside the manager and the audio source whose
        // volume ChangeVolume adjusts.
        GameObject music = new GameObject("MusicManager", typeof(AudioSource), typeof(MusicManager), typeof(DontDestroy));
        // A ChangeVolume that is not flagged as garage lowers the music to 0.3 within one frame.
        Scene("Race", typeof(ChangeVolume)).SetActive(true);
        Frames(1);
        Assert.Equal(0.3f, music.GetComponent<AudioSource>().volume);

        GameObject garage = Scene("Garage", typeof(ChangeVolume));
        // With isGarage set before enabling, the volume is raised to full.
        garage.GetComponent<ChangeVolume>().isGarage = true;
        garage.SetActive(true);
        Frames(1);
        Assert.Equal(1f, music.GetComponent<AudioSource>().volume);
    }
}
