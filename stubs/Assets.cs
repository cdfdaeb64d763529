// Stand-ins for the NGUI widgets, Unity's vehicle and camera assets, and the two plug-ins (Play
// services, the interstitial ad) that src/ uses. Plain behaviours: src/ only reads and writes their
// fields and switches them on and off. Not their code.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIToggle : MonoBehaviour
{
    public bool isChecked;
}

public class CarController : MonoBehaviour
{
    public float maxSpeed;
    public float maxTorque;
}

public class CarUserControl : MonoBehaviour { }

public class CarAIControl : MonoBehaviour { }

public class AutoCam : MonoBehaviour { }

// On the object named "PlayServices". No account can sign in here, so a connect is answered
// with PlayerDisconected.
public class PlayServicesPlugin : MonoBehaviour
{
    void Connect() { Answer("Connect"); }
    void ConnectToPlaySertivce() { Answer("ConnectToPlaySertivce"); }
    void FullAchived() { Debug.Log("PlayServices: FullAchived"); }
    void ShowOff() { Debug.Log("PlayServices: ShowOff"); }
    void ShowLeaderboard() { Debug.Log("PlayServices: ShowLeaderboard"); }
    void ShowAchievements() { Debug.Log("PlayServices: ShowAchievements"); }

    void Answer(string request)
    {
        Debug.Log("PlayServices: " + request);
        gameObject.SendMessage("PlayerDisconected", null, SendMessageOptions.DontRequireReceiver);
    }
}

// On the object named "Interstitial Ad".
public class InterstitialAdPlugin : MonoBehaviour
{
    void ShowBanner() { Debug.Log("Interstitial Ad: ShowBanner"); }
}
