/*
 * Makes a collectable coin. When a collider tagged PlayerBody enters its trigger, the coin hides
 * its renderer and box collider and spawns CollectEffect at its position. It also adds myScore to
 * the ScoreManager found at start and plays a sound. ShowObject reverses the hiding, so the same
 * coin can be collected again on a later lap.
 */
using UnityEngine;

public class CoinCollect : MonoBehaviour
{

    public int myScore;

    public Renderer myRenderer;

    public GameObject CollectEffect;

    public ScoreManager scoreManager;

    public void  Start ()
    {
        scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
    }

    public void  OnTriggerEnter ( Collider other  ){
        if(other.collider.tag=="PlayerBody"){
            HideObject();
            initEfect(CollectEffect);
            scoreManager.AddCoins(myScore);
            AudioEffect();
        }
    }

    public void  HideObject (){
        myRenderer.active=false;
        GetComponent<BoxCollider>().enabled=false;

    }

    public void  initEfect ( GameObject prefab  ){
        GameObject effect=(GameObject)Instantiate(prefab, transform.position, Quaternion.identity);
        // With no parent given, the instance's localPosition equals its world position, so this
        // raises the effect 0.5 units above the coin.
        effect.transform.localPosition=new Vector3(effect.transform.localPosition.x,effect.transform.localPosition.y+0.5f,effect.transform.localPosition.z);
    }

    public void  AudioEffect (){
        SoundManager.instance.PlayingSound();
    }

    public void  ShowObject (){
        myRenderer.active=true;
        GetComponent<BoxCollider>().enabled=true;
    }
}
