/*
 * Each frame copies the finish flag and finishing place from lapScript. On the first frame the
 * race is finished, the branch for places 1 to 4 runs once.
 */
using UnityEngine;

[System.Serializable]
public class GeneralEndOfRace : MonoBehaviour {

	public lap_script lapScript;
	
	private bool hasFinished;
	private bool hasFadedGUIIn;
	private int positionFinished;
	
	public GeneralEndOfRace(){}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		hasFinished = lapScript.hasfinished;
		positionFinished = lapScript.positionfinished;
		
		if (hasFinished && !hasFadedGUIIn)
		{
			if (positionFinished == 1)
			{
			}
			if (positionFinished == 2)
			{
			}
			if (positionFinished == 3)
			{
			}
			if (positionFinished == 4)
			{
			}

			// Setting this latches the block so it never runs again.
			hasFadedGUIIn = true;
		}
	}
	
	public virtual void Main () {
	}
}
