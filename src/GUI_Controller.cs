/*
 * Draws the level's whole immediate-mode interface in a virtual 1024x768 space scaled to the
 * screen, and drives a small state machine held in public static flags that other scripts also
 * read and set. Awake picks the hint text for the stored level, resets the flags and freezes time,
 * and the hint dialog's start button unfreezes time and shows the HUD. From then on OnGUI draws
 * the HUD, the pause menu, or the mission complete or failed dialog according to those flags, and
 * Update opens the pause menu on Escape. On mission complete it pays the cash reward once and
 * records the next level as played in PlayerPrefs.
 */
using UnityEngine;

public class GUI_Controller : MonoBehaviour
{
	
	/// <summary>
	/// Reference layout size: every Rect in OnGUI is written in these units and the GUI matrix
	/// stretches them to the real screen, so changing these values moves every hard-coded position.
	/// </summary>
	public float originalWidth = 1024f; //set the width
	public float originalHeight = 768f; //set the height
	/// <summary>
	/// Per-axis stretch factor, rebuilt on every OnGUI call; z stays 1.
	/// </summary>
	public Vector3 scale;	
	
	//Audio clip for button
	public AudioClip btnsound; 
	
	//values for control
	public static bool start; 
	/// <summary>
	/// These flags are static, so they are shared with other scripts and keep their values across
	/// scene loads, which is why Awake resets all of them. start means the hint dialog was
	/// dismissed, resume together with gamegui gates the HUD, and pause shows the pause menu.
	/// </summary>
	public static bool pause; 
	public static bool resume; 
	public static bool missioncomplete; 
	public static bool missionfailed; 
	
	/// <summary>
	/// One-shot guard for the end-of-mission work. OnGUI runs several times per frame, so without
	/// it the reward would be added and the ad shown on every call. Start sets it back to true each
	/// time the scene loads.
	/// </summary>
	bool AdStatus = true; 
	
	//Gui texture and style parameters
	public Texture BG; 
	
	public Texture DialogueBG; 
	
	public Texture HealthBg; 
	public Texture HealthBar; 
	/// <summary>
	/// HealthBar is used above 50 health and HealthBarRed at 50 or below; HealthBarBlue draws the
	/// vest bar.
	/// </summary>
	public Texture HealthBarRed; 
	public Texture HealthBarBlue; 
	public Texture EnemyCountBG; 
	public Texture CashBG; 
	
	//GUIStyle for button
	public GUIStyle pausebtn;
	public GUIStyle ResumeBtn;
	public GUIStyle RestartBtn;
	public GUIStyle HomeBtn;
	public GUIStyle NextBtn;
	public GUIStyle StartBtn;
	public GUIStyle MoreGamesBtn;
		
	//GUIStyle with Text parameters
	public GUIStyle DialogueStyle;
	public GUIStyle hintstyle;
	
	//int variable
	int currentlevel; 
	/// <summary>
	/// Highest level reached, read from PlayedLevels in Start; checklevel compares it with
	/// currentlevel.
	/// </summary>
	int levelplayed; 
	int Cash; 	
	/// <summary>
	/// Reward parts computed on mission complete: 100 per level number plus 50 per dead soldier.
	/// </summary>
	float cashReward;
	float enemyReward;
	float totalReward;	
	
	//String varaible
	string hint = string.Empty; 	
		
