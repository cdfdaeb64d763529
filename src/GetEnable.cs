/*
 * Each time this object is enabled, calls GetIt on every VinylLocked in Tyres.
 */
using UnityEngine;

public class GetEnable : MonoBehaviour
{

    public VinylLocked[] Tyres;

    public void  Start ()
    {
    }

    public void  OnEnable ()
    {
        for (int i = 0 ;i<Tyres.Length; i++)
        {
            Tyres[i].GetIt();
        }
    }
}
