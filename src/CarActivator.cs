using UnityEngine;

public class CarActivator : MonoBehaviour
{

    public static int EnemyIndex;

    public GameObject[] PlayerCars;

    public GameObject[] EnemyCars;

    /// <summary>
    /// Activates the selected player car and, except in a time trial, the mission's enemy, before
    /// the race looks them up by tag.
    /// </summary>
    public void  Awake ()
    {
        PlayerCars[PlayerPrefs.GetInt("SelectedIndex")].SetActive(true);
        if (GameManager.GameType != "TimeTrial")
        {
            EnemyCars[EnemyIndex].SetActive(true);
        }
    }
}
