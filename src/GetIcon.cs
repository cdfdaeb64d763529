/*
 * On enable, sets the result icon and placement text. In missions it shows "1st" when PosLabel
 * reads "1" and "2nd" otherwise, and winning can unlock the next mission. Any other game type
 * always shows "1st".
 */
using UnityEngine;

public class GetIcon : MonoBehaviour
{

    public string MissionSprite = "Mission";

    public string TimeTrial = "Mission";

    public UILabel PosLabel;

    public UILabel DigitLabel;

    public UILabel WordLabel;

    public void  OnEnable ()
    {

        if(GameManager.GameType=="Mission"){
            GetComponent<UISprite>().spriteName=MissionSprite;
            if(PosLabel.text=="1"){
                DigitLabel.text="1";
                WordLabel.text="st";
                int currentMission=PlayerPrefs.GetInt("CurrentMission");
                // Progress advances only when the mission won is the newest unlocked one. For
                // example, winning mission 2 with CurrentMission 2 saves 3, while replaying
                // mission 1 changes nothing.
                if(GameManager.MissionIndex==currentMission){
                    PlayerPrefs.SetInt("CurrentMission",GameManager.MissionIndex+1);
                }
            }else{
                    DigitLabel.text="2";
                    WordLabel.text="nd";
            }
        }else{
            GetComponent<UISprite>().spriteName=TimeTrial;
            DigitLabel.text="1";
            WordLabel.text="st";
        }
    }

    public void  Update ()
    {
    }
}
