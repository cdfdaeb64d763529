/*
 * Shows a car's acceleration, speed and nitro levels as rows of sprites. Each level is stored per
 * car in PlayerPrefs under keys such as "0Accel" for CarIndex 0. On enable it first turns off the
 * first N sprites of each row, using the current field values. It then loads the saved levels, or
 * on first run saves the inspector values as defaults. Finally it lights the first N sprites of
 * each row with that row's on sprite.
 */
using UnityEngine;

public class GetMySpecs : MonoBehaviour
{

    public int CarIndex;

    public int AccelValue;

    public int SpeedValue;

    public int NitroValue;

    public UISprite[] Accel;

    public UISprite[] Speed;

    public UISprite[] Nitro;

    public string OffSprite = "UpgradeValueOff";

    public string AccelOnSprite = "AccelUp";

    public string SpeedOnSprite = "SpeedUp";

    public string NitroOnSprite = "NitroUp";

    public void  OnEnable ()
    {
        for (int i = 0; i<AccelValue; i++){
            Accel[i].spriteName=OffSprite;
        }

        for (int i = 0; i<SpeedValue; i++){
            Speed[i].spriteName=OffSprite;
        }


        for (int i = 0; i<NitroValue; i++){
            Nitro[i].spriteName=OffSprite;
        }

        if(!PlayerPrefs.HasKey(CarIndex+"Accel")){
            PlayerPrefs.SetInt(CarIndex+"Accel",AccelValue);
        }else{
            AccelValue=PlayerPrefs.GetInt(CarIndex+"Accel");
        }

        if(!PlayerPrefs.HasKey(CarIndex+"Speed")){
            PlayerPrefs.SetInt(CarIndex+"Speed",SpeedValue);
        }else{
            SpeedValue=PlayerPrefs.GetInt(CarIndex+"Speed");
        }

        if(!PlayerPrefs.HasKey(CarIndex+"Nitro")){
            PlayerPrefs.SetInt(CarIndex+"Nitro",NitroValue);
        }else{
            NitroValue=PlayerPrefs.GetInt(CarIndex+"Nitro");
        }

        // Each level must not exceed its row's array length. For example, AccelValue 3 lights
        // Accel[0] to Accel[2].
        for (int i = 0; i<AccelValue; i++){
            Accel[i].spriteName=AccelOnSprite;
        }

        for (int i = 0; i<SpeedValue; i++){
            Speed[i].spriteName=SpeedOnSprite;
        }


        for (int i = 0; i<NitroValue; i++){
            Nitro[i].spriteName=NitroOnSprite;
        }
    }
}
