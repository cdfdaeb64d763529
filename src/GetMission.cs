/*
 * Mission-select button. On enable it plays ButtonAnim 1 if its index equals the saved
 * CurrentMission. On click it stores its index in CarActivator and GameManager, sets the game type
 * to Mission and loads the Loading scene.
 */
using UnityEngine;

public class GetMission : MonoBehaviour
{

    public int myMissionIndex;

    private int CurrentMission;

    public void  Start ()
    {
    }

    public void  OnEnable (){
        if(PlayerPrefs.HasKey("CurrentMission")){
            CurrentMission=PlayerPrefs.GetInt("CurrentMission");
            if(myMissionIndex==CurrentMission){
                animation.Play("ButtonAnim 1");
            }
        }
    }

    public void  OnClick (){
            CarActivator.EnemyIndex=myMissionIndex;
            GameManager.MissionIndex=myMissionIndex;
            GameManager.GameType="Mission";
            Application.LoadLevel("Loading");
    }
}
