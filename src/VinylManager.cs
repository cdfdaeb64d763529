/*
 * Stores a car body index and a vinyl index, both 0 until set. ChangeVinyl then puts the chosen
 * vinyl texture on the chosen body's material.
 */
using UnityEngine;

public class VinylManager : MonoBehaviour
{

    public Renderer[] CarBodies;

    public Texture2D[] Vinyls;

    private int carIndex;

    private int vinylIndex;

    public void  GetCarVales ( int index  ){
        carIndex = index;
    }

    public void  GetVinylVales ( int index  ){
        vinylIndex = index;
    }

    public void  ChangeVinyl (){
        CarBodies[carIndex].material.mainTexture = Vinyls[vinylIndex];
    }
}
