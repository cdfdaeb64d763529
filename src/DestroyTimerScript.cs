/*
 * Counts up frame time in Update and destroys its GameObject once the total reaches destroyAfter,
 * which defaults to 7 seconds.
 */
using System;
using UnityEngine;

[AddComponentMenu("CarPhys/Scripts/Destroy Timer Script")]
[Serializable]
public class DestroyTimerScript : MonoBehaviour
{
    public float destroyAfter;

    private float timer;

    public DestroyTimerScript()
    {
        destroyAfter = 7f;
    }

    public void Update()
    {
        timer = timer + Time.deltaTime;
        if (destroyAfter <= timer)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
