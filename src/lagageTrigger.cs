using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class lagageTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){ 
		if (other.collider.tag == "Things") { 
			// Things entering this zone are frozen in place, with gravity and physics turned off.
			other.transform.rigidbody.useGravity = false;
			other.transform.rigidbody.isKinematic = true; 

		}
	}
	/// <summary>
	/// Removes the parent object after 5 seconds.
	/// </summary>
	IEnumerator Destroy(){
		yield return new WaitForSeconds(5);
		Destroy (transform.parent.gameObject); 
	}
}
