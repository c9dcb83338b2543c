/*
 * Runs the level selection screen. Start seeds the saved unlock count, plays an animation on each
 * unlocked level tile and resets the scroll input. Update clamps and scrolls the level strip and
 * sends mouse presses and releases that hit colliders to the button handlers. Picking a tile saves
 * its one-based number under the "Level" key and either starts a five-second delayed load of that
 * level or shows the lock dialog. Back and Escape load Main after the same delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class LevelSelection : MonoBehaviour {
	
	
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject page1;
	public GameObject page2;
	public GameObject[] Levels;
	public TextMesh RaceLeftText;
	public GameObject backButton;
	public GameObject nextButton;
	public GameObject loading;
	public TextMesh earning;
	public int pageNo=0;
	public int levelNum =1;
	private int level_1_races_count= 5;
	private int level_2_races_count= 8;
	private int level_3_races_count= 12;
	private int level_4_races_count= 15;
	private int level_5_races_count= 20;
	RaycastHit hit;
	Ray myRay;
	/// <summary>
	/// Copy of UnlockedLevel read once in Start; every lock check compares the chosen level against
	/// it.
	/// </summary>
	private int unlockLevelNum;


	public GameObject lockDialog;
	public GameObject lockDialogOkButton;

	public Transform navi_Bars;
	public Transform levels;
	void Start () {
	
		GoogleAnalyticsV4.instance.LogScreen(Application.loadedLevelName);

        PlayerPrefs.SetFloat("xaxis",0);


		// GetInt returns 0 when the key is absent, so a first run starts with four levels
		// unlocked.
		if(PlayerPrefs.GetInt("UnlockedLevel") == 0)
		{
			PlayerPrefs.SetInt("UnlockedLevel",4);
			unlockLevelNum=PlayerPrefs.GetInt("UnlockedLevel");
		}
		else
		{
			unlockLevelNum=PlayerPrefs.GetInt("UnlockedLevel");
		}
		
		// Needs Levels to hold at least UnlockedLevel entries, otherwise indexing throws.
		for(int i=0;i < PlayerPrefs.GetInt ("UnlockedLevel"); i++)
		{
			Levels[i].transform.GetChild(0).animation.Play();
		}
		
		PlayerPrefs.SetInt("racer",0);
		pageNo=1;
		levelNum = 1;
		unlockLevels(unlockLevelNum);
		
		
	}
	
	void Update()
	{

		// These two checks keep the strip's x position between -111.2 and -1.9.
		if(levels.transform.localPosition.x <= -111.2f)
		{
			levels.transform.localPosition = new Vector3(-111.2f,levels.transform.localPosition.y,levels.transform.localPosition.z);
		}

		if(levels.transform.localPosition.x >= -1.9f)
		{
			levels.transform.localPosition = new Vector3(-1.9f,levels.transform.localPosition.y,levels.transform.localPosition.z);
		}

		if(levels.transform.localPosition.x >= -111.2f && levels.transform.localPosition.x <= -1.9f)
		{

			// Applied after clamping, so a frame can move past a bound, e.g. -1.9 plus xaxis 0.5
			// gives -1.4, until the next frame's clamp pulls it back. Start resets xaxis to 0.
			levels.transform.Translate(PlayerPrefs.GetFloat("xaxis"),0,0);
		}


		 // Requires a camera tagged MainCamera; a press that hits no collider does nothing.
		 myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(myRay,out hit)){
			
			if(Input.GetMouseButtonDown(0)){
				buttonDownFunction(hit);
			}
			if(Input.GetMouseButtonUp(0))
			{
				buttonUpExtraFunction(hit);
			}
			
			setButtons();
		}
		// GetKey is true on every frame the key is held, so each held frame starts another delayed
		// load of Main.
		if(Input.GetKey(KeyCode.Escape))
		{
			loading.SetActive(true);
			StartCoroutine("waitandplay1");
			
		}
	}
	IEnumerator waitandload()
	{
		yield return new WaitForSeconds(5);
		Application.LoadLevel("Level" + levelNum);
		
	}
	
	
	
	
	void buttonUpExtraFunction(RaycastHit mhit)
	{
		if(mhit.collider.gameObject == backButton.gameObject){
			
			loading.gameObject.SetActive(true);
			StartCoroutine("waitandplay1");
		}
		
		if(mhit.collider.gameObject == lockDialogOkButton.gameObject){
			lockDialog.SetActive(false);
		}
	}
	
	void buttonDownFunction(RaycastHit mhit)
	{
		for(int i=0;i<Levels.Length;i++)
		{
			
			
			// Tile index i maps to level i+1, e.g. Levels[2] is Level 3, which loads only if
			// unlockLevelNum is at least 3.
			if(mhit.collider.gameObject == Levels[i].gameObject){
				
				// Writes Level 1, which the next lines overwrite with the chosen level.
				setLevelDefault();
				levelNum = i+1;
				
				Debug.Log ("Level Number " + levelNum + " is Clicked ");
				
				PlayerPrefs.SetInt("Level",levelNum);
				
				if(unlockLevelNum >= levelNum){
					
					
					loading.SetActive(true);
					StartCoroutine("waitandload");
				}else{
					lockDialog.SetActive(true);
					lockDialog.transform.animation.Play(); 
				}
			}
			
			
		}
		if(mhit.collider.gameObject == leftButton.gameObject){
			
			
			pageNo = 1;
		}
		
		if(mhit.collider.gameObject == rightButton.gameObject){
			
			
			pageNo= 2;
		}
		
		if(mhit.collider.gameObject == lockDialogOkButton.gameObject){
			// Dismissing the lock dialog also hides the three sprites under RaceLeftText and
			// clears its text.
			RaceLeftText.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			RaceLeftText.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			RaceLeftText.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
			lockDialog.gameObject.SetActive(false);
			RaceLeftText.text = string.Empty;
			
		}
		
		
		
		
		if(mhit.collider.gameObject == backButton.gameObject){
			
			loading.gameObject.SetActive(true);
            StartCoroutine("waitandplay1");
			
		}
		
        
        // Uses the most recently chosen levelNum, which is 1 until a tile is pressed.
        if(mhit.collider.gameObject == nextButton.gameObject)
        {

			if(unlockLevelNum >= levelNum)
			{


                loading.SetActive(true);
				StartCoroutine("waitandplay");

			}
			else
			{
				lockDialog.SetActive (true);
				lockDialog.transform.animation.Play();
			}
        }
					
		
		
	}
	void unlockLevels(int num)
	{
		
		
		
	}
	void setLevelDefault()
	{
		PlayerPrefs.SetInt("Level",1);
		for(int j=0;j<Levels.Length;j++)
		{
			
			
		}
		
		
		
	}
	IEnumerator waitandplay()
	{
		yield return new WaitForSeconds(5);
		Application.LoadLevel("Level" + levelNum);
		
	}
	
	IEnumerator waitandplay1()
	{
		yield return new WaitForSeconds(5);
		Application.LoadLevel("Main");
		
	}
	public void setButtons()
	{
		if(pageNo == 1)
		{
		}
		if(pageNo == 2)
		{
		}
		
	}
	
}
