using UnityEngine;

public class DiamondReset : MonoBehaviour
{

    public void  Start ()
    {
    }

    /// <summary>
    /// Every direct child must carry a DiamondCollect, or this throws.
    /// </summary>
    public void  ResetChilds (){
        foreach(Transform ua in transform){
            ua.GetComponent<DiamondCollect>().ShowObject();
        }//foreach
    }
}
