/*
 * Runs one level's HUD and its pause, game-over and level-complete screens, keeping health, pause
 * state and score in static fields that other scripts can read and write. Start resets that shared
 * state and the per-level PlayerPrefs flags. Update saves a new best score, toggles pause on
 * Escape and writes the level-clear key once unlock is set. kill recounts enemies and sets check
 * and unlock when none remain. OnGUI draws whichever screen the current state calls for, and its
 * buttons restore time scale and audio before loading a scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameController : MonoBehaviour {
	
	/// <summary>
	/// Health value the bar is drawn from; it stays 1000 until playerHealth moves off 1000, then
	/// follows it.
	/// </summary>
	public float currentHealth;
	/// <summary>
	/// Set in Start from Screen.height; at a height of 1000 this gives x 170, y 65, width 332 and
	/// height 43.
	/// </summary>
	private int btnHealthX;
	private int btnHealthY;
	private int btnHealthWidth;
	private int btnHealthHeight;

	public Texture clockBG;
	public Texture clockFG;

	/// <summary>
	/// These statics outlive the scene, so Start resets each of them whenever a level loads.
	/// </summary>
	[System.NonSerialized]
	public static float playerHealth;
	[System.NonSerialized]
	public static bool isPause;
	[System.NonSerialized]
	public static bool isPlayerDestroyed;
	public Transform explosion;

	public Texture texBG;
	public Texture pause;
	public Texture gameOver;
	public Texture Level_Complete;

	[System.NonSerialized]
	public static int Score;
	public int BestScore;
	public Texture Blood;

	public GUISkin guiSkin;

	public GameObject Disable_Control;

	public bool unlock;
	public bool check;

	public int EnemiesLeft;

	public void Start () {
		PlayerPrefs.SetInt("GameOver1",0);
		PlayerPrefs.SetInt("Level_Clear1",0);
		Disable_Control.SetActive(true);
		isPlayerDestroyed=false;
		// Pause and game over leave timeScale at 0, and a scene reload does not reset it, so it is
		// forced back to 1 here.
		Time.timeScale=1;
		Score = 0;
		isPause= false;
		playerHealth = 1000;
		BestScore = PlayerPrefs.GetInt("BestScore");
		
		currentHealth = 1000;
		btnHealthWidth = (int)(Screen.height * 0.332f);
		btnHealthHeight= (int)(Screen.height * 0.043f);
		btnHealthX =(int)(Screen.height * 0.17f);
		btnHealthY = (int)(Screen.height *0.065f);
		// Enemy count when the level starts; kill recomputes it on each call.
		EnemiesLeft =GameObject.FindGameObjectsWithTag("Enemy").Length;
}
	
	public void Update (){
		
		// Saves on every frame the score beats the stored best, so the best score survives a quit
		// mid-level.
		if(Score > BestScore)
		{
			BestScore = Score;
			PlayerPrefs.SetInt("BestScore",BestScore);
			PlayerPrefs.Save();
		}

		// Escape has no effect once health reaches 0, so it cannot cover the game-over screen with
		// the pause menu.
		if (Input.GetKeyDown(KeyCode.Escape)&& playerHealth>0) {
						isPause = !isPause;
						if (isPause) {
							Time.timeScale = 0;
							GetComponent<AudioSource>().enabled = false;
								} else {
							Time.timeScale = 1;
							GetComponent<AudioSource>().enabled = true;
						}
				}

		// Once unlock is set, the matching level's clear key is written again on every frame;
		// scenes with other names write nothing.
		if(Application.loadedLevelName=="Zombie_Level1" &&  unlock)
		{
			PlayerPrefs.SetInt("level1_clr",1);
			PlayerPrefs.Save();}
		     
		if(Application.loadedLevelName=="Zombie_Level2" && unlock)
		{
			PlayerPrefs.SetInt("level2_clr",1);
			PlayerPrefs.Save();}

		if(Application.loadedLevelName=="Zombie_Level3" && unlock)
		{	
			PlayerPrefs.SetInt("level3_clr",1);
			PlayerPrefs.Save();}
		if(Application.loadedLevelName=="Zombie_Level4" && unlock)
		{	
			PlayerPrefs.SetInt("level4_clr",1);
			PlayerPrefs.Save();}

		}

/// <summary>
/// Runs 0.3 seconds after OnGUI draws the blood overlay and hides it again.
/// </summary>
public void delayIt ()
{
	StaticEnemyAI.isDrawBloodTexture=false;
}
public void kill()
{
	
		// One is subtracted, so if one object is still tagged Enemy the result is 0 and the level
		// counts as cleared.
		EnemiesLeft =GameObject.FindGameObjectsWithTag("Enemy").Length-1;
	if(EnemiesLeft<=0)
	{
		Debug.Log ("level_clr");
		check=true;
		unlock=true;
	}
	
}

	public void OnGUI () {
		GUI.skin = guiSkin;
		// Font size follows screen width, for example 1200 / 40 = 30.
		guiSkin.customStyles[0].fontSize= Screen.width/40;
		if(StaticEnemyAI.isDrawBloodTexture)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Blood);
			// Each OnGUI pass schedules another call while the flag is set; the first call to run
			// clears it.
			Invoke("delayIt",0.3f);
		}

		if(!isPause && playerHealth>0 && !check){
			float calcHealth;
			// At playerHealth 500 with a width of 332, the bar is 500/1000 × 332 / 1.23 ≈ 135
			// pixels.
			if(playerHealth==1000)
				calcHealth = (((currentHealth)/1000)*btnHealthWidth)/1.23f;
			else {
				currentHealth = playerHealth;
				calcHealth = (((currentHealth)/1000)*btnHealthWidth)/1.23f;
			}
			
			GUI.DrawTexture(new Rect(Screen.height* 0.21f,btnHealthY + btnHealthY*0.55f,calcHealth,btnHealthHeight - btnHealthHeight*0.55f-btnHealthHeight*0.55f),clockFG);
			// Drawn after the fill, so the frame texture sits on top of it.
			GUI.DrawTexture(new Rect(btnHealthX,btnHealthY,btnHealthWidth,btnHealthHeight),clockBG);
			// Does the same as pausing with Escape, but only pauses and never resumes.
			if (GUI.Button(new Rect(Screen.width*0.03f,Screen.height*0.047f,Screen.height*0.09f,Screen.height*0.09f),"",guiSkin.customStyles[1])){
				isPause=true;
			    GetComponent<AudioSource>().enabled=false;
			    Time.timeScale=0;
			}	
			GUI.Label(new Rect(Screen.height*0.03f,Screen.height*0.16f,Screen.height*0.2f,Screen.height*0.2f),"Score: " + Score,guiSkin.customStyles[0]);
			GUI.Label(new Rect(Screen.height*0.03f,Screen.height*0.21f,Screen.height*0.2f,Screen.height*0.2f),"BestScore : "+ PlayerPrefs.GetInt("BestScore"),guiSkin.customStyles[0]);


			}

		if (isPause)
		{
			// Hidden while paused; only the resume button turns it back on.
			Disable_Control.SetActive(false);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),texBG);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),pause);
			if (GUI.Button(new Rect(Screen.width*0.42f,Screen.height*0.33f,Screen.width*0.22f,Screen.height*0.14f),"",guiSkin.customStyles[2])){
				AudioListener.volume=1;
				isPause=false;
				Time.timeScale=1;
				GetComponent<AudioSource>().enabled=true;
				Disable_Control.SetActive(true);
				
			}	
			if (GUI.Button(new Rect(Screen.width*0.42f,Screen.height*0.49f,Screen.width*0.22f,Screen.height*0.14f),"",guiSkin.customStyles[3])){
                AudioListener.volume=1;
				// Shows the handheld activity indicator before the scene reload.
				StartCoroutine(Load());
				Time.timeScale=1;
                GetComponent<AudioSource>().enabled=true;
				isPause=false;
				Application.LoadLevel(Application.loadedLevel);
				


			}
			if (GUI.Button(new Rect(Screen.width*0.42f,Screen.height*0.65f,Screen.width*0.22f,Screen.height*0.14f),"",guiSkin.customStyles[4])){
				StartCoroutine(Load());
				Time.timeScale=1;
				GetComponent<AudioSource>().enabled=true;
				isPause=false;
				Application.LoadLevel(9);
				
				
			}
		}

		// Runs on every GUI pass while health is 0 or less, so the game-over flag and best score
		// are written repeatedly.
		if (playerHealth<=0){
			PlayerPrefs.SetInt("GameOver1",1);
			Time.timeScale=0;
			GetComponent<AudioSource>().enabled=false;
			if(Score > BestScore)
			{
				BestScore = Score;
				PlayerPrefs.SetInt("BestScore",BestScore);
				PlayerPrefs.Save();
			}
			isPlayerDestroyed=true;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),texBG);
			Disable_Control.SetActive(false);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),gameOver);
			if (GUI.Button(new Rect(Screen.width*0.42f,Screen.height*0.4f,Screen.width*0.22f,Screen.height*0.14f),"",guiSkin.customStyles[3])){
				Time.timeScale=1;
				GetComponent<AudioSource>().enabled=true;
				AudioListener.volume=1;
				StartCoroutine(Load());
				isPause=false;
				Application.LoadLevel(Application.loadedLevel);
				Disable_Control.SetActive(true);
				
				
			}
			if (GUI.Button(new Rect(Screen.width*0.42f,Screen.height*0.58f,Screen.width*0.22f,Screen.height*0.14f),"",guiSkin.customStyles[4])){
				Time.timeScale=1;
				GetComponent<AudioSource>().enabled=true;
				StartCoroutine(Load());
				Application.LoadLevel(9);
				
				
			}
		}
		// check is set only by kill, so this screen appears only after the last enemy is counted.
		if(check)
		{
			PlayerPrefs.SetInt("Level_Clear1",1);

			GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height),Level_Complete);
			if(GUI.Button(new Rect(Screen.width*0.42f,Screen.height*0.33f,Screen.width*0.22f,Screen.height*0.14f),"",guiSkin.customStyles[5])){
				// Loads the scene whose build index is one past the current one.
				Application.LoadLevel(Application.loadedLevel+1);
				Time.timeScale=1;
				GetComponent<AudioSource>().enabled=true;
				isPause=false;

			}
			if(GUI.Button(new Rect(Screen.width*0.42f,Screen.height*0.49f,Screen.width*0.22f,Screen.height*0.14f),"",guiSkin.customStyles[3])){
				AudioListener.volume=1;
				StartCoroutine(Load());
				Time.timeScale=1;
				GetComponent<AudioSource>().enabled=true;
				isPause=false;
			Application.LoadLevel(Application.loadedLevel);
				
			}
			if(GUI.Button(new Rect(Screen.width*0.42f,Screen.height*0.65f,Screen.width*0.22f,Screen.height*0.14f),"",guiSkin.customStyles[4])){
				StartCoroutine(Load());
				Time.timeScale=1;
				GetComponent<AudioSource>().enabled=true;
				isPause=false;
			   Application.LoadLevel(9);
			}
		}
		}

	public 	void DrawPauseDialog (){
		}

	public IEnumerator Load(){
		// Uses the large Android indicator style; the coroutine then ends after a zero-second
		// wait.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
	}

	public void Main ()
	{

	}
}
