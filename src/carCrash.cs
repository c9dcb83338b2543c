/*
 * Stores the crash outcome in PlayerPrefs under GameOver: reset on start, then, half a second
 * after touching a collider named Environment, pakage for objects tagged Things or pakage and
 * carcrash for anything else.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class carCrash : MonoBehaviour {

	public Transform crashEffect;

	void Start(){
		PlayerPrefs.SetString ("GameOver", "reset");
		StartCoroutine (waitt ());
	}
	void Update(){

	}

	void OnTriggerEnter(Collider other){ 
		// The crash effect shows at once, but the GameOver result is only written after the
		// coroutine's half-second delay.
		if (other.collider.name == "Environment") {
			StartCoroutine (wait());
			crashEffect.gameObject.SetActive(true); 
		}
	}
	IEnumerator wait(){
		yield return new WaitForSeconds(0.5f);
		if(transform.tag == "Things" || transform.tag == "pakage"){
			PlayerPrefs.SetString("GameOver","pakage"); 
		}else{
			PlayerPrefs.SetString("GameOver","carcrash");  
		}

	}

	IEnumerator waitt(){
		yield return new WaitForSeconds(8);
		if (transform.name == "forkLifter") {
			transform.position = new Vector3 (transform.position.x , transform.position.y +5, transform.position.z );
			transform.eulerAngles = new Vector3 (25,25,25);
		}
	}
}
