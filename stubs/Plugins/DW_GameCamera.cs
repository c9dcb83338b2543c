// Stand-in for the water package's follow camera: each frame it looks at Target and backs off to
// MinDistance when nearer.
using UnityEngine;

public class DW_GameCamera : MonoBehaviour {
	public Transform Target;
	public float MinDistance;

	void LateUpdate() {
		if (Target == null) return;
		Vector3 offset = transform.position - Target.position;
		if (offset.magnitude < MinDistance) transform.position = Target.position + offset.normalized * MinDistance;
		transform.LookAt(Target);
	}
}
