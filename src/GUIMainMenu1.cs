/*
 * Draws an immediate-mode main menu with music and sound toggles, a level loader, a share button,
 * help, credits, a more-games page and an Escape-driven quit dialog. Start normalizes two
 * PlayerPrefs strings and sets isMainMenu, Update flips isQuit on Escape, and OnGUI reads the
 * booleans on every GUI event to pick which screen to draw and changes them when buttons are
 * pressed. The flags act as a small state machine: entering a screen clears isMainMenu and leaving
 * it sets isMainMenu again. Button clicks play btn_click only while "Sound Status" reads "True".
 */
using UnityEngine;
using System;
using System.Text;


[System.Serializable]

public class GUIMainMenu1 : MonoBehaviour
{
    /// <summary>
    /// isMainMenu, isMainMenuHelp, credit_Screen and Moreapp_bool select the screen drawn in OnGUI,
    /// and isQuit overrides all of them with the exit dialog.
    /// </summary>
    private bool isMainMenu;
    private bool isGamePlay;
    private bool isMainMenuHelp;
    private bool credit_Screen;
	private bool isQuit;
	public Texture2D Exit;
	public Texture2D Credit;
    public Texture2D helpText;
    public GUISkin mySkin;
	public AudioClip btn_click;
	
	private AudioSource[] allAudioSources;
	public GameObject musicOff;
	public bool Moreapp_bool;	
	public Texture more_bg;
	
	
	//*** METHOD FOR SETTING AUDIO STATUS
	void Awake()
    {
        // Get all the audio sources in the scene while GameObjects are awake
        allAudioSources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
    }

	void Start()
    {
		// Any stored value other than "False", including an absent key, is rewritten as "True", so
		// later checks only ever compare against these two literal strings.
		if(PlayerPrefs.GetString("Sound Status") == "False"){
			PlayerPrefs.SetString("Sound Status","False");
			PlayerPrefs.Save();
		}else{
			PlayerPrefs.SetString("Sound Status","True");
			PlayerPrefs.Save();
		}
		// Music gets the same normalization, and musicOff is made active exactly when music is on,
		// so its active state mirrors the preference.
		if(PlayerPrefs.GetString("Music On") == "False")
		{
			PlayerPrefs.SetString("Music On","False");
			PlayerPrefs.Save();
			musicOff.SetActive(false);
		}else{
			PlayerPrefs.SetString("Music On","True");
			PlayerPrefs.Save();
			musicOff.SetActive(true);
		}
         isMainMenu = true;
		 
    }

    void Update()
    {
		// Escape toggles rather than only opens, so a second press closes the quit dialog; OnGUI
		// picks up the new isQuit on its next call.
		if (Input.GetKeyDown (KeyCode.Escape)){
			isQuit = !isQuit;
			// PlayOneShot goes through the component's audio property, so this GameObject needs an
			// AudioSource; 20 is the volume scale passed with the clip.
			if(PlayerPrefs.GetString("Sound Status") == "True")
				audio.PlayOneShot(btn_click,20);
		}	
	}
	//*** METHOD FOR GENERATE GUI CONTROL
    void OnGUI()
    {
        // Assigned on each call so every control below uses mySkin; each customStyles index used
        // below must exist in that skin or the array access throws.
        GUI.skin = mySkin;
			
		//if isQuit is true it brings up the confirmation screen.
		if (isQuit == false)
		{	
			// Rects are fractions of the screen size, so the layout scales with resolution; on
			// 1920x1080 the music toggle sits at x 1766.4, y 86.4 and measures 115.2 by 108
			// pixels.
			if(isMainMenu) {
				//*** THIS IS SECTION FOR MUSIC CONTROL
				if( PlayerPrefs.GetString("Music On") == "True" ){
					// Each toggle row draws one button in one rectangle; the style pair (5/6 for
					// music, 7/8 for sound) shows the current state, and a click writes the
					// opposite string.
					if(GUI.Button(new Rect(Screen.width * 0.92f,Screen.height * 0.08f,Screen.width * 0.06f,Screen.height * 0.1f),string.Empty, mySkin.customStyles[5])){
						PlayerPrefs.SetString("Music On", "False");
							musicOff.SetActive(false);
							if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
					}
				}else{
					if(GUI.Button(new Rect(Screen.width * 0.92f,Screen.height * 0.08f,Screen.width * 0.06f,Screen.height * 0.1f),string.Empty, mySkin.customStyles[6])){
						PlayerPrefs.SetString("Music On", "True");
						musicOff.SetActive(true);
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
					}
				}
				if( PlayerPrefs.GetString("Sound Status") == "True" ){
					if(GUI.Button(new Rect(Screen.width * 0.92f,Screen.height * 0.2f,Screen.width * 0.06f,Screen.height * 0.1f),string.Empty, mySkin.customStyles[7])){
						PlayerPrefs.SetString("Sound Status", "False");
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
					}
				}else{
					if(GUI.Button(new Rect(Screen.width * 0.92f,Screen.height * 0.2f,Screen.width * 0.06f,Screen.height * 0.1f),string.Empty, mySkin.customStyles[8])){
						PlayerPrefs.SetString("Sound Status", "True");
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
					}
				}
				// Loads the scene at build index 8 by number, so reordering the build list changes
				// the target.
				if (GUI.Button(new Rect(Screen.width * 0.02f , Screen.height * 0.06f,Screen.width * 0.2f, Screen.height * 0.14f),string.Empty, mySkin.customStyles[1])) {
									Application.LoadLevel(8);
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
								
				}
				
				// Help, more-games and credits each clear isMainMenu so the main buttons stop
				// drawing while that screen is shown.
				if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.42f,Screen.width * 0.2f, Screen.height * 0.14f),string.Empty, mySkin.customStyles[3])) {
                    isMainMenuHelp = true;
                    isMainMenu = false;
					if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
				}
				
