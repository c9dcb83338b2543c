using UnityEngine;

/// <summary>
/// The crane truck's crane: yRotation is its turn about y, applied to its transform every frame.
/// </summary>
public class craneController : MonoBehaviour {
	public float yRotation;

	void Update () {
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, yRotation, transform.localEulerAngles.z);
	}

	// Puts the crane back at rest.
	public void Reset(){
		yRotation = 0;
	}
}
