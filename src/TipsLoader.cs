using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TipsLoader : MonoBehaviour
{
    public string[] Tips;

    public virtual void Start()
    {
    }

    public virtual void OnEnable()
    {
        int RandomTip = UnityEngine.Random.Range(0, ((Array)(Array)Tips).Length);
        for (int i = 0; i < ((Array)(Array)Tips).Length; i++)
        {
            GetComponent<UILabel>().text = Tips[RandomTip];
        }

        StartCoroutine_Auto(LoadLevel());
    }

    public virtual IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds((float)1.2);
        Application.LoadLevel("ToonTrack");
    }
}
