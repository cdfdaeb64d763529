/*
 * Restores a time scale of 1, undoing the freeze FinishGame applies, then loads Tournament for
 * missions or Garage otherwise.
 */
using UnityEngine;

public class ContinueButton : MonoBehaviour
{

    public void  Start ()
    {
    }

    public void  OnClick (){
        if(GameManager.GameType=="Mission"){
            Time.timeScale=1;
            Application.LoadLevel("Tournament");
        }else{
            Time.timeScale=1;
            Application.LoadLevel("Garage");
        }
    }
}
