/*
 * When a collider tagged "Player" enters this trigger, a coroutine waits two seconds. Unless
 * finishLevel is set, it then hands play from the ship to the vehicle controls. It zeroes stored
 * input values in PlayerPrefs, swaps the control objects and cameras, parks the ship at a pose
 * chosen by this object's name, and opens the matching bridge. It also gives physics to the
 * children of cars and moves them under thingParent or pakageParent. With finishLevel set it only
 * records a win. In Level1 the zone and a cnCam child are removed seven seconds later by Destroy;
 * in any other level the zone destroys itself at the end of wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class pickzone : MonoBehaviour
{
	/// <summary>
	/// The branch for shipPlaceN enables the child at index N-1, so shipPlace1 opens child 0 and
	/// shipPlace12 opens child 11.
	/// </summary>
	public Transform bridges;
	public Transform ship;
	public Transform shipCam;
	public Transform activeCam;
	public Transform cars;
	public Transform thingParent;
	public Transform pakageParent;
	/// <summary>
	/// When true, the trigger only writes the win result and changes nothing else in the scene.
	/// </summary>
	public bool finishLevel;
	public Transform steering;
	public Texture2D sterrShip;
	public Texture2D sterrCar;
	public Transform nextTrigger;
	/// <summary>
	/// Every entry here is hidden before any entry of ActiveControlles is shown, so an object
	/// listed in both arrays ends up active.
	/// </summary>
	public Transform[] deactiveControlles;
	public Transform[] ActiveControlles;
	public Transform cnCam;
	bool newobjective=true;
		// Use this for initialization
		void Start ()
		{
		}
	
	// Update is called once per frame
	void Update ()
	{
		}

		void OnTriggerEnter (Collider other)
		{
				// Every qualifying entry starts its own wait coroutine, so the sequence runs once
				// per entry.
				if (other.tag == "Player") {
						StartCoroutine (wait ());
				}
		}

		IEnumerator wait ()
		{
				// Nothing in the scene changes until two seconds after contact.
				yield return new WaitForSeconds (2.0f);
		if (!finishLevel) {
						nextTrigger.gameObject.SetActive (true);

					// The "vertical", "xaxis" and "yaxis" values are all set to zero before the
					// controls are swapped. PlayerPrefs keeps them across scenes for any script
					// that reads the same keys.
					PlayerPrefs.SetFloat ("vertical", 0f);
				// Only in Level1 is cnCam's child at index 19 shown and the Destroy coroutine
				// started. That is why the destroy at the end of wait skips Level1, which lets the
				// coroutine keep running until both objects are removed.
				if (Application.loadedLevelName == "Level1") {
					cnCam.GetChild (19).gameObject.SetActive (true);
					StartCoroutine("Destroy");
				}
						
				
						PlayerPrefs.SetFloat ("xaxis", 0f);
						PlayerPrefs.SetFloat ("yaxis", 0f);
						for (int i=0; i<deactiveControlles.Length; i++) {
								deactiveControlles [i].gameObject.SetActive (false);
						}
						// The name must match "LifterCam" exactly to store "lifter"; any other
						// camera name stores "truck".
						if (activeCam.name == "LifterCam") {
								PlayerPrefs.SetString ("controls", "lifter");
						} else {
								PlayerPrefs.SetString ("controls", "truck");
						}
						for (int i=0; i<ActiveControlles.Length; i++) {
								ActiveControlles [i].gameObject.SetActive (true);
						}
						
						ship.GetChild (1).gameObject.SetActive (false);
						// Each branch sets a fixed pose for the ship, turns off shipCam, puts the
						// sterrCar texture on the steering Rotation, enables activeCam and opens
						// one bridge. For example, shipPlace3 gives a yaw of 144 degrees and opens
						// bridge child 2. If the name matches no branch, the ship and cameras stay
						// as they are, but the cars handling below still runs.
						if (transform.name == "shipPlace1") {
								ship.position = new Vector3 (-4001.9f, 218.1f, 976.3f);
								ship.eulerAngles = new Vector3 (0f, 90f, 0f);
								// A kinematic body is not moved by physics, so the ship holds the
								// pose just set.
								ship.rigidbody.isKinematic = true;
								shipCam.gameObject.SetActive (false);
								steering.gameObject.GetComponent<Rotation> ().touchRectTexture = sterrCar;
								activeCam.gameObject.SetActive (true);
								bridges.GetChild (0).gameObject.SetActive (true);

					
						} else if (transform.name == "shipPlace2") {
								ship.position = new Vector3 (-3607.692f, 218.1f, 230.1392f);
								ship.eulerAngles = new Vector3 (0, 0f, 0f);
								ship.rigidbody.isKinematic = true;
								shipCam.gameObject.SetActive (false);
								steering.gameObject.GetComponent<Rotation> ().touchRectTexture = sterrCar;
								activeCam.gameObject.SetActive (true);
								bridges.GetChild (1).gameObject.SetActive (true);
				
						} else if (transform.name == "shipPlace3") {
								ship.position = new Vector3 (-2873.3f, 218.1f, -22.5f);
								ship.eulerAngles = new Vector3 (0, 144f, 0);
								ship.rigidbody.isKinematic = true;
								shipCam.gameObject.SetActive (false);
								steering.gameObject.GetComponent<Rotation> ().touchRectTexture = sterrCar;
								activeCam.gameObject.SetActive (true);
								bridges.GetChild (2).gameObject.SetActive (true);
				
						} else if (transform.name == "shipPlace4") {
								ship.position = new Vector3 (-2822.1f, 218.1f, 484.5f);
								ship.eulerAngles = new Vector3 (0, 90, 0f);
								ship.rigidbody.isKinematic = true;
								shipCam.gameObject.SetActive (false);
								steering.gameObject.GetComponent<Rotation> ().touchRectTexture = sterrCar;
								activeCam.gameObject.SetActive (true);
								bridges.GetChild (3).gameObject.SetActive (true);
				
						} else if (transform.name == "shipPlace5") {
								ship.position = new Vector3 (-4175.4f, 218.1f, 536.9f);
								ship.eulerAngles = new Vector3 (0, 270, 0f);
								ship.rigidbody.isKinematic = true;
								shipCam.gameObject.SetActive (false);
								steering.gameObject.GetComponent<Rotation> ().touchRectTexture = sterrCar;
								activeCam.gameObject.SetActive (true);
								bridges.GetChild (4).gameObject.SetActive (true);
				
						} else if (transform.name == "shipPlace6") {
								ship.position = new Vector3 (-3796.2f, 218.1f, -24.7f);
								ship.eulerAngles = new Vector3 (0, 180f, 0);
								ship.rigidbody.isKinematic = true;
								shipCam.gameObject.SetActive (false);
								steering.gameObject.GetComponent<Rotation> ().touchRectTexture = sterrCar;
								activeCam.gameObject.SetActive (true);
								bridges.GetChild (5).gameObject.SetActive (true);
				
						} else if (transform.name == "shipPlace7") {
								ship.position = new Vector3 (-4234.5f, 218.1f, 53.4f);
								ship.eulerAngles = new Vector3 (0, 220.760001f, 0f);
								ship.rigidbody.isKinematic = true;
								shipCam.gameObject.SetActive (false);
								steering.gameObject.GetComponent<Rotation> ().touchRectTexture = sterrCar;
								activeCam.gameObject.SetActive (true);
								bridges.GetChild (6).gameObject.SetActive (true);
				
						} else if (transform.name == "shipPlace8") {
								ship.position = new Vector3 (-4169.3f, 218.1f, 961.7f);
								ship.eulerAngles = new Vector3 (0, 270, 0f);
								ship.rigidbody.isKinematic = true;
								shipCam.gameObject.SetActive (false);
								steering.gameObject.GetComponent<Rotation> ().touchRectTexture = sterrCar;
								activeCam.gameObject.SetActive (true);
								bridges.GetChild (7).gameObject.SetActive (true);
				
						} else if (transform.name == "shipPlace9") {
								ship.position = new Vector3 (-3128.5f, 218.1f, 847);
								ship.eulerAngles = new Vector3 (0, 0f, 0);
								ship.rigidbody.isKinematic = true;
								shipCam.gameObject.SetActive (false);
								steering.gameObject.GetComponent<Rotation> ().touchRectTexture = sterrCar;
								activeCam.gameObject.SetActive (true);
								bridges.GetChild (8).gameObject.SetActive (true);
				
						} else if (transform.name == "shipPlace10") {
								ship.position = new Vector3 (-2882.1f, 218.1f, 847.1f);
								ship.eulerAngles = new Vector3 (0, 0f, 0);
								ship.rigidbody.isKinematic = true;
								shipCam.gameObject.SetActive (false);
								steering.gameObject.GetComponent<Rotation> ().touchRectTexture = sterrCar;
								activeCam.gameObject.SetActive (true);
								bridges.GetChild (9).gameObject.SetActive (true);
				
						} else if (transform.name == "shipPlace11") {
								ship.position = new Vector3 (-3291, 218.1f, -28f);
								ship.eulerAngles = new Vector3 (0, 180, 0f);
								ship.rigidbody.isKinematic = true;
								shipCam.gameObject.SetActive (false);
								steering.gameObject.GetComponent<Rotation> ().touchRectTexture = sterrCar;
								activeCam.gameObject.SetActive (true);
								bridges.GetChild (10).gameObject.SetActive (true);
				
						} else if (transform.name == "shipPlace12") {
								ship.position = new Vector3 (-3585, 218.1f, 819.1f);
								ship.eulerAngles = new Vector3 (0, 270, 0f);
								ship.rigidbody.isKinematic = true;
								shipCam.gameObject.SetActive (false);
								steering.gameObject.GetComponent<Rotation> ().touchRectTexture = sterrCar;
								activeCam.gameObject.SetActive (true);
								bridges.GetChild (11).gameObject.SetActive (true);
				
						}
						// In this first pass, children tagged "Things" get their colliders
						// enabled, including those on the grandchild at path 1/0. They also get a
						// new Rigidbody with continuous collision, an enabled things component,
						// and a Rigidbody on the grandchild at path 0/0. Every other child gets a
						// heavy body with a mass of 1500 and an angular drag of 15.
						for (int i=0; i<cars.childCount; i++) {
								if (cars.GetChild (i).tag == "Things") {
										BoxCollider[] box;
										box = cars.GetChild (i).transform.GetChild (1).transform.GetChild (0).gameObject.GetComponents<BoxCollider> ();
										foreach (BoxCollider boxCollider in box) {
												boxCollider.enabled = true;
										}
										
										cars.GetChild (i).gameObject.GetComponent<BoxCollider> ().enabled = true;
										cars.GetChild (i).gameObject.AddComponent<Rigidbody> ();
										// Continuous detection keeps a fast-moving body from
										// passing through thin colliders between physics steps.
										cars.GetChild (i).gameObject.GetComponent<Rigidbody> ().collisionDetectionMode = CollisionDetectionMode.Continuous;
										cars.GetChild (i).GetComponent<things> ().enabled = true;
										cars.GetChild (i).transform.GetChild (0).transform.GetChild (0).gameObject.AddComponent<Rigidbody> ();
								} else {
										cars.GetChild (i).gameObject.AddComponent<Rigidbody> ();
										cars.GetChild (i).rigidbody.mass = 1500;
										cars.GetChild (i).rigidbody.angularDrag = 15;
								}
						}
						// This loop runs backward because reparenting removes a child from cars
						// and shifts the later indices down. Going forward with three children,
						// moving index 0 would turn the old index 1 into index 0, and that child
						// would be skipped.
						for (int i=cars.childCount-1; i>=0; i--) {
								if (cars.GetChild (i).tag == "pakage") {
										// Layer 0 is Unity's Default layer.
										cars.GetChild (i).gameObject.layer = 0;
										
										cars.GetChild (i).parent = pakageParent;
										// A reparented transform becomes the last sibling, so the
										// last child of pakageParent is the package just moved.
										pakageParent.GetChild (pakageParent.childCount - 1).GetComponent<Animation> ().enabled = true;
								} else {
										
										cars.GetChild (i).parent = thingParent;
								}
						}
						// Destroying the GameObject also stops the coroutines running on it, so
						// Level1 leaves removal to Destroy.
						if (Application.loadedLevelName != "Level1"){
							Object.Destroy (this.gameObject);
				}
				} else {
			// On the finishing zone, only the "GameOver" key is written and the zone stays in the
			// scene.
			PlayerPrefs.SetString ("GameOver", "Win");
				}
		}

	/// <summary>
	/// Runs only in Level1. After seven seconds it removes cnCam's child at index 19 and then this
	/// zone.
	/// </summary>
	IEnumerator Destroy()
	{
		yield return new WaitForSeconds(7);
		Object.Destroy (cnCam.GetChild (19).gameObject);
		Object.Destroy (this.gameObject);	
	}
}
