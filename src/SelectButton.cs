/*
 * Toggles the car-selection screen. A forward click plays the top bar, the visible spec panels,
 * the car row and this button's clips backward from their end, messages the main camera's parent
 * with CamMsg, and shows the Time Trial, Tournament and Back buttons. With isBack set, the same
 * clips play forward and those buttons are hidden again.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectButton : MonoBehaviour
{
    public GameObject TopBar;
    public GameObject[] mySpecs;
    public GameObject Cars;
    public string CamMsg = "CarView";
    public bool isBack;
    public GameObject bu;
    public GameObject TimeTrial;
    public GameObject Tournament;
    public GameObject BackButton;

    public virtual void Start()
    {
    }

    public virtual void OnClick()
    {
        int SelectedCar = PlayerPrefs.GetInt("SelectedIndex");
        if (isBack == false)
        {
            // Setting normalizedTime to 1 with a negative speed plays the clip from its end back
            // to its start.
            TopBar.animation["TopBar"].normalizedTime = 1f;
            TopBar.animation["TopBar"].speed = -1f;
            TopBar.animation.Play("TopBar");
            for (int i = 0; i < mySpecs.Length; i++)
            {
                // Only spec panels that are currently active are animated.
                if (mySpecs[i].active)
                {
                    mySpecs[i].animation["Specs"].normalizedTime = 1f;
                    // Spec and car clips run at 1.9 times normal speed, while the top bar runs at
                    // normal speed.
                    mySpecs[i].animation["Specs"].speed = -1.9f;
                    mySpecs[i].animation.Play("Specs");
                }
            }

            Cars.animation["CarsLeft"].normalizedTime = 1f;
            Cars.animation["CarsLeft"].speed = -1.9f;
            Cars.animation.Play("CarsLeft");

            bu.animation["SelectButton"].normalizedTime = 1f;
            bu.animation["SelectButton"].speed = -1.9f;
            bu.animation.Play("SelectButton");

            Camera.main.transform.parent.gameObject.SendMessage(CamMsg);
            //enable button
            TimeTrial.SetActive(true);
            Tournament.SetActive(true);
            BackButton.SetActive(true);
        }
        else
        {
            // normalizedTime is not reset here, so each clip runs forward from wherever its state
            // currently stands.
            TopBar.animation["TopBar"].speed = 1f;
            TopBar.animation.Play("TopBar");
            for (int i = 0; i < mySpecs.Length; i++)
            {
                if (mySpecs[i].active)
                {
                    mySpecs[i].animation["Specs"].speed = 1.9f;
                    mySpecs[i].animation.Play("Specs");
                }
            }

            Cars.animation["CarsLeft"].speed = 1.9f;
            Cars.animation.Play("CarsLeft");

            bu.animation["SelectButton"].speed = 1.9f;
            bu.animation.Play("SelectButton");

            // The same CamMsg is sent in both directions, so the receiver must handle both.
            Camera.main.transform.parent.gameObject.SendMessage(CamMsg);

            TimeTrial.SetActive(false);
            Tournament.SetActive(false);
            BackButton.SetActive(false);
        }
    }
}
