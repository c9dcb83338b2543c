using UnityEngine;

public class arrow : MonoBehaviour {
	public Transform goal;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// LateUpdate runs after the arrow's parent has moved this frame, so aiming uses the final
		// position.
		this.transform.LookAt(goal);
	}
}
