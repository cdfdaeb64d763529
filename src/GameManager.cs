using UnityEngine;

public class GameManager : MonoBehaviour
{

    // "Mission" or "TimeTrial"; only a mission sets it.
    public static string GameType = "TimeTrial";

    public static int MissionIndex;
}
