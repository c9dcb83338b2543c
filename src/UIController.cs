using UnityEngine;

/// <summary>
/// Steering buttons: controller is the vehicle they drive, and each OnPointerUp_ releases the
/// direction held by its button.
/// </summary>
public class UIController : MonoBehaviour {
	public Transform controller;
	bool left;
	bool right;

	public void OnPointerUp_Left(){
		left = false;
	}
	public void OnPointerUp_Right(){
		right = false;
	}
}