	//Gameobjects
	public GameObject MapCamera;
	AudioSource[] allAudioSources;
	/// <summary>
	/// Other scripts can clear this to hide the HUD without pausing; HeliScheduler does so.
	/// </summary>
	public static bool gamegui = true; 	
	/// <summary>
	/// Runs before Start, so the hint and the flags are ready before the first OnGUI call.
	/// </summary>
	void Awake()
	{		
		MapCamera.SetActive(false);
		cashReward=0;
		enemyReward=0;
		totalReward=0;
		
			// Each branch compares the stored level number, and a level with no branch, such as 0
			// or 13, keeps the empty hint. The else before level 5 changes nothing, since only one
			// value can match.
			if(PlayerPrefs.GetInt("level") == 1)
		{
			hint = "Clear the Entrance, There would be 4 Soldiers Protecting the Wall.\n\nTip: You will get 50$ Reward for killing each Enemy";
		}
		if(PlayerPrefs.GetInt("level") == 2)
		{
			hint = "There are Some Enemies in the Bunker, Clear Inner Side of Camp by Killing them.\n\nTip: Purchase New Gun From Shop.";
		}
		if(PlayerPrefs.GetInt("level") == 3)
		{
			hint = "Kill All Enemies on Towers protecting high ground, You might be needing a Gun with Better Zoom";
		}
		if(PlayerPrefs.GetInt("level") == 4)
		{
			hint = "Enemy Chopper Arrived, Hit it with Sniper or Buy Rocket Launcher";
		}
		else if(PlayerPrefs.GetInt("level") == 5)
		{
			hint = "Clear the Area around Tank, Kill All Enemies";
		}
		if(PlayerPrefs.GetInt("level") == 6)
		{
			hint = "Enemy Tank has been Activated, Destroy it before it kills You \n\n Tip: Buy Rocket Launcher to Destroy it";
		}
		if(PlayerPrefs.GetInt("level") == 7)
		{
			hint = "Destroy Enemy helicopter And Tank \n\n Tip: Buy Jacket And Helmet for Extra Protection";
		}
		if(PlayerPrefs.GetInt("level") == 8)
		{
			hint = "Kill All Terrorist to Clear this Mission";
		}
		if(PlayerPrefs.GetInt("level") == 9)
		{
			hint = "There are 4 Terrorist in this level, Kill them all to Clear the Mission";
		}
		if(PlayerPrefs.GetInt("level") == 10)
		{
			hint = "There are 6 Terrorist to kill in this mission, Kill them all to clear the mission";
		}
		if(PlayerPrefs.GetInt("level") == 11)
		{			
			hint = "Fighter Helicopter has been arrived to kill you, Destroy it before it target you. \n\n Tip: Use Rocket Launcher to destroy it";
		}
		if(PlayerPrefs.GetInt("level") == 12)
		{			
			hint = "There are Two Fighter Helicopter, Destroy them to clear this mission";
		}		
			HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
			// Requests an interstitial ahead of the ShowInterstitial calls made from the pause
			// button and from the failed dialog.
			GoogleMobileAdsDemoScript.RequestInterstitial();
			gamegui = false;
			// Time stays frozen behind the hint dialog until its start button sets timeScale back
			// to 1.
			Time.timeScale = 0;
			start = false;
			pause = false;
			resume = true;
			missioncomplete = false;
			missionfailed = false;		
			// Statics on other level scripts are cleared as well, so a restart or reload starts
			// them from false.
			LvlSixController.TankFirePosition = false;
			LvlSixController.LvlSixFirePosition = false;
			LvlFiveEnemy.TankActivate = false;
	}
	/// <summary>
	/// Caches the stored cash and level numbers once. The cash shown on the HUD is this snapshot
	/// and is not refreshed when the reward is paid.
	/// </summary>
	void Start()
	{
		Cash = PlayerPrefs.GetInt ("cash");
		currentlevel = PlayerPrefs.GetInt("level");
		levelplayed = PlayerPrefs.GetInt("PlayedLevels");
		checklevel();	
		AdStatus = true;	
	}
	/// <summary>
	/// Raises PlayedLevels to currentlevel when currentlevel is higher and never lowers it.
	/// Example: with PlayedLevels 3, currentlevel 4 stores 4, while currentlevel 2 leaves 3. It
	/// compares against the levelplayed read in Start, so repeated calls rewrite the same value.
	/// </summary>
	void checklevel()
	{
		if(levelplayed < currentlevel)
		{
			PlayerPrefs.SetInt("PlayedLevels",currentlevel);
		}
	}
	
