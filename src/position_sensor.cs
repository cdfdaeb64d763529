/*
 * Holds a positionnumber and, in the editor, draws a half-transparent red 0.3-unit cube raised
 * 0.15 above the object.
 */
using UnityEngine;

[System.Serializable]
public class position_sensor : MonoBehaviour {

	public int positionnumber;
	
	public position_sensor(){}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}

	
	public virtual void OnDrawGizmos () {
		Gizmos.color = new Color(1,0,0,0.5f);
		Gizmos.DrawCube( new Vector3(transform.position.x, transform.position.y + 0.15f, transform.position.z), new Vector3(0.3f,0.3f,0.3f) );
	}

	public virtual void Main () {
	}
}
