/*
 * Loads the saved Money and Diamonds totals at start and writes them into their labels every
 * frame.
 */
using UnityEngine;

public class CreditManager : MonoBehaviour
{

    public int TotalCredit;

    public UILabel MoneyLabel;

    public int TotalDiamonds;

    public UILabel DiamondLabel;

    public void  Start ()
    {
        TotalCredit = PlayerPrefs.GetInt("Money");
        TotalDiamonds = PlayerPrefs.GetInt("Diamonds");
    }

    public void  Update (){
        MoneyLabel.text=TotalCredit.ToString();
        DiamondLabel.text=TotalDiamonds.ToString();

    }

    /// <summary>
    /// Re-reads both saved totals so the labels show values changed elsewhere; a missing key reads
    /// as 0.
    /// </summary>
    public void  UpdateCredits (){
        TotalCredit = PlayerPrefs.GetInt("Money");
        MoneyLabel.text=TotalCredit.ToString();

        TotalDiamonds = PlayerPrefs.GetInt("Diamonds");
        DiamondLabel.text=TotalDiamonds.ToString();
    }
}
