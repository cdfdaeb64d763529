/*
 * Re-shows every direct child diamond; each child needs a DiamondCollect component.
 */
using UnityEngine;

public class DiamondReset : MonoBehaviour
{

    public void  Start ()
    {
    }

    public void  ResetChilds (){
        foreach(Transform child in transform){
            child.GetComponent<DiamondCollect>().ShowObject();
        }//foreach
    }
}
