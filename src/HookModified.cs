/*
 * Drives a crane hook that lowers and rises each time CarryObject is called, grabbing a package it
 * touches and dropping it on a later descent. Every frame a straight-down raycast is stored in
 * hit, which both highlights a package below and gives CarryObject the depth to lower to.
 * OnTriggerEnter welds a touched package to the hook with a FixedJoint while nothing is held. At
 * the bottom of the next descent with havePakage set, the joint is removed and the package's
 * physics restored. On the way back up, the hook resets its pose, camera and hidden objects, and
 * locks the hook button for three seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HookModified : MonoBehaviour {
	RaycastHit hit;
	public Transform craneCamera;
	private bool movedown = true;
	public Transform[] hookDisable;
	private bool carry = false; 
	private float caryrange;
	private bool cargoAnime = true;
	public Transform tragetOld;
	public bool havePakage = false;
	[HideInInspector]
	public bool changeOnce = true;
	private Collider heldPakage = null;
	private bool pakageDeliver = false;
	private GameObject animatedPakage = null;
	public Button hook;
	public Transform levelObj;
// Use this for initialization
	void Start () {
	}
	
// Update is called once per frame
	void Update () {
		transform.eulerAngles = new Vector3(3.567487f,89.84431f,-8.147983e-05f);
		// The motion below only advances in frames where the ray hits something within 500 units.
		if (Physics.Raycast (transform.position, Vector3.down,out hit,500.0f)) {

			// Packages are animated only between cycles, because cargoAnime is false from
			// CarryObject until the hook returns. When the ray leaves a package, the last animated
			// one is switched off.
			if(cargoAnime==true&&(hit.transform).tag=="pakage"){
				animatedPakage = hit.transform.gameObject;
				hit.transform.GetComponent<Animation>().enabled = true;
				
			}
			else if(animatedPakage!=null){
				animatedPakage.GetComponent<Animation>().enabled = false;					
			}

			if(carry==true){
				if(movedown==true){
					// The hook descends at 1.5 units per second until the absolute local y reaches
					// caryrange.
					if(Mathf.Abs(transform.localPosition.y) < caryrange){
						transform.Translate(Vector3.down * Time.deltaTime * 1.5f);
					}
					else{
						// A package held from an earlier cycle is released here. pakageDeliver
						// defers clearing the held reference until the hook is back up.
						if(havePakage==true){
							Destroy(gameObject.GetComponent<FixedJoint>());
							heldPakage.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
							heldPakage.rigidbody.useGravity = true;	
							heldPakage.gameObject.rigidbody.drag = 1.0f;
							heldPakage.gameObject.rigidbody.angularDrag = 15.0f;
							heldPakage.gameObject.rigidbody.mass = 1500.0f;
							heldPakage.gameObject.layer = 0;
							pakageDeliver =true;

						}
						movedown=false;
						// havePakage turns true only at the bottom, so the next CarryObject takes
						// its release branch.
						if(heldPakage!=null){
							havePakage = true;			
						}
					}
				}		
				else{
					// The hook rises until local y reaches -1.
					if(transform.localPosition.y<-1.0f){
						transform.Translate(Vector3.up * Time.deltaTime * 1.5f);
				}
				else{
					transform.localPosition = new Vector3(0.01352432f,-0.369123f,4.64408f);
					carry = false;
					movedown=true;
					audio.Stop();
					craneCamera.GetComponent<DW_GameCamera>().Target = tragetOld;
					craneCamera.GetComponent<DW_GameCamera>().MinDistance = 20.0f;
					if(pakageDeliver==true){
						heldPakage=null;
						havePakage = false;
						pakageDeliver = false;
					}

					for(int i = 0;i<hookDisable.Length;i++){
						hookDisable[i].gameObject.SetActive(true);
					}
					cargoAnime = true;
				// button() re-enables the hook after 3 seconds.
				hook.enabled = false;
				StartCoroutine(button());
				}
			}
			}
		}
	}
	IEnumerator button ()  {	
		yield return new WaitForSeconds (3.0f);
		hook.enabled = true;
	}
	void OnTriggerEnter(Collider other){
		if(other.transform.tag=="pakage"){
			// Physics changes, the joint and the held reference are applied only when nothing is
			// held; the first grab also advances the objective once.
			if(heldPakage==null){
				other.gameObject.rigidbody.useGravity = false;
				other.gameObject.rigidbody.drag = 0.0f;
				other.gameObject.rigidbody.angularDrag = 0.0f;
				other.gameObject.rigidbody.mass = 0.1f;
				gameObject.AddComponent<FixedJoint>().connectedBody = other.rigidbody;
				if(changeOnce==true){
					levelObj.GetComponent<Objectives>().changeObjective();
					changeOnce = false;
				}
				other.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
				// Layer 2 is Unity's Ignore Raycast layer, so the downward ray passes through the
				// held package.
				other.gameObject.layer = 2;
				heldPakage = other;
			}
		}
	}

	/// <summary>
	/// caryrange is the current absolute local y plus the ray distance, less a clearance. For
	/// example, with y at -1 and a package 10 below, the result is 1 + 10 - 0.8 = 10.2. When
	/// holding a package, the hook only drops 1.5 further, giving 2.5. Any other surface uses a
	/// clearance of 2.
	/// </summary>
	public void CarryObject(){
		cargoAnime = false;
		carry = true;
		audio.Play();
		if((hit.transform).tag=="pakage"){
			caryrange = Mathf.Abs(transform.localPosition.y) + hit.distance - 0.8f;		
		}
		else if(havePakage==true) {
			caryrange = Mathf.Abs(transform.localPosition.y) + 1.5f;
		}
		else{
			caryrange = Mathf.Abs(transform.localPosition.y) + hit.distance - 2.0f;
		}
		// During the cycle the camera follows the hook at close range and the hookDisable objects
		// are hidden.
		craneCamera.GetComponent<DW_GameCamera>().Target = transform;
		craneCamera.GetComponent<DW_GameCamera>().MinDistance = 3.0f;
		for(int i = 0;i<hookDisable.Length;i++){
			hookDisable[i].gameObject.SetActive(false);
		}
	}
	IEnumerator wait ()  {	
		yield return new WaitForSeconds (1.0f);
		heldPakage.rigidbody.useGravity=false;		
	}

}
