/*
 * Keeps its GameObject alive across scene loads and stops the screen sleeping.
 */
using UnityEngine;

[System.Serializable]
public class DontDestroy : MonoBehaviour
{
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(gameObject);
    }
    void Update()
    {
    }
}