	/// <summary>
	/// Called several times per frame for layout and input events, so each block is drawn and its
	/// buttons are checked on every call while its flag holds. The blocks are separate ifs in a
	/// fixed order, so a flag changed by a button takes effect further down in the same call.
	/// </summary>
	void OnGUI()
	{
		//values for get screen size
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		Matrix4x4 svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		// Hint dialog centred in the 1024x768 space. The dialog rect starts at 512-360 = 152 and
		// 384-225 = 159, and the title label sits 180 units higher than the dialog.
		if(start == false)
		{
			GUI.DrawTexture(new Rect((originalWidth/2)-360, (originalHeight/2)-225, 720, 450), DialogueBG);		
			GUI.Label(new Rect((originalWidth/2)-360, (originalHeight/2)-405, 720, 450),"Hint", DialogueStyle);
			GUI.Label(new Rect((originalWidth/2)-310, (originalHeight/2)-225, 620, 450),hint, hintstyle);
			// x = 512-97.5 = 414.5 with width 195 centres the start button horizontally, and y =
			// 384+129 = 513 places it in the lower part of the dialog.
			if (GUI.Button(new Rect((originalWidth/2)-97.5f, (originalHeight/2)+129f, 195, 59), string.Empty,StartBtn))
			{
				Time.timeScale = 1;
				//Audio on Click
				if(PlayerPrefs.GetInt("sound") == 2)
				{
				audio.PlayOneShot(btnsound);
				}
				
				// Setting start hides this dialog from the next call onward and enables the HUD
				// block below, which this same call already reaches.
				start = true;			
				gamegui = true;
				MapCamera.SetActive(true);
			}
		}	
		
		// Everything after the hint dialog requires start; the pause and end dialogs are
		// independent ifs, not else branches.
		if(start)
		{
			//show gui
			if(resume && gamegui)
			{
				// HUD panels are laid out leftward from the right edge: health at 1024-335, enemy
				// count at 1024-540 and cash at 1024-745, each 20 units down.
				GUI.DrawTexture(new Rect(originalWidth-335f, 0+20f,315, 72),HealthBg);			
				//Draw Enemy Count Background
				GUI.DrawTexture(new Rect(originalWidth-540f, 0+20f,185, 72),EnemyCountBG);				
				//Display Enemycount
				GUI.Label(new Rect(originalWidth-540f, 0+20f,185, 72),"  "+DeathCounter.DeadSoldier+"/"+DeathCounter.KillEnemy,hintstyle);				
				//Draw Player Cash Background
				GUI.DrawTexture(new Rect(originalWidth-745f, 0+20f,185, 72),CashBG);				
				//Display Cash
				GUI.Label(new Rect(originalWidth-745f, 0+20f,185, 72),"$ "+Cash,hintstyle);				
				// The vest bar is drawn only while the stored vest value is 1 and vest health is
				// positive, and its width in layout units equals the vest health value.
				if(PlayerPrefs.GetInt("vest") == 1)
				{					
					if(PlayerHealth.VestHealth > 0)
					{
					GUI.DrawTexture(new Rect(originalWidth-217f, 0+62f, PlayerHealth.VestHealth, 18),HealthBarBlue);
					}
				}				
				//Draw Health Bar
				if(PlayerHealth.Health >= 0)
				{					
					// The bar's width in layout units equals the health value, so 80 health draws
					// an 80-unit bar. Above 50 it uses HealthBar, at 50 or below HealthBarRed, and
					// at 0 the bar has zero width.
					if(PlayerHealth.Health > 50)
					{
						//Draw Health
						GUI.DrawTexture(new Rect(originalWidth-253f, 0+34f,PlayerHealth.Health, 18),HealthBar);
					}
					else if(PlayerHealth.Health <= 50)
					{
						//Draw Health
						GUI.DrawTexture(new Rect(originalWidth-253f, 0+34f,PlayerHealth.Health, 18),HealthBarRed);
					}
					
				}			
				//when pause button is press		
				if (GUI.Button(new Rect(originalWidth-109f, 0+112f,89, 89),string.Empty,pausebtn))
				{
					// Setting pause and clearing resume and gamegui skips the HUD from the next
					// call on, and the pause block below runs in this same call.
					pause = true;
					GoogleMobileAdsDemoScript.ShowInterstitial();	
					audio.Stop ();		
					
					// Click sounds play only when the stored sound value is exactly 2; every
					// button below repeats this check.
					if(PlayerPrefs.GetInt("sound") == 2)
					{
						audio.PlayOneShot(btnsound);
					}					
					resume = false;
					gamegui = false;
				}		
			}				
			//show pause menu
			if(pause)
			{
				//set the time scale to stop the game
				Time.timeScale = 0;
				// Re-applied on every call while pause holds, which also covers the Escape path in
				// Update that sets only pause.
				gamegui = false;
				resume = false;
				//Draw background
				GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), BG);				
				//dialog
				GUI.DrawTexture(new Rect((originalWidth/2)-360, (originalHeight/2)-225, 720, 450), DialogueBG);				
				GUI.Label(new Rect((originalWidth/2)-360, (originalHeight/2)-405, 720, 450),"Game Paused", DialogueStyle);
				GUI.Label(new Rect((originalWidth/2)-310, (originalHeight/2)-225, 620, 450),"Tap To Resume Game", hintstyle);
				
				//when play button is clicked				
				if (GUI.Button(new Rect((originalWidth/2)-323f, (originalHeight/2)+129f, 195, 59), string.Empty,ResumeBtn))
				{
					Time.timeScale = 1;
					//Audio on Click
					if(PlayerPrefs.GetInt("sound") == 2)
					{
						audio.PlayOneShot(btnsound);
					}		
					gamegui = true;
					resume = true;
					// Clearing pause and restoring resume and gamegui brings the HUD back from the
					// next call.
					pause = false;
				}
				if (GUI.Button(new Rect((originalWidth/2)+127, (originalHeight/2)+129f, 195, 59), string.Empty,HomeBtn))
				{
					//Audio on Click
					if(PlayerPrefs.GetInt("sound") == 2)
					{
						audio.PlayOneShot(btnsound);
					}
					
					//display loading
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        			Handheld.StartActivityIndicator();
					
					Application.LoadLevel("Menu");
				}
				if (GUI.Button(new Rect((originalWidth/2)-97.5f, (originalHeight/2)+129, 195, 59), string.Empty,RestartBtn))
				{
					//Audio on Click
					if(PlayerPrefs.GetInt("sound") == 2)
					{
						audio.PlayOneShot(btnsound);
					}		
					//display loading
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        			Handheld.StartActivityIndicator();
					
					// Reloads the current scene index. Awake and Start then run again on the new
					// instance and reset the flags and AdStatus.
					Application.LoadLevel (Application.loadedLevel);
				}
				 
			}
			
