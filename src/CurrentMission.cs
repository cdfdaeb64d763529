/*
 * Each time it is enabled, sets a mission button from the saved CurrentMission progress. The
 * current mission is playable without a cup, earlier missions are playable with a cup shown, and
 * later missions are disabled.
 */
using UnityEngine;

public class CurrentMission : MonoBehaviour
{

    public int myMissionIndex;

    private int currentMission;

    public GameObject MyCup;

    public UIButton myButton;

    public void  Awake ()
    {
    }

    public void  OnEnable (){
        // Seeds the progress at mission 0 on first run, so the check below always passes.
        if(!PlayerPrefs.HasKey("CurrentMission")){
            PlayerPrefs.SetInt("CurrentMission",0);
        }

        if(PlayerPrefs.HasKey("CurrentMission")){
            currentMission=PlayerPrefs.GetInt("CurrentMission");
            if(myMissionIndex==currentMission){
                myButton.isEnabled=true;
                MyCup.SetActive(false);
            }

            if(myMissionIndex<currentMission){
                myButton.isEnabled=true;
                MyCup.SetActive(true);
            }

            if(myMissionIndex>currentMission){
                myButton.isEnabled=false;
                MyCup.SetActive(false);
            }
        }//if
    }
}
