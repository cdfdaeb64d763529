/*
 * Tyre tab: a click shows the tyre content, hides the vinyl content and clears the vinyl tab's
 * flag. isSelected ignores repeat clicks until OnEnable or DeselectMe resets it.
 */
using System;
using UnityEngine;


[Serializable]
public class ShowTyres : MonoBehaviour
{
    public GameObject myContent;
    public bool isSelected;
    public GameObject VinylsContent;
    public ShowVinyls showVinyl;

    public virtual void OnEnable()
    {
        isSelected = false;
    }

    public virtual void OnClick()
    {
        if (isSelected == false)
        {
            myContent.SetActive(true);
            VinylsContent.SetActive(false);
            showVinyl.DeselectMe();
            isSelected = true;
        }
    }

    public virtual void DeselectMe()
    {
        isSelected = false;
    }
}
