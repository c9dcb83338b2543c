/*
 * Runs a handoff step when the object named by triggerFor stays inside this trigger for two
 * seconds: entering schedules wait through Invoke and leaving cancels it. Unless this trigger's
 * grandparent is named Final Destinations, wait parents that object under the player's third child
 * and strips its physics. It then either advances to nextObject or, when nextObject is null,
 * stores Win under GameOver. Advancing switches the active view, the controls mode in PlayerPrefs
 * and the active control sets, depending on nextObject's name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class carTrigger : MonoBehaviour {

	public Transform player;
	public Transform lifter;
	public Transform truck;
	 
	public Transform[] carCams;
	public Transform bridges;
	public Transform steering;
	public Texture2D sterrShip;
	public Texture2D sterrCar;

	public Transform triggerFor;
	public Transform nextObject;
	public Transform nextTrigger;
	/// <summary>
	/// Cleared before changeObjective is called and set again by AllowNewObjective five seconds
	/// later, so repeated handoffs inside that window advance the objective only once.
	/// </summary>
	bool newobjective = true;

	public Transform[] activeControls;
	public Transform[] deactiveControls;

	public Transform destinations;


	public Transform cnCam;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.name == triggerFor.name){
			// Matches by name, so any collider sharing triggerFor's name also starts the
			// two-second countdown.
			Invoke ("wait",2.0f);
		}
	}
	void OnTriggerExit(Collider other){
		if(other.name == triggerFor.name){
			CancelInvoke ("wait");
		}
	}

	void wait(){
		if (transform.parent.parent.name == "Final Destinations") {
		}else {
			if (triggerFor.tag == "Things") {

				triggerFor.GetComponent<things> ().enabled = false;
				// Cargo tagged Things rides with the player from here; its colliders and
				// rigidbodies are disabled or removed so physics no longer moves it separately.
				triggerFor.parent = player.GetChild (2).transform;
				triggerFor.GetComponent<BoxCollider> ().enabled = false;
				Destroy (triggerFor.rigidbody);
				Destroy (triggerFor.GetChild (0).transform.GetChild (0).GetComponent<Rigidbody> ());
				BoxCollider[] bc = triggerFor.GetChild (1).transform.GetChild (0).GetComponents<BoxCollider> ();  
				foreach (BoxCollider b in bc) {
					b.enabled = false;

				}
				// Sets the lifter's testing.ChangeOnce flag; the other branch sets the hook's
				// HookModified.changeOnce flag instead.
				lifter.GetComponent<testing> ().ChangeOnce = true;

			} else { 
				triggerFor.GetComponent<Animation> ().enabled = false;     
				triggerFor.parent = player.GetChild (2).transform;  
				GameObject.Find ("hook").GetComponent<HookModified> ().changeOnce = true;
				// Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts no longer hit the
				// attached object.
				triggerFor.gameObject.layer = 2;
				Destroy (triggerFor.rigidbody);
			}
			if (nextObject != null) {
				for (int i = 0; i < carCams.Length; i++) { 
					carCams [i].gameObject.SetActive (false);
				}   
				nextObject.gameObject.SetActive (true);
				if (nextTrigger != null) {
					nextTrigger.gameObject.SetActive (true);
				}
				if (newobjective) {
				   
					newobjective = false;
					GameObject.Find ("levelObjects").GetComponent<Objectives> ().changeObjective ();
					StartCoroutine (AllowNewObjective ());
				}        
				 
				//turn on / off control
				if (nextObject.name == "Truck Camera") { 
					PlayerPrefs.SetString ("controls", "truck");  

					// In Level1 the twentieth child of cnCam is shown, and the Destroy coroutine
					// removes it after seven seconds and also hides this trigger's parent.
					if (Application.loadedLevelName == "Level1") {
						cnCam.GetChild (19).gameObject.SetActive (true);
						StartCoroutine (Destroy ());

					}
					// Moves the lifter back to the forkSpawner position when control passes to the
					// truck.
					lifter.position = GameObject.Find ("forkSpawner").transform.position; 
					for (int i = 0; i < activeControls.Length; i++) { 
						activeControls [i].gameObject.SetActive (true);
					}
					for (int i = 0; i < deactiveControls.Length; i++) { 
						deactiveControls [i].gameObject.SetActive (false); 
					}

				}

				if (nextObject.name == "LifterCam") {
					PlayerPrefs.SetString ("controls", "lifter");
					GameObject.Find("UIController").GetComponent<UIController>().OnPointerUp_Left(); 
					GameObject.Find("UIController").GetComponent<UIController>().OnPointerUp_Right(); 
					if (Application.loadedLevelName == "Level1") {
						cnCam.GetChild (19).gameObject.SetActive (true);
						StartCoroutine (Destroy ());

					}   
					for (int i = 0; i < activeControls.Length; i++) { 
						activeControls [i].gameObject.SetActive (true);
					}
					for (int i = 0; i < deactiveControls.Length; i++) { 
						deactiveControls [i].gameObject.SetActive (false); 
					}

				}
				//spawn in plane
				if (nextObject.name == "Main Camera") { 
					GameObject.Find("pivot").GetComponent<sliderScript>().OnPointerUp_Up();  
					GameObject.Find("pivot").GetComponent<sliderScript>().OnPointerUp_Down();
					GameObject.Find("UIController").GetComponent<UIController>().OnPointerUp_Left(); 
					GameObject.Find("UIController").GetComponent<UIController>().OnPointerUp_Right(); 
					lifter.position = GameObject.Find ("forkSpawner").transform.position;
					player.GetChild (1).gameObject.SetActive (true);
					truck.position = GameObject.Find ("truckSpawner").transform.position;
					// Puts the crane on the truck's second child back to its starting state: yaw
					// cleared, rotations and nested local positions set to fixed values.
					truck.GetChild (1).transform.GetChild (0).gameObject.GetComponent<craneController> ().Reset ();
					truck.GetChild (1).transform.GetChild (0).gameObject.GetComponent<craneController> ().yRotation = 0;
					truck.GetChild (1).transform.GetChild (0).localEulerAngles = new Vector3 (0, 0, 0); 
					truck.GetChild (1).transform.GetChild (0).transform.GetChild (0).localEulerAngles = new Vector3 (345.4172f, 357.2294f, -0.0001149884f);
					truck.GetChild (1).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).localPosition = new Vector3 (0.21f, 0.63f, 7);
					truck.GetChild (1).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).localPosition = new Vector3 (0, 0, 0); 

					if (Application.loadedLevelName == "Level1") {
						cnCam.GetChild (19).gameObject.SetActive (true);
						StartCoroutine (Destroy ());

					}
					PlayerPrefs.SetFloat ("xaxis", 0); 
					PlayerPrefs.SetFloat ("yaxis", 0);
					PlayerPrefs.SetString ("controls", "ship");
					for (int i = 0; i < activeControls.Length; i++) {    
						activeControls [i].gameObject.SetActive (true);
					}
					for (int i = 0; i < deactiveControls.Length; i++) {  
						deactiveControls [i].gameObject.SetActive (false);
					}

					// Points the player's arrow at nextTrigger and lets physics move the player
					// again.
					player.GetChild (1).GetComponent<arrow> ().goal = nextTrigger;  
					player.rigidbody.isKinematic = false;
					steering.gameObject.GetComponent<Rotation>().touchRectTexture = sterrShip;
					for (int i = 0; i < bridges.childCount; i++) {
						bridges.GetChild (i).gameObject.SetActive (false);   
					}
					GameObject.Find ("CNControlCamera").GetComponent<touchrace>().play = true;

				}
				// Outside Level1 this trigger's parent is hidden at once; in Level1 that happens
				// only through the Destroy coroutine.
				if(Application.loadedLevelName != "Level1"){ 
					transform.parent.gameObject.SetActive (false);
				}
													   
			} else {  
				
				// With no next object this was the last handoff, so the level is marked as won.
				PlayerPrefs.SetString ("GameOver", "Win");

			}
		}
	}


		
	
	IEnumerator Destroy(){
		yield return new WaitForSeconds(7);
		Destroy (cnCam.GetChild (19).gameObject); 
		transform.parent.gameObject.SetActive (false);
	}
	IEnumerator AllowNewObjective(){
		yield return new WaitForSeconds(5);
		newobjective = true;

	}

}
