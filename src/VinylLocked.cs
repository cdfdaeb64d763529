/*
 * Tracks whether one vinyl is owned for the currently selected car, saves that per car in
 * PlayerPrefs, and sets the price label, price sprite, buy collider and toggle to match. Start and
 * GetIt load this state in the same way. BuyOrSelect spends Money, or Diamonds when isPro is set,
 * to unlock the vinyl and make it the car's chosen one. OnClick passes the car and texture index
 * to the VinylManager and calls ChangeVinyl.
 */
using System;
using UnityEngine;

[Serializable]
public class VinylLocked : MonoBehaviour
{
	public string VinylName;

	/// <summary>
	/// Per-car PlayerPrefs key made of the car index followed by VinylName. For example, car 2 with
	/// "Vinyl05" gives "2Vinyl05". Its value is "Locked" or "Unlocked".
	/// </summary>
	private string SavedVinylName;

	public int VinylPrice;

	/// <summary>
	/// Mirrors the stored state, and OnClick uses it to choose between previewing and applying.
	/// </summary>
	public bool locked;

	public bool show;

	public long TotalCredits;

	public long TotalDiamonds;

	public GameObject creditManager;

	public GameObject PlayService;

	public GameObject BuyButton;

	public int myTexIndex;

	private string myActualIndex;

	public UIToggle myToggle;

	public GameObject PriceSprite;

	public UILabel OwnedLabel;

	/// <summary>
	/// When true, the price is charged in Diamonds instead of Money.
	/// </summary>
	public bool isPro;

	public GameObject PromptMenu;

	public GameObject PurchasedMenu;

	public GameObject Disabler;

	public int SelectedCar;

	public VinylManager vinylManager;

	public VinylLocked()
	{
		VinylName = "Vinyl00";
		SavedVinylName = "Vinyl00";
	}

	public virtual void Start()
	{
		SelectedCar = PlayerPrefs.GetInt("SelectedIndex");
		SavedVinylName = SelectedCar.ToString() + VinylName;
		myActualIndex = SelectedCar.ToString() + myTexIndex.ToString();
		TotalCredits = PlayerPrefs.GetInt("Money");
		TotalDiamonds = PlayerPrefs.GetInt("Diamonds");
		// The "Vinyl00" vinyl is treated as always owned, so its key is rewritten as "Unlocked" on
		// every load.
		if (SavedVinylName == SelectedCar.ToString() + "Vinyl00")
		{
			PlayerPrefs.SetString(SavedVinylName, "Unlocked");
		}
		// A missing key means this vinyl has not been seen for this car yet. It is stored as
		// "Locked", which the next check then also matches.
		if (!PlayerPrefs.HasKey(SavedVinylName))
		{
			PlayerPrefs.SetString(SavedVinylName, "Locked");
			locked = true;
			show = true;
			OwnedLabel.text = VinylPrice.ToString();
			PriceSprite.SetActive(true);
			BuyButton.GetComponent<BoxCollider>().enabled = true;
		}
		if (PlayerPrefs.GetString(SavedVinylName) == "Locked")
		{
			locked = true;
			show = true;
			OwnedLabel.text = VinylPrice.ToString();
			PriceSprite.SetActive(true);
			BuyButton.GetComponent<BoxCollider>().enabled = true;
		}
		else if (PlayerPrefs.GetString(SavedVinylName) == "Unlocked")
		{
			locked = false;
			show = false;
			OwnedLabel.text = "Owned";
			PriceSprite.SetActive(false);
			BuyButton.GetComponent<BoxCollider>().enabled = false;
		}
		// "<car>Vinyl" holds the texture index of the car's chosen vinyl. Only the matching toggle
		// is checked here, and other toggles are left untouched.
		if (PlayerPrefs.GetInt(SelectedCar.ToString() + "Vinyl") == myTexIndex)
		{
			myToggle.isChecked = true;
		}
	}