				if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.6f,Screen.width * 0.2f, Screen.height * 0.14f),string.Empty, mySkin.customStyles[4])) {
                          Moreapp_bool = true;
                           isMainMenu = false;
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
                    }
				
				// Opens an external share page in the system browser and leaves all menu flags
				// unchanged.
				if (GUI.Button(new Rect(Screen.width * 0.02f , Screen.height * 0.24f,Screen.width * 0.2f,  Screen.height * 0.14f),string.Empty, mySkin.customStyles[2])) {
				  Application.OpenURL ("http://www.facebook.com/sharer.php?u=https://play.google.com/store/apps/details?id=com.examplestudio.zombieapocalypse&hl=en");
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
					}
					
                if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.78f,Screen.width * 0.2f, Screen.height * 0.14f),string.Empty, mySkin.customStyles[11])) {
					if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
									credit_Screen = true;
									isMainMenu = false;
							}
				
			}	
			//*** THIS SECTION IS FOR MORE GAMES
			
			if(Moreapp_bool){
					
					
				// The full-screen background is drawn before the buttons so they render on top of
				// it.
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), more_bg);
				
				// Each of the four link buttons opens a store page in the browser without changing
				// any flag.
				if (GUI.Button(new Rect(Screen.width * 0.72f , Screen.height * 0.41f,Screen.width * 0.12f, Screen.height * 0.2f),string.Empty, mySkin.customStyles[13])) {
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.car.roof.jumping.stunts");
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
				}
		
				if (GUI.Button(new Rect(Screen.width * 0.08f , Screen.height * 0.41f,Screen.width * 0.12f, Screen.height * 0.2f),string.Empty, mySkin.customStyles[14])) {
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudiotwo.cargo.truck.speeddriving");
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
				}
				
				
				if (GUI.Button(new Rect(Screen.width * 0.49f , Screen.height * 0.42f,Screen.width * 0.11f, Screen.height * 0.18f),string.Empty, mySkin.customStyles[16])) {
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.dream.car.racing");
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
				}
				if (GUI.Button(new Rect(Screen.width * 0.28f , Screen.height * 0.41f,Screen.width * 0.12f, Screen.height * 0.2f),string.Empty, mySkin.customStyles[18])) {
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudiothree.mountain.sniper.shooting");
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
				}
				 
			
				
				
				
				
					// Back restores the menu flags and then loads build index 9, so the restored
					// flags only matter until that scene replaces this one.
					if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.06f, Screen.width * 0.16f, Screen.height * 0.1f), string.Empty,mySkin.customStyles[20])) {
						Moreapp_bool = false;
                        isMainMenu = true;
						isQuit = false;
						Application.LoadLevel(9);
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
								
                    }
				
			}
			//*** THIS SECTION IS FOR HELP AND CREDIT SCREEN SWITCH
			if (isMainMenuHelp == true) {
								// Help and credits are exclusive through the else-if; each covers
								// the screen, and any key or mouse press returns to the main menu.
								print("Help ---");
								GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpText);
								if (Input.anyKeyDown) {
										isMainMenuHelp = false;
										isMainMenu = true;
									if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
								}
            } else if (credit_Screen == true) {
								GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Credit);
								if (Input.anyKeyDown) {
										credit_Screen = false;
										isMainMenu = true;	
									if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
						
								}
			
						}
		}else{
			//*** THIS IS THE QUIT SECTION
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Exit);
			// The left button quits the application; Application.Quit has no effect when running
			// in the editor.
			if(GUI.Button(new Rect(Screen.width * 0.12f , Screen.height * 0.73f,Screen.width * 0.25f, Screen.height * 0.15f),string.Empty, mySkin.customStyles[9])) {
						Application.Quit();
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
			}
			
			// The right button only clears isQuit, and OnGUI then draws whichever screen the other
			// flags still select, because the quit branch skipped those flags but never reset
			// them.
			if(GUI.Button(new Rect(Screen.width * 0.64f , Screen.height * 0.725f,Screen.width * 0.25f, Screen.height * 0.15f),string.Empty, mySkin.customStyles[10])) {
						isQuit = false;
						if(PlayerPrefs.GetString("Sound Status") == "True")
									audio.PlayOneShot(btn_click,20);
			}
				
		}
    }
}
