/*
 * When enabled, shows one random entry from Tips in the attached UILabel and loads the "ToonTrack"
 * scene 1.2 seconds later.
 */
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
        int RandomTip = UnityEngine.Random.Range(0, Tips.Length);
        for (int i = 0; i < Tips.Length; i++)
        {
            GetComponent<UILabel>().text = Tips[RandomTip];
        }

        StartCoroutine_Auto(LoadLevel());
    }

    public virtual IEnumerator LoadLevel()
    {
        // The tip stays visible for this delay before the scene load replaces it.
        yield return new WaitForSeconds(1.2f);
        Application.LoadLevel("ToonTrack");
    }
}
