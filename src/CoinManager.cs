/*
 * Watches the lap label every frame. The first time it reads "2/3", and again the first time it
 * reads "3/3", it re-shows every coin in the CoinObjs groups and may also restore one randomly
 * picked diamond group. When the label reads "Finished", it disables the follow camera's AutoCam
 * and starts that camera's FinishGame coroutine. The SecondLap, ThirdLap and Finished flags make
 * each step run only once.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{

    public GameObject[] CoinObjs;

    public GameObject[] DiamondsObjs;

    public UILabel myLabel;

    public bool FirstLap;

    public bool SecondLap;

    public bool ThirdLap;

    public bool Finished;

    public GameObject FollowCam;

    int Rand;

    public void  Start ()
    {
        FirstLap = true;
    }

    public void  Update ()
    {
        if (myLabel.text == "2/3" && !SecondLap)
        {
            Rand = Random.Range(0, 10);
            for (int i = 0; i < CoinObjs.Length; i++)
            {
                CoinObjs[i].GetComponent<CoinReset>().ResetChilds();
            }
            // The integer Random.Range excludes its upper bound, so Rand is 0 to 9 and six of the
            // ten values restore a diamond, a 60% chance; for example, Rand 4 restores none.
            if (Rand == 3 || Rand == 7 || Rand == 2 || Rand == 0 || Rand == 5 || Rand == 8)
            {
                DiamondsObjs[Random.Range(0, DiamondsObjs.Length)].GetComponent<DiamondReset>().ResetChilds();
                Debug.Log("Diamond");

            }
            SecondLap = true;
        }//if

        if (myLabel.text == "3/3" && !ThirdLap)
        {
            Rand = Random.Range(0, 10);
            for (int i = 0; i < CoinObjs.Length; i++)
            {
                CoinObjs[i].GetComponent<CoinReset>().ResetChilds();
            }//for
            if (Rand == 0 || Rand == 7 || Rand == 2 || Rand == 9 || Rand == 5 || Rand == 1)
            {
                DiamondsObjs[Random.Range(0, DiamondsObjs.Length)].GetComponent<DiamondReset>().ResetChilds();
                Debug.Log("Diamond");

            }
            ThirdLap = true;
        }//if

        // Only the exact text "Finished" triggers the end sequence, so the label is the sole
        // signal that the race is over.
        if (myLabel.text == "Finished" && !Finished)
        {
            FollowCam.GetComponent<AutoCam>().enabled = false;
            StartCoroutine(FollowCam.GetComponent<FinishGame>().FinishIt());
            Finished = true;
        }
    }

}//class