			// The reward block runs once per scene load because of AdStatus, while the dialog and
			// the level bookkeeping below run on every call.
			if(missioncomplete == true)
			{
				Time.timeScale=0;
				gamegui = false;
				
				if(AdStatus == true)
				{
				//Cash Reward
				cashReward = 100 * PlayerPrefs.GetInt("level");
				//Cash Earned For Killing
				enemyReward = DeathCounter.DeadSoldier * 50;
				//Total Reward
				totalReward = cashReward + enemyReward;				
				// Example: level 3 with 4 dead soldiers gives 300 + 200 = 500. The float total is
				// truncated to int, which loses nothing here because both parts are whole.
				int cashPlus = (int)totalReward;				
				// Adds to the stored cash read fresh from PlayerPrefs, not to the Cash field
				// cached in Start.
				PlayerPrefs.SetInt ("cash",PlayerPrefs.GetInt ("cash")+cashPlus);
				// Vest ownership is cleared at the end of every mission, on success here and on
				// failure below.
				PlayerPrefs.SetInt ("vestunlock", 0);
				PlayerPrefs.SetInt ("vest", 0);
				
				
				HZInterstitialAd.show("default");
				AdStatus = false;
				}
				
				//Draw background
				GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), BG);
				
				//Dialog
				GUI.DrawTexture(new Rect((originalWidth/2)-360, (originalHeight/2)-225, 720, 450), DialogueBG);
				GUI.Label(new Rect((originalWidth/2)-360, (originalHeight/2)-405, 720, 450),"Mission Completed", DialogueStyle);
				GUI.Label(new Rect((originalWidth/2)-310, (originalHeight/2)-225, 620, 450),"Mission Completed Successfully", hintstyle);
				
				if (GUI.Button(new Rect((originalWidth/2)-323f, (originalHeight/2)+129f, 195, 59), string.Empty,NextBtn))
				{
					//Audio on Click
					if(PlayerPrefs.GetInt("sound") == 2)
					{
						audio.PlayOneShot(btnsound);
					}		
					
					//display loading
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
        			Handheld.StartActivityIndicator();
					
					// Next goes to the level selection scene, not straight to the following level.
					Application.LoadLevel("Levels");
				}
				if (GUI.Button(new Rect((originalWidth/2)+127, (originalHeight/2)+129f, 195, 59), string.Empty,HomeBtn))
				{
					//Audio on Click
					if(PlayerPrefs.GetInt("sound") == 2)
					{
						audio.PlayOneShot(btnsound);
					}		
					//display loading
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
        			Handheld.StartActivityIndicator();
					
					Application.LoadLevel("Menu");
				}
				if (GUI.Button(new Rect((originalWidth/2)-97.5f, (originalHeight/2)+129, 195, 59), string.Empty,RestartBtn))
				{
					//Audio on Click
					if(PlayerPrefs.GetInt("sound") == 2)
					{
						audio.PlayOneShot(btnsound);
					}		
					
					//display loading
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
        			Handheld.StartActivityIndicator();
					
					Application.LoadLevel (Application.loadedLevel);
				}
				
				// Records the following level as played. With stored level 5 this sets
				// currentlevel to 6 and, through checklevel, raises PlayedLevels to 6 if it was
				// lower. This runs on every call while the dialog is shown.
				currentlevel = PlayerPrefs.GetInt ("level") + 1;
				checklevel();
			}		
			
			// No cash is paid on failure, but the vest is cleared and an interstitial is shown
			// once, guarded by AdStatus as on the success path.
			if(missionfailed == true)
			{
				Time.timeScale = 0;
				gamegui = false;
				
				if(AdStatus == true)
				{
				GoogleMobileAdsDemoScript.ShowInterstitial();
				PlayerPrefs.SetInt ("vestunlock", 0);
				PlayerPrefs.SetInt ("vest", 0);
				AdStatus = false;
				}
				//Draw background
				GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), BG);	
				
				//dialog
				GUI.DrawTexture(new Rect((originalWidth/2)-360, (originalHeight/2)-225, 720, 450), DialogueBG);
				GUI.Label(new Rect((originalWidth/2)-360, (originalHeight/2)-405, 720, 450),"Mission Failed", DialogueStyle);
				GUI.Label(new Rect((originalWidth/2)-310, (originalHeight/2)-225, 620, 450),"Better Luck Next Time", hintstyle);
				
				if (GUI.Button(new Rect((originalWidth/2)-97.5f, (originalHeight/2)+129f, 195, 59), string.Empty, RestartBtn))
				{
					//Audio on Click
					if(PlayerPrefs.GetInt("sound") == 2)
					{
						audio.PlayOneShot(btnsound);
					}		
					//display loading
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
        			Handheld.StartActivityIndicator();
					
					Application.LoadLevel(Application.loadedLevel);
				}
				if (GUI.Button(new Rect((originalWidth/2)+127, (originalHeight/2)+129f, 195, 59), string.Empty,HomeBtn))
				{
					//Audio on Click
					if(PlayerPrefs.GetInt("sound") == 2)
					{
						audio.PlayOneShot(btnsound);
					}		
					
					//display loading
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
        			Handheld.StartActivityIndicator();
					
					Application.LoadLevel ("Menu");				
				}
				// This button takes the slot that Resume and Next use in the other dialogs and
				// opens a store page.
				if (GUI.Button(new Rect((originalWidth/2)-323f, (originalHeight/2)+129f, 195, 59), string.Empty,MoreGamesBtn))
				{
					//Audio on Click
					if(PlayerPrefs.GetInt("sound") == 2)
					{
						audio.PlayOneShot(btnsound);
					}		
					
					//display loading
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
        			Handheld.StartActivityIndicator();
					
					Application.OpenURL ("market://details?id=com.Meldebex.SniperArmyWar");				
				}
			}
		}
		
			GUI.matrix = svMat; // restore matrix
	}
		
	void Update()
	{
		// Escape, which is also the Android back key, only sets pause. The pause block in OnGUI
		// does the freezing, and only once start is true.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			pause = true;
		}
		
	}
}
