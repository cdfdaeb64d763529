/*
 * On click, either shows a prompt menu together with the Disabler object, or sends msg to the
 * PlayServices object, depending on the stored "MenuStatus" string.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowLeaderboard : MonoBehaviour
{
    public string msg = string.Empty;
    public GameObject PlayServices;
    public GameObject PrompteMenu;
    public GameObject Disabler;

    public virtual void Start()
    {
        PlayServices = GameObject.Find("PlayServices");
    }

    public virtual void OnClick()
    {
        // A missing key is first stored as "false", so the prompt appears on the first click. Any
        // stored value other than "false" sends msg instead.
        if (PlayerPrefs.HasKey("MenuStatus") == true)
        {
            if (PlayerPrefs.GetString("MenuStatus") == "false")
            {
                animation.Play("ButtonAnim");
                PrompteMenu.SetActive(true);
                Disabler.SetActive(true);
            }
            else
            {
                PlayServices.SendMessage(msg);
                animation.Play("ButtonAnim");
            }
        }
        else
        {
            PlayerPrefs.SetString("MenuStatus", "false");
            animation.Play("ButtonAnim");
            PrompteMenu.SetActive(true);
            Disabler.SetActive(true);
        }
    }
}
