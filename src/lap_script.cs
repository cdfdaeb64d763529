using UnityEngine;

public class lap_script : MonoBehaviour
{

    public int laps = 3;

    public UILabel LapLabel;

    public bool hasfinished;

    public int positionfinished;

    public int currentLap = 1;

    public int sensorspassed;

    private int nextSensor = 1;

    private Transform[] sensors;

    public void  Start ()
    {
        // The position sensors are numbered 1 to N in driving order; N stands on the finish line.
        Object[] found = FindObjectsOfType(typeof(position_sensor));
        sensors = new Transform[found.Length + 1];
        foreach (position_sensor sensor in found)
        {
            sensors[sensor.positionnumber] = sensor.transform;
        }
        ShowLap();
    }

    /// <summary>
    /// Counts a sensor only when it is the next one in order; passing sensor N completes a lap,
    /// and the last lap finishes behind every racer that finished before.
    /// </summary>
    public void  OnTriggerEnter ( Collider other  ){
        position_sensor sensor = other.GetComponent<position_sensor>();
        if (hasfinished || sensor == null || sensor.positionnumber != nextSensor)
            return;
        sensorspassed++;
        nextSensor++;
        if (nextSensor == sensors.Length)
        {
            nextSensor = 1;
            if (currentLap == laps)
            {
                positionfinished = 1;
                foreach (lap_script racer in FindObjectsOfType(typeof(lap_script)))
                {
                    if (racer.hasfinished)
                        positionfinished++;
                }
                hasfinished = true;
            }
            else
            {
                currentLap++;
            }
            ShowLap();
        }
    }

    public float  DistanceToNext (){
        return (sensors[nextSensor].position - transform.position).magnitude;
    }

    void  ShowLap (){
        // Only the player's car has a lap label.
        if (LapLabel != null)
            LapLabel.text = hasfinished ? "Finished" : currentLap + "/" + laps;
    }
}
