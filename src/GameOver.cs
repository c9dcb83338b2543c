/*
 * Runs the end-of-level screen by reading the saved "GameOver" string from PlayerPrefs every
 * frame. For the values TimeUp, Crash, carcrash, pakage and Win, it hides the driving controls and
 * shows the matching dialog. The flag field limits the interstitial ad, the GameOverAdd panel and
 * the vehicle shutdown to the first frame that sees a result; the hiding and dialog activation
 * repeat on every frame. Touches are raycast through Camra onto tagged sprite buttons. These dim
 * on press and act on release by starting a five-second coroutine that reloads this scene, loads
 * Main or loads the next level. On a win, Unlock advances the saved UnlockedLevel and shows
 * successDialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
	
	
	/// <summary>
	/// Camera that turns each touch position into a ray; it must be assigned or the touch loop
	/// throws.
	/// </summary>
	public Camera Camra;
	
	/// <summary>
	/// Shared raycast result, overwritten by every touch in the loop, so it only ever describes the
	/// current touch.
	/// </summary>
	RaycastHit hit;
	
	Ray myRay;
	public Touch touch;
	
	public Transform crashedDialog;
	public Transform timeUpDialog;
	public Transform vehicalDialog;
	public Transform pakageDialog;
	public Transform rateDialog;
	public Transform successDialog;

	public Transform canvas;
	public Transform carCrash;
	/// <summary>
	/// Stays true until the first frame that handles a result; clearing it makes the ad, the
	/// GameOverAdd panel and the scene lookups below run once.
	/// </summary>
	bool flag=true;
	
	void Awake()
	{

	
	}
	void OnEnable ()
	{

		
	
		
	}
	
	void Start () {
	
	
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// The string is compared exactly, case included, so "Crash" and "carcrash" are separate
		// results; any other value skips all branches and only the touch loop runs.
		if(PlayerPrefs.GetString("GameOver")=="TimeUp")
		{
			// Checked before flag is cleared later in this same frame, so the ad is requested on
			// only one frame and only on Android.
			if(flag && Application.platform == RuntimePlatform.Android)
			{
				AdMediator.showInterstitial();
			}
			


			// HUD children are looked up by name under this object; if one is renamed, FindChild
			// returns null and the SetActive call throws.
			transform.FindChild("Race").gameObject.SetActive(false);
			transform.FindChild("Break").gameObject.SetActive(false);
			transform.FindChild("Ship-Wheel-icon").gameObject.SetActive(false);
			transform.FindChild("replayButton").gameObject.SetActive(false);
			transform.FindChild("pauseButton").gameObject.SetActive(false);
			transform.FindChild("TIME BAR-01").gameObject.SetActive(false);
			transform.FindChild("CNThrowableTouchpad").gameObject.SetActive(false);
			transform.FindChild("CNJoystick").gameObject.SetActive(false);
			canvas.gameObject.SetActive(false);

			if(flag)
			{

				flag=false;

				GameObject.Find("GameOverAdd").transform.GetChild(0).gameObject.SetActive(true);

				// GameObject.Find only returns active objects, so after these are deactivated a
				// second lookup would return null; running them under flag avoids that.
				GameObject.Find("player").SetActive(false);
				GameObject.Find("forkLifter").SetActive(false);
				GameObject.Find("craneTruck").SetActive(false);

			}
			
			
			
			timeUpDialog.gameObject.SetActive(true);
			// Called on every frame while the result holds, not just once, because it sits outside
			// the flag block.
			GoogleAnalyticsV4.instance.LogScreen("TimeUp = "+PlayerPrefs.GetInt("Level"));
			
		}
		
		
		else if(PlayerPrefs.GetString("GameOver")=="Crash")
		{

			if(flag && Application.platform == RuntimePlatform.Android)
			{
				AdMediator.showInterstitial();
			}
			
			
			transform.FindChild("Race").gameObject.SetActive(false);
			transform.FindChild("Break").gameObject.SetActive(false);
			transform.FindChild("Ship-Wheel-icon").gameObject.SetActive(false);
			transform.FindChild("replayButton").gameObject.SetActive(false);
			transform.FindChild("pauseButton").gameObject.SetActive(false);
			transform.FindChild("TIME BAR-01").gameObject.SetActive(false);
			transform.FindChild("CNThrowableTouchpad").gameObject.SetActive(false);
			transform.FindChild("CNJoystick").gameObject.SetActive(false);
			canvas.gameObject.SetActive(false);

			if(flag)
			{

				flag=false;

				GameObject.Find("GameOverAdd").transform.GetChild(0).gameObject.SetActive(true);

				GameObject.Find("player").SetActive(false);
				GameObject.Find("forkLifter").SetActive(false);
				GameObject.Find("craneTruck").SetActive(false);

			}



			
			crashedDialog.gameObject.SetActive(true);
			GoogleAnalyticsV4.instance.LogScreen("Crash = "+PlayerPrefs.GetInt("Level"));
			
		}
		else if(PlayerPrefs.GetString("GameOver")=="carcrash")
		{

			if(flag && Application.platform == RuntimePlatform.Android)
			{
				AdMediator.showInterstitial();
			}
			
			
			transform.FindChild("Race").gameObject.SetActive(false);
			transform.FindChild("Break").gameObject.SetActive(false);
			transform.FindChild("Ship-Wheel-icon").gameObject.SetActive(false);
			transform.FindChild("replayButton").gameObject.SetActive(false);
			transform.FindChild("pauseButton").gameObject.SetActive(false);
			transform.FindChild("TIME BAR-01").gameObject.SetActive(false);
			transform.FindChild("CNThrowableTouchpad").gameObject.SetActive(false);
			transform.FindChild("CNJoystick").gameObject.SetActive(false);
			canvas.gameObject.SetActive(false);


			if(flag)
			{

				flag=false;

				GameObject.Find("GameOverAdd").transform.GetChild(0).gameObject.SetActive(true);

				GameObject.Find("player").SetActive(false);
				GameObject.Find("forkLifter").SetActive(false);
				GameObject.Find("craneTruck").SetActive(false);

			}


			// The carcrash and pakage results also show carCrash, along with their own dialog.
			carCrash.gameObject.SetActive(true);
			vehicalDialog.gameObject.SetActive(true);

			GoogleAnalyticsV4.instance.LogScreen("carcrash = "+PlayerPrefs.GetInt("Level"));
			
		}
		
		else if(PlayerPrefs.GetString("GameOver")=="pakage")
		{
			

			if(flag && Application.platform == RuntimePlatform.Android)
			{
				AdMediator.showInterstitial();
			}
			
			

			transform.FindChild("Race").gameObject.SetActive(false);
			transform.FindChild("Break").gameObject.SetActive(false);
			transform.FindChild("Ship-Wheel-icon").gameObject.SetActive(false);
			transform.FindChild("replayButton").gameObject.SetActive(false);
			transform.FindChild("pauseButton").gameObject.SetActive(false);
			transform.FindChild("TIME BAR-01").gameObject.SetActive(false);
			transform.FindChild("CNThrowableTouchpad").gameObject.SetActive(false);
			transform.FindChild("CNJoystick").gameObject.SetActive(false);
			canvas.gameObject.SetActive(false);


			if(flag)
			{

				flag=false;

				GameObject.Find("GameOverAdd").transform.GetChild(0).gameObject.SetActive(true);

				GameObject.Find("player").SetActive(false);
				GameObject.Find("forkLifter").SetActive(false);
				GameObject.Find("craneTruck").SetActive(false);

			}


			carCrash.gameObject.SetActive(true);
			pakageDialog.gameObject.SetActive(true);

			GoogleAnalyticsV4.instance.LogScreen("pakage = "+PlayerPrefs.GetInt("Level"));
			
		}
		
		
		else if(PlayerPrefs.GetString("GameOver")=="Win")
		{
			// Written on every frame of a win, outside the flag block.
			PlayerPrefs.SetInt("ACU",1);
			GoogleAnalyticsV4.instance.LogScreen("LevelComplete = "+PlayerPrefs.GetInt("Level"));

			if(flag && Application.platform == RuntimePlatform.Android)
			{
				AdMediator.showInterstitial();
			}

			
			if(flag)
			{
				
				flag=false;
				
				GameObject.Find("GameOverAdd").transform.GetChild(0).gameObject.SetActive(true);

				// Unlock runs inside the flag block, so the saved level is advanced only once per
				// win, even though this branch repeats every frame.
				Unlock();
				// Counts wins in a cycle of three, e.g. stored 2 becomes 3, which resets it to 0.
				// NewCB is set to 1 only on a win that does not close a cycle and only while NewCB
				// is still 0.
				PlayerPrefs.SetInt("CBGameOver", PlayerPrefs.GetInt("CBGameOver") + 1);
				
				if (PlayerPrefs.GetInt("CBGameOver") == 3)
				{
					PlayerPrefs.SetInt("CBGameOver",0);

				}
				else if (PlayerPrefs.GetInt("NewCB") == 0)
				{
					PlayerPrefs.SetInt("NewCB",1);

				}
				
			}
			
			
			transform.FindChild("Race").gameObject.SetActive(false);
			transform.FindChild("Break").gameObject.SetActive(false);
			transform.FindChild("Ship-Wheel-icon").gameObject.SetActive(false);
			transform.FindChild("replayButton").gameObject.SetActive(false);

			transform.FindChild("pauseButton").gameObject.SetActive(false);
			transform.FindChild("TIME BAR-01").gameObject.SetActive(false);

			transform.FindChild("CNThrowableTouchpad").gameObject.SetActive(false);
			transform.FindChild("CNJoystick").gameObject.SetActive(false);
			canvas.gameObject.SetActive(false);

		}
		// Each active touch is handled on its own; a touch whose ray hits no collider is ignored.
		for (int i = 0; i < Input.touchCount; i++)
		{
			touch = Input.GetTouch(i);
			myRay = Camra.ScreenPointToRay(touch.position);

			if( Physics.Raycast(myRay, out hit) ) 
			{

				// On press, a tagged button is dimmed to 30 percent alpha as feedback.
				if(Input.GetTouch(i).phase == TouchPhase.Began)
				{
					if(hit.collider.transform.tag == "Replay")
					{
						hit.collider.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.3f);
					}
					
					if(hit.collider.transform.tag == "Menu")
					{
						hit.collider.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.3f);
						
					}
					if(hit.collider.transform.tag == "Next")
					{
						hit.collider.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.3f);
					}
					
				}
				
				// Dragging restores full alpha, so a moved finger cancels the pressed look but
				// still acts if it lifts on a button.
				if(Input.GetTouch(i).phase == TouchPhase.Moved)
				{
					if(hit.collider.transform.tag == "Replay")
					{
						hit.collider.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
					}
					if(hit.collider.transform.tag == "Menu")
					{
						hit.collider.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
					}
					if(hit.collider.transform.tag == "Next")
					{
						hit.collider.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
					}
					
				}
				// Action happens on release. Canceled counts like Ended, so an interrupted touch
				// over a button still triggers it.
				if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
				{
					hit.collider.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
					
					
					
					
					
					if(hit.collider.transform.tag == "Replay")
					{
						
						// The child at index 17 of this object is activated before each delayed
						// scene load; the index depends on the child order in the hierarchy.
						transform.GetChild(17).gameObject.SetActive(true);
						hit.collider.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
						StartCoroutine("wait");
					}
					
					
					
					if(hit.collider.transform.tag == "Menu")
					{
						transform.GetChild(17).gameObject.SetActive(true);
						hit.collider.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
						StartCoroutine("waitt");
					}
					
					if(hit.collider.transform.tag == "Next")
					{
						transform.GetChild(17).gameObject.SetActive(true);
						
						
						// Level is incremented before waittt reads it, so finishing Level 4 loads
						// scene "Level5" five seconds later.
						PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level") + 1);
						
						hit.collider.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
						StartCoroutine("waittt");
						// Sets the AdColony key to 1 the first time Next is used while it is 0;
						// later presses leave it unchanged.
						if (PlayerPrefs.GetInt("AdColony") == 0)
						{

							PlayerPrefs.SetInt("AdColony",1);
						}



					}

					if(hit.collider.transform.tag == "rateUs")
					{
						


						// Opens the store page; unlike the other buttons, no delay or overlay is
						// involved.
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.garvaren.CargoShipTransporter.CraneOperator");

					}
					
				}
				
			}
		}
	}
	// It will unlock the next level when user wins the game
	
	void Unlock()
	{
		// Only a win on the newest unlocked level advances it, capped at 20. For example,
		// UnlockedLevel 5 and Level 5 give 6, while replaying Level 3 changes nothing.
		if(PlayerPrefs.GetInt("UnlockedLevel") == (PlayerPrefs.GetInt("Level")) && PlayerPrefs.GetInt("UnlockedLevel") <=19)
		{
			PlayerPrefs.SetInt("UnlockedLevel",PlayerPrefs.GetInt("UnlockedLevel") +1);
			
		}
		
		print (PlayerPrefs.GetInt("UnlockedLevel"));
		
		
		// On the last level, successDialog's third child is hidden, since there is no following
		// level.
		if(PlayerPrefs.GetInt("Level") == 20)
		{
			successDialog.GetChild(2).gameObject.SetActive(false);
			
		}
		
		
		// Flushes the new unlock to disk immediately, so it survives even if the app closes before
		// the scene loads.
		PlayerPrefs.Save();


		successDialog.gameObject.SetActive(true);

		
			// Unlock handles the vehicle shutdown for wins; the other branches do it themselves.
			GameObject.Find("player").SetActive(false);
			GameObject.Find("forkLifter").SetActive(false);
			GameObject.Find("craneTruck").SetActive(false);
		
		
		
	}
	/// <summary>
	/// Reloads the current scene by index after the five-second delay, restarting the same level.
	/// </summary>
	IEnumerator wait()
	{
		yield return new WaitForSeconds(5);
		Application.LoadLevel(Application.loadedLevel);
		
	}
	
	
	
	
	IEnumerator waitt()
	{
		yield return new WaitForSeconds(5);
		Application.LoadLevel("Main");
		
	}
	
	
	IEnumerator waittt()
	{
		yield return new WaitForSeconds(5);
		// Builds the scene name from the already incremented Level, e.g. 7 gives "Level7".
		Application.LoadLevel("Level" + PlayerPrefs.GetInt("Level"));
		
	}
	
}
