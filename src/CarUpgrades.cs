/*
 * Reads the saved Speed and Accel values for myCarIndex from PlayerPrefs and adds only the amount
 * above the defaults to the Player car's CarController maxSpeed and maxTorque.
 */
using UnityEngine;

[System.Serializable]
public class CarUpgrades : MonoBehaviour {

	public int myCarIndex;
	public int defaultSpeed;
	public int defaultTorque;
	public int defaultSpeedValue;
	public int defaultTorqueVaule;
	
	private int SpeedValue;
	private int AccelValue;
	
	public GameObject PlayerCar;
	
	public CarUpgrades(){}
	
	public virtual void Start () {
		PlayerCar = GameObject.FindWithTag("Player");
		SpeedValue = PlayerPrefs.GetInt(myCarIndex.ToString() + "Speed");
		AccelValue = PlayerPrefs.GetInt(myCarIndex.ToString() + "Accel");
		
		// For example, a default of 10 and a saved 13 adds 3; a saved value at or below the
		// default, including the 0 returned for a missing key, changes nothing.
		if(defaultSpeedValue < SpeedValue)
		{
			int addedSpeed = SpeedValue - defaultSpeedValue;
			PlayerCar.GetComponent<CarController>().maxSpeed = PlayerCar.GetComponent<CarController>().maxSpeed + addedSpeed;
		}
		if(defaultTorqueVaule < AccelValue)
		{
			int addedTorque = AccelValue - defaultTorqueVaule;
			PlayerCar.GetComponent<CarController>().maxTorque = PlayerCar.GetComponent<CarController>().maxTorque + addedTorque;
		}
	}

	public virtual void Main () {
	}
}
