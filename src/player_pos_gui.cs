using UnityEngine;

public class player_pos_gui : MonoBehaviour
{

    public UILabel PositionLabel;

    /// <summary>
    /// A racer is ahead with more sensors passed, or as many and nearer to the next one.
    /// </summary>
    public void  Update ()
    {
        lap_script me = GetComponent<lap_script>();
        if (me.hasfinished)
        {
            PositionLabel.text = me.positionfinished.ToString();
            return;
        }
        int place = 1;
        foreach (lap_script racer in FindObjectsOfType(typeof(lap_script)))
        {
            if (racer.sensorspassed > me.sensorspassed || (racer != me && racer.sensorspassed == me.sensorspassed && racer.DistanceToNext() < me.DistanceToNext()))
                place++;
        }
        PositionLabel.text = place.ToString();
    }
}
