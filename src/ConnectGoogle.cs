/*
 * On click, sends Connect to the scene object named PlayServices and saves MenuStatus as "true".
 * Two seconds later it hides MainObj and Disabler.
 */
using UnityEngine;
using System.Collections;

public class ConnectGoogle : MonoBehaviour
{

    public GameObject MainObj;

    public GameObject Disabler;

    public GameObject PlayServices;

    public void  Start ()
    {
        PlayServices = GameObject.Find("PlayServices");
    }

    public IEnumerator OnClick (){
        PlayServices.SendMessage("Connect");
        PlayerPrefs.SetString("MenuStatus", "true");
        yield return new WaitForSeconds(2);
        MainObj.SetActive(false);
        Disabler.SetActive(false);
    }
}
