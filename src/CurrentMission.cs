using UnityEngine;

public class CurrentMission : MonoBehaviour
{

    public int myMissionIndex;

    private int bl;

    public GameObject MyCup;

    public UIButton myButton;

    public void  Awake ()
    {
    }

    /// <summary>
    /// Saved CurrentMission is the first unfinished mission. Lower indexes are won and show the
    /// cup, equal is playable, and higher stays locked.
    /// </summary>
    public void  OnEnable (){
        if(!PlayerPrefs.HasKey("CurrentMission")){
            // Defaults to 0 so the first mission is always unlocked.
            PlayerPrefs.SetInt("CurrentMission",0);
        }

        if(PlayerPrefs.HasKey("CurrentMission")){
            bl=PlayerPrefs.GetInt("CurrentMission");
            if(myMissionIndex==bl){
                myButton.isEnabled=true;
                MyCup.SetActive(false);
            }

            if(myMissionIndex<bl){
                myButton.isEnabled=true;
                MyCup.SetActive(true);
            }

            if(myMissionIndex>bl){
                myButton.isEnabled=false;
                MyCup.SetActive(false);
            }
        }//if
    }
}
