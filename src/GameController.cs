/*
 * Spawns pickups and ends the race. Update counts SpawnTimeCount down, and each time it runs out
 * while ItemCount is below MaximumItems, it draws a new interval between SpawnTime.x and
 * SpawnTime.y and places a random Items prefab 0.3 units above a random checkpoint. ItemCount only
 * ever increases here, so at most MaximumItems are spawned. Once Players is zero, the "end" scene
 * loads after RaceEndDelay.
 */
using System;
using UnityEngine;

[Serializable]
public class GameController : MonoBehaviour
{
    public Transform[] CheckPoints;

    public int LapsToWin;

    public UnityScript.Lang.Array PointsPerPlace;

    public float CountDownToStart;

    public Transform[] Items;

    public Transform ItemCopy;

    public Vector2 SpawnTime;

    private float SpawnTimeCount;

    public int MaximumItems;

    private int ItemCount;

    private int FinishPlace;

    private int Players;

    public float RaceEndDelay;

    public GUISkin GUIskin;

    public Texture2D[] CountdownTextures;

    private int CountdownTextureIndex;

    public GameController()
    {
        LapsToWin = 3;
        PointsPerPlace = new UnityScript.Lang.Array(new object[] { 8, 4, 2, 1 });
        CountDownToStart = 4f;
        SpawnTime = new Vector2(5f, 10f);
        MaximumItems = 5;
        Players = 1;
        RaceEndDelay = 4f;
    }

    public void Start()
    {
        SpawnTimeCount = UnityEngine.Random.Range(SpawnTime.x, SpawnTime.y);
    }

    public void Update()
    {
        if (SpawnTimeCount > 0)
        {
            SpawnTimeCount = SpawnTimeCount - Time.deltaTime;
        }
        else if (ItemCount < MaximumItems)
        {
            SpawnTimeCount = UnityEngine.Random.Range(SpawnTime.x, SpawnTime.y);
            ItemCount++;
            // The integer Random.Range excludes its upper bound, so with 4 checkpoints the index
            // is 0 to 3.
            ItemCopy = (Transform)UnityEngine.Object.Instantiate(Items[(int)Mathf.Floor(UnityEngine.Random.Range(0, Items.Length))], CheckPoints[(int)Mathf.Floor(UnityEngine.Random.Range(0, CheckPoints.Length))].position + new Vector3(0f, 0.3f, 0f), Quaternion.identity);
            // The integer Range(-3, 3) shifts the item a whole number of units, from -3 to 2,
            // along world X.
            ItemCopy.transform.Translate(Vector3.right * UnityEngine.Random.Range(-3, 3), Space.World);
        }
        if (Players == 0)
        {
            // RaceEndDelay itself is used up as the countdown, so it is not restored.
            RaceEndDelay = RaceEndDelay - Time.deltaTime;
            if (RaceEndDelay <= 0)
            {
                Application.LoadLevel("end");
            }
        }
    }

    public void OnGUI()
    {
    }

    public virtual void Main()
    {
    }
}
