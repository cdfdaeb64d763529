/*
 * Follows the car along the children of the "_WayPoints" object in their hierarchy order and keeps
 * wayPoint set to the waypoint just behind the current target. ResetCar can be called by name
 * through SendMessage. It moves the car onto wayPoint and then refuses further resets for four
 * seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarResetAndWrongWay : MonoBehaviour {

	public GameObject waypointContainer;
	private Transform[] waypoints;
	private int currentWaypoint;
	
	public Transform wayPoint;
	
	public int myWayPoint;
	
	public float dist=5;
	
	private bool reset=true;	
	

	public CarResetAndWrongWay(){}
	
	public virtual void Start () {
		waypointContainer = GameObject.Find("_WayPoints");
		GetWaypoints();
	}
	
	public virtual void Update () {
		NavigateTowardsWaypoint();
	}

	public virtual void GetWaypoints () {
		
		Transform[] allTransforms = waypointContainer.GetComponentsInChildren<Transform>();
	    	// GetComponentsInChildren includes the container's own transform, so the array is one
	    	// shorter and the loop below skips that entry.
	    	waypoints = new Transform[allTransforms.Length - 1];  	
    	
    	 int wayPointCounter=0;
      foreach (Transform way in allTransforms) {
        	if (way != waypointContainer.transform) {
            waypoints[wayPointCounter] = way;
            wayPointCounter++;
        	}
    	}
    	

	}

	public virtual void NavigateTowardsWaypoint () {
		// The target is taken at the car's own height, so only the horizontal distance decides
		// whether it has been reached.
		Vector3 relativePoint = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].position.x, transform.position.y, waypoints[currentWaypoint].position.z));
		
		// The reset point is the waypoint already passed; at index 0 it falls back to the first
		// waypoint.
		if (currentWaypoint > 0)
		{
			wayPoint = waypoints[currentWaypoint - 1];
		}
		
		else
		{
			wayPoint = waypoints[currentWaypoint];
		}
		
		if (relativePoint.magnitude < dist)
		{
			currentWaypoint++;
			myWayPoint++;
			
			// The index wraps to 0 for the next lap, while myWayPoint keeps counting without
			// wrapping.
			if (currentWaypoint >= waypoints.Length)
			{
				currentWaypoint = 0;
			}
		}
	}

	public virtual void ResetCar () {
		if(reset)
		{
			transform.position= wayPoint.position;
			transform.rotation= wayPoint.rotation;
			// This flag blocks repeat teleports until the Reset coroutine sets it back after four
			// seconds.
			reset=false;
			StartCoroutine(Reset());
		}
		
	}

	public virtual IEnumerator Reset () {
		yield return new WaitForSeconds(4);
		reset = true;
	}

	
	public virtual void Main () {
	}
}
