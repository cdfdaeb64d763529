/*
 * Runs the race intro. Start finds the player, and the enemy unless the mode is "TimeTrial".
 * StartAnim then disables the AI, the follow camera and player control, and waits through two
 * camera clips. StartRace follows: it switches to the follow camera, counts down, enables the AI,
 * UI, player control and position GUI, starts the timer, and destroys this object. The enemy is
 * looked up and used under the same game-type check.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Starter : MonoBehaviour
{
    public int countMax;
    private int countDown;
    public UILabel LabelText;
    public GameObject Enemy;
    public GameObject Player;
    public GameObject FollowCamera;
    public Camera myCam;
    public RaceTimer UITimer;
    public GameObject[] UIContents;

    public virtual void Start()
    {
        if (GameManager.GameType != "TimeTrial")
        {
            Enemy = GameObject.FindWithTag("Enemy");
        }

        Player = GameObject.FindWithTag("Player");
        StartCoroutine_Auto(StartAnim());
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator StartRace()
    {
        FollowCamera.GetComponent<Camera>().enabled = true;
        FollowCamera.GetComponent<AudioListener>().enabled = true;
        myCam.enabled = false;
        // Removing this object's listener leaves the follow camera's listener as the active one.
        Destroy(GetComponent<AudioListener>());
        countDown = countMax;
        // With countMax 3 the label shows 3, 2, 1 and "Go!" for one second each, so control starts
        // countMax+1 seconds after the switch.
        while (countDown > -1)
        {
            if (countDown == 0)
                LabelText.text = "Go!";
            else
                LabelText.text = countDown.ToString();

            yield return new WaitForSeconds(1);
            countDown--;
        }


        LabelText.text = string.Empty;
        if (GameManager.GameType != "TimeTrial")
        {
            Enemy.GetComponent<CarAIControl>().enabled = true;
        }

        for (int i = 0; i < UIContents.Length; i++)
        {
            UIContents[i].SetActive(true);
        }

        Player.GetComponent<CarUserControl>().enabled = true;
        Player.GetComponent<player_pos_gui>().enabled = true;
        UITimer.StartNow();
        // Destroying the object is the final step, after every component it enables is already
        // running.
        Destroy(gameObject);
    }

    public virtual IEnumerator StartAnim()
    {
        if (GameManager.GameType != "TimeTrial")
        {
            Enemy.GetComponent<CarAIControl>().enabled = false;
        }


        FollowCamera.GetComponent<Camera>().enabled = false;
        FollowCamera.GetComponent<AudioListener>().enabled = false;
        Player.GetComponent<CarUserControl>().enabled = false;

        // Waits the length of CamAnimation1, then queues CamAnimation2 behind whatever is playing
        // and waits its length.
        yield return new WaitForSeconds(animation["CamAnimation1"].length);

        animation.PlayQueued("CamAnimation2");

        yield return new WaitForSeconds(animation["CamAnimation2"].length);

        StartCoroutine_Auto(StartRace());
    }
}
