/*
 * Speed upgrade panel for the selected car. OnEnable reads money, the car index and the car's
 * level (key: index followed by "Speed") from PlayerPrefs, lights that many Speed sprites, and
 * shows the price or "Max" at level 9. UpdateValue buys one level: it deducts credits, raises the
 * price by 150, saves, relights sprites, refreshes the credit display and shows a purchased
 * prompt, or shows an insufficient-funds prompt. Speed must hold at least as many sprites as the
 * stored level.
 */
using System;
using UnityEngine;

[Serializable]
public class SpeedUpgrade : MonoBehaviour
{
    private int CarIndex;
    private int SpeedValue;
    public UISprite[] Speed;
    public string OffSprite = "UpgradeValueOff";
    public string SpeedOnSprite = "SpeedUp";
    public int TotalCredits;
    public GameObject creditManager;
    public GameObject PlayService;
    public int UpgradePrice;
    public UILabel PriceLabel;
    public GameObject PromptMenu;
    public GameObject PurchasedMenu;
    public GameObject Disabler;
    public UISprite BuyButton;

    public virtual void OnEnable()
    {
        TotalCredits = PlayerPrefs.GetInt("Money");
        CarIndex = PlayerPrefs.GetInt("SelectedIndex");
        SpeedValue = PlayerPrefs.GetInt(CarIndex.ToString() + "Speed");
        // All sprites are reset first, so a lower stored level never leaves stale lit sprites.
        for (int i = 0; i < Speed.Length; i++)
        {
            Speed[i].spriteName = OffSprite;
        }

        // Level 3, for example, lights indices 0 to 2.
        for (int x = 0; x < SpeedValue; x++)
        {
            Speed[x].spriteName = SpeedOnSprite;
        }

        if (SpeedValue == 9)
        {
            PriceLabel.text = "Max";
            BuyButton.GetComponent<UIButton>().isEnabled = false;
            BuyButton.GetComponent<BoxCollider>().enabled = false;
            // The "SpeedMaxed" key makes the FullAchived message go out only once, even across
            // sessions.
            if (PlayerPrefs.HasKey("SpeedMaxed") == false)
            {
                PlayerPrefs.SetString("SpeedMaxed", "Yes");
                PlayService.SendMessage("FullAchived");
            }
        }
        else
        {
            PriceLabel.text = UpgradePrice.ToString();
            BuyButton.GetComponent<UIButton>().isEnabled = true;
            BuyButton.GetComponent<BoxCollider>().enabled = true;
        }
    }

    public virtual void UpdateValue()
    {
        // Credits must strictly exceed the price, so 500 credits cannot buy at a price of 500.
        // With 1000 credits at 500, 500 credits remain and the next price is 650.
        if (TotalCredits > UpgradePrice)
        {
            SpeedValue++;
            int remainingCredits = TotalCredits - UpgradePrice;
            PlayerPrefs.SetInt("Money", remainingCredits);
            TotalCredits = remainingCredits;
            // The raised price lives only in this field and is not written to PlayerPrefs.
            UpgradePrice += 150;
            PriceLabel.text = UpgradePrice.ToString();
            PlayerPrefs.SetInt(CarIndex.ToString() + "Speed", SpeedValue);
            if (SpeedValue == 9)
            {
                PriceLabel.text = "Max";
                BuyButton.GetComponent<UIButton>().isEnabled = false;
                BuyButton.GetComponent<BoxCollider>().enabled = false;
                if (PlayerPrefs.HasKey("SpeedMaxed") == false)
                {
                    PlayerPrefs.SetString("SpeedMaxed", "Yes");
                    PlayService.SendMessage("FullAchived");
                }
            }

            // Sprites are only turned on here, since a purchase only raises the level.
            for (int i = 0; i < SpeedValue; i++)
            {
                Speed[i].spriteName = SpeedOnSprite;
            }

            creditManager.GetComponent<CreditManager>().UpdateCredits();
            Disabler.SetActive(true);
            PurchasedMenu.SetActive(true);
        }
        else
        {
            PromptMenu.SetActive(true);
            Disabler.SetActive(true);
        }
    }
}
