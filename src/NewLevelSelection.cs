/*
 * Spaces the children of levels evenly on a circle around this object. Each frame it spins the
 * ring by the "xaxis" PlayerPrefs value and turns every level toward the camera. Start zeroes
 * xaxis and resets ang before placing the levels.
 */
using UnityEngine;

public class NewLevelSelection : MonoBehaviour {

	public Transform levels ;
	public float radius ;
	public Transform camera;
	private static float ang;
	float yRotation;
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetFloat("xaxis",0);
		ang = 360;
		levels.parent = transform;
		Vector3 center = transform.position;
		for(int i=0;i<levels.childCount;i++)
		{
			Vector3 pos = NextCirclePoint(center, radius );
			levels.GetChild(i).transform.position =  pos;
			levels.GetChild(i).transform.eulerAngles = new Vector3(0,180,0);
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		// xaxis acts as degrees added per frame.
		yRotation += PlayerPrefs.GetFloat("xaxis");
		transform.eulerAngles = new Vector3(0, yRotation, 0);
		for(int i=0;i<levels.childCount;i++)
		{
			levels.GetChild(i).LookAt(camera);
			// Each level is turned half way round about y after LookAt.
			levels.GetChild(i).transform.eulerAngles = new Vector3(levels.GetChild(i).transform.eulerAngles.x,levels.GetChild(i).transform.eulerAngles.y+180,levels.GetChild(i).transform.eulerAngles.z);
		}
		
	}
	
	Vector3 NextCirclePoint ( Vector3 center ,   float  radius) {
		// The step uses integer division. For 4 levels it is 90, placing them at 270, 180, 90 and
		// 0 degrees.
		ang -= 360/levels.childCount;
		Vector3 pos;
		pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
		pos.y = center.y;
		pos.z = center.z + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
		return pos;
	}
}