	public virtual void BuyOrSelect()
	{
		// Balances are re-read on each click because other code may have changed Money or Diamonds
		// since Start.
		TotalCredits = PlayerPrefs.GetInt("Money");
		TotalDiamonds = PlayerPrefs.GetInt("Diamonds");
		if (!isPro)
		{
			// The balance must be strictly greater than the price, so 500 Money does not buy a
			// vinyl priced 500. A vinyl that is already owned also falls through to the prompt.
			if (TotalCredits > VinylPrice && locked)
			{
				PlayerPrefs.SetString(SavedVinylName, "Unlocked");
				// The long difference is narrowed to int for storage.
				PlayerPrefs.SetInt("Money", (int)(TotalCredits - VinylPrice));
				locked = false;
				creditManager.GetComponent<CreditManager>().UpdateCredits();
				show = false;
				// Buying also selects the vinyl for the current car.
				PlayerPrefs.SetInt(SelectedCar.ToString() + "Vinyl", myTexIndex);
				myToggle.isChecked = true;
				Disabler.SetActive(true);
				PurchasedMenu.SetActive(true);
				PriceSprite.SetActive(false);
				BuyButton.GetComponent<BoxCollider>().enabled = false;
				OwnedLabel.text = "Owned";
				// Runs whenever the "1stVinyl" key is absent, and this class never sets that key.
				if (!PlayerPrefs.HasKey("1stVinyl"))
				{
					PlayService.SendMessage("ShowOff");
				}
			}
			else
			{
				PromptMenu.SetActive(true);
				Disabler.SetActive(true);
			}
		}
		else if (TotalDiamonds > VinylPrice && locked)
		{
			// Same steps as the Money purchase, but charged against Diamonds.
			PlayerPrefs.SetString(SavedVinylName, "Unlocked");
			PlayerPrefs.SetInt("Diamonds", (int)(TotalDiamonds - VinylPrice));
			locked = false;
			creditManager.GetComponent<CreditManager>().UpdateCredits();
			show = false;
			PlayerPrefs.SetInt(SelectedCar.ToString() + "Vinyl", myTexIndex);
			myToggle.isChecked = true;
			Disabler.SetActive(true);
			PurchasedMenu.SetActive(true);
			PriceSprite.SetActive(false);
			BuyButton.GetComponent<BoxCollider>().enabled = false;
			OwnedLabel.text = "Owned";
			if (!PlayerPrefs.HasKey("1stVinyl"))
			{
				PlayService.SendMessage("ShowOff");
			}
		}
		else
		{
			PromptMenu.SetActive(true);
			Disabler.SetActive(true);
		}
	}

	public virtual void OnClick()
	{
		// A locked vinyl is only previewed. Nothing is saved and the buy controls stay as they
		// were.
		if (locked)
		{
			SelectedCar = PlayerPrefs.GetInt("SelectedIndex");
			vinylManager.GetCarVales(SelectedCar);
			vinylManager.GetVinylVales(myTexIndex);
			vinylManager.ChangeVinyl();
		}
		else
		{
			SelectedCar = PlayerPrefs.GetInt("SelectedIndex");
			vinylManager.GetCarVales(SelectedCar);
			vinylManager.GetVinylVales(myTexIndex);
			// Saving the owned vinyl as the car's choice lets Start and GetIt check its toggle
			// again later.
			PlayerPrefs.SetInt(SelectedCar.ToString() + "Vinyl", myTexIndex);
			BuyButton.GetComponent<BoxCollider>().enabled = false;
			PriceSprite.SetActive(false);
			myToggle.isChecked = true;
			vinylManager.ChangeVinyl();
		}
	}

	/// <summary>
	/// Repeats Start's loading so the key and UI can follow a newly selected car.
	/// </summary>
	public virtual void GetIt()
	{
		SelectedCar = PlayerPrefs.GetInt("SelectedIndex");
		SavedVinylName = SelectedCar.ToString() + VinylName;
		myActualIndex = SelectedCar.ToString() + myTexIndex.ToString();
		TotalCredits = PlayerPrefs.GetInt("Money");
		TotalDiamonds = PlayerPrefs.GetInt("Diamonds");
		if (SavedVinylName == SelectedCar.ToString() + "Vinyl00")
		{
			PlayerPrefs.SetString(SavedVinylName, "Unlocked");
		}
		if (!PlayerPrefs.HasKey(SavedVinylName))
		{
			PlayerPrefs.SetString(SavedVinylName, "Locked");
			locked = true;
			show = true;
			OwnedLabel.text = VinylPrice.ToString();
			PriceSprite.SetActive(true);
			BuyButton.GetComponent<BoxCollider>().enabled = true;
		}
		if (PlayerPrefs.GetString(SavedVinylName) == "Locked")
		{
			locked = true;
			show = true;
			OwnedLabel.text = VinylPrice.ToString();
			PriceSprite.SetActive(true);
			BuyButton.GetComponent<BoxCollider>().enabled = true;
		}
		else if (PlayerPrefs.GetString(SavedVinylName) == "Unlocked")
		{
			locked = false;
			show = false;
			OwnedLabel.text = "Owned";
			PriceSprite.SetActive(false);
			BuyButton.GetComponent<BoxCollider>().enabled = false;
		}
		if (PlayerPrefs.GetInt(SelectedCar.ToString() + "Vinyl") == myTexIndex)
		{
			myToggle.isChecked = true;
		}
	}

	public virtual void Main()
	{
	}
}
