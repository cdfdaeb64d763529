/*
 * On start, finds the scene object named MusicManager and calls its high-volume method when
 * isGarage is set, or its low-volume method otherwise.
 */
using UnityEngine;

public class ChangeVolume : MonoBehaviour
{

    public MusicManager musicManager;

    public bool isGarage;

    public void  Start ()
    {
        musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
        if (isGarage)
            musicManager.HighVolume();
        else
            musicManager.LowVolume();
    }
}
