/*
 * Sets the attached rigidbody's drag every frame: 2 when its speed is below 0.05, otherwise 0. A
 * nearly stopped body therefore settles, while a pushed one moves freely.
 */
using UnityEngine;
using System.Collections;

public class things : MonoBehaviour {

	[HideInInspector]
	public  bool ChangeOnce = true;
	[HideInInspector]
	public bool once = true;


	public Transform levelObjects;
	// Use this for initialization
	void Start () 
	{


	}


	// Update is called once per frame
	void Update () 
	{
		if(rigidbody.velocity.magnitude < 0.05)
		{
			rigidbody.drag = 2;

		}
		else
		{
			rigidbody.drag = 0;
		}
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "car")
		{
		}

	}


	IEnumerator Change()
	{
		yield return new WaitForSeconds(5);
		// Checking and clearing ChangeOnce lets the objective advance at most once, even if Change
		// runs more than once.
		if (ChangeOnce) 
		{
			ChangeOnce = false;
			levelObjects.GetComponent<Objectives> ().changeObjective ();
			CancelInvoke ();
		}
	}
}
