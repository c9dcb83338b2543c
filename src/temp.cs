/*
 * Switches between four camera views. Each of cam0 to cam3 activates only the matching child of
 * cam among its first four children. It also points the UIController on this GameObject at the
 * matching child of car.
 */
using UnityEngine;

public class temp : MonoBehaviour {
	public Transform cam;
	public Transform car;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// The method's digit selects the child of both cam and car. For example, cam2 activates cam
	/// child 2 and gives control to car child 2, so each transform needs at least four children.
	/// </summary>
	public void cam0(){
		transform.GetComponent<UIController>().controller = car.GetChild(0);
		cam.GetChild(0).gameObject.SetActive(true);
		cam.GetChild(1).gameObject.SetActive(false);
		cam.GetChild(2).gameObject.SetActive(false);
		cam.GetChild(3).gameObject.SetActive(false);

	}
	public void cam1(){
		transform.GetComponent<UIController>().controller = car.GetChild(1);
		cam.GetChild(0).gameObject.SetActive(false);
		cam.GetChild(1).gameObject.SetActive(true);
		cam.GetChild(2).gameObject.SetActive(false);
		cam.GetChild(3).gameObject.SetActive(false);

	}
	public void cam2(){
		transform.GetComponent<UIController>().controller = car.GetChild(2);
		cam.GetChild(0).gameObject.SetActive(false);
		cam.GetChild(1).gameObject.SetActive(false);
		cam.GetChild(2).gameObject.SetActive(true);
		cam.GetChild(3).gameObject.SetActive(false);
	}
	public void cam3(){
		transform.GetComponent<UIController>().controller = car.GetChild(3);
		cam.GetChild(0).gameObject.SetActive(false);
		cam.GetChild(1).gameObject.SetActive(false);
		cam.GetChild(2).gameObject.SetActive(false);
		cam.GetChild(3).gameObject.SetActive(true);
	}
}
