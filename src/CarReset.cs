/*
 * A UI button that asks the Player-tagged car to reset itself on click, then disables the button
 * for four seconds; Start applies the same lockout when the scene begins.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarReset : MonoBehaviour {

	private GameObject PlayerCar;

	public CarReset(){}
	
	public virtual void OnEnable () {
		PlayerCar = GameObject.FindWithTag("Player");
	}

	public virtual void Start () {
		StartCoroutine(ResetButton());
	}

	
	public virtual void OnClick () {
		PlayerCar .SendMessage("ResetCar");
		StartCoroutine(ResetButton());
	}

	
	public virtual IEnumerator ResetButton () {
		GetComponent<UIButton>().isEnabled = false;
		yield return new WaitForSeconds(4);
		GetComponent<UIButton>().isEnabled = true;
	}

	
	public virtual void Main () {
	}
}
