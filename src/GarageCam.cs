/*
 * Switches a garage camera between three animation clips: idle, tire view and car rotation, each
 * with its own playback speed. Each view method clears the other two flags and plays its clip only
 * when its own flag is off, so a repeated call does not restart a running clip. Enabling the
 * object calls IdleView.
 */
using UnityEngine;

public class GarageCam : MonoBehaviour
{

    public string RotateAnim = string.Empty;

    public float RotateSpeed;

    public string IdleAnim = string.Empty;

    public float IdleSpeed;

    public string TireViewAnim = string.Empty;

    public float TireViewSpeed;

    public bool isIdle;

    public bool isTire;

    public bool isCar;

    public void  OnEnable ()
    {
        IdleView();
    }

    public void  IdleView (){
        isCar=false;
        isTire=false;
        if(!isIdle){
            animation[IdleAnim].speed=IdleSpeed;
            animation.Play(IdleAnim);
            isIdle=true;
        }//if
    }

    public void  TireView (){
        isIdle=false;
        isCar=false;
        if(!isTire){
            animation[TireViewAnim].speed=TireViewSpeed;
            animation.Play(TireViewAnim);
            isTire=true;
        }//if
    }

    public void  CarView (){
        isTire=false;
        isIdle=false;
        if(!isCar){
            animation[RotateAnim].speed=RotateSpeed;
            animation.Play(RotateAnim);
            isCar=true;
        }//if
    }
}
