/*
 * Vinyl tab: a click shows the vinyl content, hides the tyre content and clears the tyre tab's
 * flag. isSelected ignores repeat clicks until OnEnable or DeselectMe resets it.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowVinyls : MonoBehaviour
{
    public GameObject myContent;
    public bool isSelected;
    public GameObject TyreContent;
    public ShowTyres showTyre;

    public virtual void OnEnable()
    {
        isSelected = false;
    }

    public virtual void OnClick()
    {
        if (isSelected == false)
        {
            myContent.SetActive(true);
            TyreContent.SetActive(false);
            showTyre.DeselectMe();
            isSelected = true;
        }
    }

    public virtual void DeselectMe()
    {
        isSelected = false;
    }
}
