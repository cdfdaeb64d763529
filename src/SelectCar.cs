/*
 * Passes a click to CarManager.SelectIt with this button's configured car index.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectCar : MonoBehaviour
{
    public int myIndex;
    public CarManager carManager;

    public virtual void Start()
    {
    }

    public virtual void OnClick()
    {
        carManager.SelectIt(myIndex);
    }
}
