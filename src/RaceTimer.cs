/*
 * Adds the frame's scaled time to ElapsedTime only between StartNow and StopTimer, and writes it
 * to TimerLabel each running frame. When stopped, both keep their last values.
 */
using UnityEngine;

public class RaceTimer : MonoBehaviour
{

    public UILabel TimerLabel;

    public float ElapsedTime;

    private bool running;

    public void  StartNow (){
        running = true;
    }

    public void  StopTimer (){
        running = false;
    }

    /// <summary>
    /// Shows the elapsed time as minutes and seconds, "mm:ss".
    /// </summary>
    public void  Update ()
    {
        if (running)
        {
            ElapsedTime += Time.deltaTime;
            int seconds = (int)ElapsedTime;
            // Seconds are truncated: 125.7 gives 125, shown as "02:05". From 100 minutes on, "00"
            // yields three digits.
            TimerLabel.text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
        }
    }
}
