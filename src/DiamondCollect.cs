/*
 * Makes a collectable diamond. A trigger entry by a collider tagged PlayerBody hides its renderer,
 * extra effect object and box collider, and spawns CollectEffect. It also adds myScore through the
 * ScoreManager's diamond counter and plays a sound. ShowObject re-enables all three, which lets
 * CoinManager restore a diamond group on later laps.
 */
using UnityEngine;

public class DiamondCollect : MonoBehaviour
{

    public int myScore;

    public Renderer myRenderer;

    public GameObject CollectEffect;

    public ScoreManager scoreManager;

    public GameObject myEffect;

    public void  Start ()
    {
        scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
    }

    public void  OnTriggerEnter ( Collider other  ){
        if(other.collider.tag=="PlayerBody"){
            HideObject();
            initEfect(CollectEffect);
            scoreManager.AddDiamond(myScore);
            AudioEffect();
        }
    }

    public void  HideObject (){
        myRenderer.enabled=false;
        // The looping myEffect must be hidden too, or the diamond would still look present after
        // pickup.
        myEffect.SetActive(false);
        GetComponent<BoxCollider>().enabled=false;

    }

    public void  initEfect ( GameObject prefab  ){
        GameObject effect=(GameObject)Instantiate(prefab, transform.position, Quaternion.identity);
        // With no parent given, localPosition is the world position, so the effect appears 0.5
        // units above the diamond.
        effect.transform.localPosition=new Vector3(effect.transform.localPosition.x,effect.transform.localPosition.y+0.5f,effect.transform.localPosition.z);
    }

    public void  AudioEffect (){
        SoundManager.instance.PlayingSound();
    }

    public void  ShowObject (){
        myRenderer.enabled=true;
        myEffect.SetActive(true);
        GetComponent<BoxCollider>().enabled=true;
    }
}
