/*
 * Re-shows every direct child coin; each child needs a CoinCollect component.
 */
using UnityEngine;

public class CoinReset : MonoBehaviour
{

    public void  Start ()
    {
    }

    public void  ResetChilds (){
        foreach(Transform child in transform){
            child.GetComponent<CoinCollect>().ShowObject();
        }//foreach
    }
}
