/*
 * Keeps the arrow on whichever vehicle's camera is active by copying a marker child's position and
 * scale. changeObjective aims the arrow at the next objective in array order.
 */
using UnityEngine;

public class Objectives : MonoBehaviour {

	public Transform[] objectives;
	public Transform lifterCam;
	public Transform truckCam ;
	public Transform lifter;
	public Transform truck;
	public Transform arrow;
	private int count;
	private int maxCount;
	// Use this for initialization
	void Start () {
		maxCount = objectives.Length;
	}
	
	// Update is called once per frame
	void Update () {
		if(lifterCam.gameObject.activeInHierarchy){
			this.arrow.parent = lifter;
			this.arrow.position = lifter.GetChild(2).transform.position;
			this.arrow.localScale = lifter.GetChild(2).transform.localScale;
		}
		else if(truckCam.gameObject.activeInHierarchy){
			this.arrow.parent = truck;
			this.arrow.position = truck.GetChild(0).transform.position;
			this.arrow.localScale = truck.GetChild(0).transform.localScale;
		}
	}

	public void changeObjective(){
		// Once every objective has been assigned, further calls do nothing.
		if(count<maxCount){
			arrow.GetComponent<arrow>().goal=objectives[count];
			count++;
		}
	}
}
