/*
 * Runs the end-of-race sequence as a coroutine started by CoinManager. It records and stops the
 * timer, waits, hides the controls, and plays the HUD panel animations backwards. It then shows
 * the finish menu, filled from the HUD labels. This race's coins and diamonds from ScoreManager
 * are added to the saved Money and Diamonds totals. Finally it sends ShowBanner to the
 * interstitial object and freezes time once the finish animation has played.
 */
using UnityEngine;
using System.Collections;

public class FinishGame : MonoBehaviour
{

    public GameObject TimerContent;

    public GameObject PositionContent;

    public GameObject CoinContent;

    public GameObject ControlsButtons;

    private string TotalTime = string.Empty;

    public UILabel TimerUI;

    public UILabel Coins;

    public UILabel Diamonds;

    public GameObject FinishMenu;

    public UILabel FinishTimer;

    public UILabel FinishCoins;

    public UILabel FinishDiamonds;

    public ScoreManager scoreManager;

    public RaceTimer TimerObj;

    public GameObject fullScreenAd;

    public void  Start ()
    {
        scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();

        fullScreenAd =GameObject.Find("Interstitial Ad");
    }

    public IEnumerator FinishIt (){

        // The timer text is copied before stopping, so the finish menu shows the final time.
        TotalTime=TimerUI.text;
        TimerObj.StopTimer();
        yield return new WaitForSeconds(1.2f);
        ControlsButtons.SetActive(false);
        // Starting at normalizedTime 1 with speed -1 plays the clip from its end back to its
        // start, sliding the panel out.
        TimerContent.animation["Timer"].normalizedTime=1f;
        TimerContent.animation["Timer"].speed=-1;
        TimerContent.animation.Play("Timer");

        PositionContent.animation["PositionHolder"].normalizedTime=1f;
        PositionContent.animation["PositionHolder"].speed=-1;
        PositionContent.animation.Play("PositionHolder");


        CoinContent.animation["CoinHolder"].normalizedTime=1f;
        CoinContent.animation["CoinHolder"].speed=-1;
        CoinContent.animation.Play("CoinHolder");

        
        FinishMenu.SetActive(true);
        FinishTimer.text=TotalTime;
        FinishCoins.text=Coins.text;
        FinishDiamonds.text=Diamonds.text;

        // Missing keys read as 0, so the first finish saves exactly this race's earnings.
        int TotalCredit=PlayerPrefs.GetInt("Money");
        int TotalDiamonds=PlayerPrefs.GetInt("Diamonds");

        TotalCredit+=scoreManager.CurrentCoins;
        TotalDiamonds+=scoreManager.CurrentDiamonds;

        PlayerPrefs.SetInt("Money",TotalCredit);
        PlayerPrefs.SetInt("Diamonds",TotalDiamonds);

        fullScreenAd.SendMessage("ShowBanner");
        // WaitForSeconds uses scaled time, so this wait has to happen before timeScale is set to 0
        // below.
        yield return new WaitForSeconds(FinishMenu.animation["Finish"].length);
        // Freezes the game behind the finish menu; ContinueButton sets the scale back to 1.
        Time.timeScale=0;
    }
}
