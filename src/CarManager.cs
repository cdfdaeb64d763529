using UnityEngine;

public class CarManager : MonoBehaviour
{

    public GameObject[] Cars;

    public GameObject[] Specs;

    public void  Start ()
    {
        SelectIt(PlayerPrefs.GetInt("SelectedIndex"));
    }

    /// <summary>
    /// Saves the choice and shows only that car and its specs panel.
    /// </summary>
    public void  SelectIt ( int index  ){
        PlayerPrefs.SetInt("SelectedIndex", index);
        for (int i = 0; i < Cars.Length; i++)
        {
            Cars[i].SetActive(i == index);
            Specs[i].SetActive(i == index);
        }
    }
}
