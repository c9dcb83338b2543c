using UnityEngine;

public class lineRender : MonoBehaviour {
	public Transform hook;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so the rope's two ends follow this object and the hook as they move.
		transform.GetComponent<LineRenderer>().SetPosition(0, transform.position);
		transform.GetComponent<LineRenderer>().SetPosition(1, hook.position);
	}
}
