/*
 * On click, shows the exit menu along with the Disabler object.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{

    public GameObject ExitMenu;

    public GameObject Disabler;

    public void  Start ()
    {
    }

    public void  OnClick (){
        ExitMenu.SetActive(true);
        Disabler.SetActive(true);
    }
}
