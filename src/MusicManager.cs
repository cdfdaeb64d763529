/*
 * Sets the attached audio source's volume to HighValue or LowValue, depending on which method is
 * called.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{

    public float HighValue = 1f;

    public float LowValue = 0.3f;

    public void  HighVolume (){
        audio.volume = HighValue;
    }

    public void  LowVolume (){
        audio.volume = LowValue;
    }
}
