/*
 * Keeps the race's coin and diamond totals. Each Add call adds its amount and writes the new total
 * to that total's label.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{

    public int CurrentCoins;

    public int CurrentDiamonds;

    public UILabel CoinLabel;

    public UILabel DiamondLabel;

    public void  AddCoins ( int amount  ){
        CurrentCoins += amount;
        CoinLabel.text = CurrentCoins.ToString();
    }

    public void  AddDiamond ( int amount  ){
        CurrentDiamonds += amount;
        DiamondLabel.text = CurrentDiamonds.ToString();
    }
}
