/*
 * Shows a paged shop where the player buys and equips weapons and a vest. Update mirrors the saved
 * cash into a field and leaves the scene on Escape. OnGUI redraws the whole screen on every GUI
 * event in design coordinates, and button presses write straight to PlayerPrefs. Prices are
 * checked and deducted on the click itself. Other scenes read the saved gun and vest choices, and
 * the soldier's damage code reads the vest value. A short coroutine clears the insufficient-cash
 * message.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shop drawn with immediate-mode GUI. Page is the page shown (1–6 weapons, 7 armour). Cash, unlock
/// flags and the equipped item live in PlayerPrefs.
/// </summary>
public class Shop : MonoBehaviour
{
    /// <summary>
    /// This is the design resolution that all GUI rects are written in. OnGUI scales it to the real
    /// screen, so both values must be non-zero.
    /// </summary>
    public float originalWidth, originalHeight;
    public Vector3 scale;    
    public Texture bg;
    public Texture GunNameBG, Gun1, Gun2, Gun3, Gun4, Gun5, RocketLauncher;
    public Texture Vest;
    /// <summary>
    /// While true, OnGUI shows the insufficient-cash label. notificationwait clears it.
    /// </summary>
    bool notification; 
    /// <summary>
    /// Page starts at 1 and is changed only by the Prev and Next buttons.
    /// </summary>
    int Cash, Page;
    public GUIStyle NextButton, PrevButton, Backbtn, Buybtn, Selectbtn, GunNameStyle, CashStyle,NotificationStyle;
    public Texture PropertiesBG, Star, selectedtexture, CashBG;
    public AudioClip btnsound;

    // Use this for initialization
    void Start()
    {
        notification = false;
        Page = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Reading cash every frame means a purchase made in OnGUI shows in the label on the next
        // frame.
        Cash = PlayerPrefs.GetInt("cash");

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("Levels");
        }
    }
    void OnGUI()
    {
        // Scaling the GUI matrix lets every rect use design units. For example, a 2048-pixel-wide
        // screen with originalWidth 1024 gives scale.x 2, so a rect at x 20 lands at pixel 40.
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        var svMat = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), bg);
        GUI.DrawTexture(new Rect(originalWidth / 2 - 195, 20, 390, 69),GunNameBG);    
        GUI.DrawTexture(new Rect(originalWidth - 245, originalHeight - 159, 225, 69), CashBG);
        GUI.Label(new Rect(originalWidth - 245, originalHeight - 159, 225, 69), "$ "+Cash, CashStyle);

        if (notification)
        {
            GUI.Label(new Rect(originalWidth / 2 - 150, originalHeight-300, 300, 100), "Insufficient Cash", NotificationStyle);
            // OnGUI can run several times per frame, so many coroutines start while the message
            // shows. The first one to finish, about a second later, hides it.
            StartCoroutine(notificationwait());
        }
        if (GUI.Button(new Rect(20, 30, 165, 59), string.Empty, Backbtn))
        {
            if(PlayerPrefs.GetInt("sound")==2)
                audio.PlayOneShot(btnsound);
            // The device activity indicator is started before the synchronous scene load.
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.DontShow);
            Handheld.StartActivityIndicator();
            Application.LoadLevel("Levels");
        }



        // Hiding Prev on page 1 and Next on page 7 keeps Page within 1..7.
        if (Page != 1)
        {
            if (GUI.Button(new Rect(30, originalHeight / 2 - 44, 87, 87), string.Empty, PrevButton))
            {
                // The Prev and Next clicks play btnsound without checking the sound preference,
                // unlike the Back button.
                audio.PlayOneShot(btnsound);
                Page-=1;
                
            }
        }
        if (Page != 7)
        {
            if (GUI.Button(new Rect(originalWidth - 117, originalHeight / 2 - 44, 87, 87), string.Empty, NextButton))
            {
                audio.PlayOneShot(btnsound); 
                Page+=1; 
            }
        }



        // Page 1's gun has no price or unlock key, so it can always be selected. The gun
        // preference holds the page number of the equipped weapon, from 1 to 6.
        if (Page == 1)
        {
            GUI.DrawTexture(new Rect(originalWidth / 2 - 316, originalHeight / 2 - 75, 632, 149), Gun1);
            GUI.Label(new Rect(originalWidth / 2 - 124, 24, 247, 63), "M24 Sniper", GunNameStyle);

            GUI.DrawTexture(new Rect(originalWidth / 2 - 489, originalHeight / 2 + 198, 278, 98), PropertiesBG);
            // Star textures sit in two rows, at +212 and +250 from the vertical centre. Each
            // further star in a row is 38 units to the right.
            GUI.DrawTexture(new Rect(originalWidth / 2 - 345, originalHeight / 2 + 212, 28, 28), Star);            
            GUI.DrawTexture(new Rect(originalWidth / 2 - 345, originalHeight / 2 + 250, 28, 28), Star);

            // The top-right slot shows either a Select button or, for the equipped item, the
            // selected badge. Selecting only writes the gun preference.
            if (PlayerPrefs.GetInt("gun") != 1)
            {
                if (GUI.Button(new Rect(originalWidth - 215, 30, 195, 59), string.Empty, Selectbtn))
                {
                    audio.PlayOneShot(btnsound); 
                    PlayerPrefs.SetInt("gun", 1);
                }               
            }
            else if (PlayerPrefs.GetInt("gun") == 1)
            {
                GUI.DrawTexture(new Rect(originalWidth- 215, 30, 195, 63), selectedtexture);
            }
        }
        if (Page == 2)
        {
            GUI.DrawTexture(new Rect(originalWidth / 2 - 316, originalHeight / 2 - 75, 632, 149), Gun2);
            GUI.Label(new Rect(originalWidth / 2 - 124, 24, 247, 63), "M40 Rifle", GunNameStyle);

            GUI.DrawTexture(new Rect(originalWidth / 2 - 489, originalHeight / 2 + 198, 278, 98), PropertiesBG);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 345, originalHeight / 2 + 212, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 307, originalHeight / 2 + 212, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 345, originalHeight / 2 + 250, 28, 28), Star);

            if (PlayerPrefs.GetInt("gun") != 2)
            {
                // The unlock flag decides between Buy and Select. A locked gun shows its price
                // label and a Buy button in the same slot Select uses.
                if (PlayerPrefs.GetInt("gun2unlocked") != 1)
                {
                     GUI.Label(new Rect(originalWidth / 2 - 120, 120, 247, 63), "$500", CashStyle);
                    if (GUI.Button(new Rect(originalWidth - 215, 30, 195, 59), string.Empty, Buybtn))
                    {
                        audio.PlayOneShot(btnsound); 
                        // Cash is re-read from PlayerPrefs rather than taken from the Cash field,
                        // and the price is only deducted when it is covered. For example, 700 cash
                        // leaves 200 and unlocks the gun.
                        if (PlayerPrefs.GetInt("cash") >= 500)
                        {
                            int deductedcashamount = PlayerPrefs.GetInt("cash") - 500;
                            PlayerPrefs.SetInt("cash", deductedcashamount);
                            // Buying only unlocks the gun. The button turns into Select on the
                            // next redraw, and a second press equips it.
                            PlayerPrefs.SetInt("gun2unlocked", 1);
                        }
                        else
                        {
                            // Too little cash changes nothing except showing the message.
                            notification = true;
                        }
                    }
                }
                else if (GUI.Button(new Rect(originalWidth - 215, 30, 195, 59), string.Empty, Selectbtn))
                {
                    // Equipping a gun replaces whichever gun was saved before, because only one
                    // value is kept.
                    audio.PlayOneShot(btnsound); 
                    PlayerPrefs.SetInt("gun", 2);
                }
            }
            else if (PlayerPrefs.GetInt("gun") == 2)
            {
                GUI.DrawTexture(new Rect(originalWidth - 215, 30, 195, 63), selectedtexture);
            }
        }
        // Pages 3 to 6 repeat the page 2 flow with their own unlock keys and prices: 2000, 3000,
        // 4000 and 6000.
        if (Page == 3)
        {
            GUI.DrawTexture(new Rect(originalWidth / 2 - 316, originalHeight / 2 - 75, 632, 149), Gun3);
            GUI.Label(new Rect(originalWidth / 2 - 124, 24, 247, 63), "Savage 110 BA", GunNameStyle);

            GUI.DrawTexture(new Rect(originalWidth / 2 - 489, originalHeight / 2 + 198, 278, 98), PropertiesBG);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 345, originalHeight / 2 + 212, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 307, originalHeight / 2 + 212, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 345, originalHeight / 2 + 250, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 307, originalHeight / 2 + 250, 28, 28), Star);

            if (PlayerPrefs.GetInt("gun") != 3)
            {
                if (PlayerPrefs.GetInt("gun3unlocked") != 1)
                {
                     GUI.Label(new Rect(originalWidth / 2 - 120, 120, 247, 63), "$2000", CashStyle);
                    if (GUI.Button(new Rect(originalWidth - 215, 30, 195, 59), string.Empty, Buybtn))
                    {
                        audio.PlayOneShot(btnsound); 
                        if (PlayerPrefs.GetInt("cash") >= 2000)
                        {
                            int deductedcashamount = PlayerPrefs.GetInt("cash") - 2000;
                            PlayerPrefs.SetInt("cash", deductedcashamount);
                            // For example, 2500 cash leaves 500 after this purchase.
                            PlayerPrefs.SetInt("gun3unlocked", 1);
                        }
                        else
                        {
                            notification = true;
                        }
                    }
                }
                else if (GUI.Button(new Rect(originalWidth - 215, 30, 195, 59), string.Empty, Selectbtn))
                {
                    audio.PlayOneShot(btnsound); 
                    PlayerPrefs.SetInt("gun", 3);
                }
            }
            else if (PlayerPrefs.GetInt("gun") == 3)
            {
                GUI.DrawTexture(new Rect(originalWidth - 215, 30, 195, 63), selectedtexture);
            }
        }
        if (Page == 4)
        {
            GUI.DrawTexture(new Rect(originalWidth / 2 - 316, originalHeight / 2 - 75, 632, 149), Gun4);
            GUI.Label(new Rect(originalWidth / 2 - 124, 24, 247, 63), "SRS 99-S5", GunNameStyle);

            GUI.DrawTexture(new Rect(originalWidth / 2 - 489, originalHeight / 2 + 198, 278, 98), PropertiesBG);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 345, originalHeight / 2 + 212, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 307, originalHeight / 2 + 212, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 269, originalHeight / 2 + 212, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 345, originalHeight / 2 + 250, 28, 28), Star);

            if (PlayerPrefs.GetInt("gun") != 4)
            {
                if (PlayerPrefs.GetInt("gun4unlocked") != 1)
                {
                     GUI.Label(new Rect(originalWidth / 2 - 120, 120, 247, 63), "$3000", CashStyle);
                    if (GUI.Button(new Rect(originalWidth - 215, 30, 195, 59), string.Empty, Buybtn))
                    {
                        audio.PlayOneShot(btnsound); 
                        if (PlayerPrefs.GetInt("cash") >= 3000)
                        {
                            int deductedcashamount = PlayerPrefs.GetInt("cash") - 3000;
                            PlayerPrefs.SetInt("cash", deductedcashamount);
                            PlayerPrefs.SetInt("gun4unlocked", 1);
                        }
                        else
                        {
                            notification = true;
                        }
                    }
                }
                else if (GUI.Button(new Rect(originalWidth - 215, 30, 195, 59), string.Empty, Selectbtn))
                {
                    audio.PlayOneShot(btnsound); 
                    PlayerPrefs.SetInt("gun", 4);
                }
            }
            else if (PlayerPrefs.GetInt("gun") == 4)
            {
                GUI.DrawTexture(new Rect(originalWidth - 215, 30, 195, 63), selectedtexture);
            }
        }
        if (Page == 5)
        {
            GUI.DrawTexture(new Rect(originalWidth / 2 - 316, originalHeight / 2 - 75, 632, 149), Gun5);
            GUI.Label(new Rect(originalWidth / 2 - 124, 24, 247, 63), "XM2010", GunNameStyle);

            GUI.DrawTexture(new Rect(originalWidth / 2 - 489, originalHeight / 2 + 198, 278, 98), PropertiesBG);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 345, originalHeight / 2 + 212, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 307, originalHeight / 2 + 212, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 269, originalHeight / 2 + 212, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 345, originalHeight / 2 + 250, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 307, originalHeight / 2 + 250, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 269, originalHeight / 2 + 250, 28, 28), Star);

            if (PlayerPrefs.GetInt("gun") != 5)
            {
                if (PlayerPrefs.GetInt("gun5unlocked") != 1)
                {
                     GUI.Label(new Rect(originalWidth / 2 - 120, 120, 247, 63), "$4000", CashStyle);
                    if (GUI.Button(new Rect(originalWidth - 215, 30, 195, 59), string.Empty, Buybtn))
                    {
                        audio.PlayOneShot(btnsound); 
                        if (PlayerPrefs.GetInt("cash") >= 4000)
                        {
                            int deductedcashamount = PlayerPrefs.GetInt("cash") - 4000;
                            PlayerPrefs.SetInt("cash", deductedcashamount);
                            PlayerPrefs.SetInt("gun5unlocked", 1);
                        }
                        else
                        {
                            notification = true;
                        }
                    }
                }
                else if (GUI.Button(new Rect(originalWidth - 215, 30, 195, 59), string.Empty, Selectbtn))
                {
                    audio.PlayOneShot(btnsound); 
                    PlayerPrefs.SetInt("gun", 5);
                }
            }
            else if (PlayerPrefs.GetInt("gun") == 5)
            {
                GUI.DrawTexture(new Rect(originalWidth - 215, 30, 195, 63), selectedtexture);
            }
        }
        if (Page == 6)
        {
            // This texture uses its own rect size instead of the 632 by 149 gun frame.
            GUI.DrawTexture(new Rect(originalWidth / 2 - 256, originalHeight / 2 - 75, 512, 211), RocketLauncher);
            GUI.Label(new Rect(originalWidth / 2 - 124, 24, 247, 63), "Rocket Launcher", GunNameStyle);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 489, originalHeight / 2 + 198, 278, 98), PropertiesBG);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 345, originalHeight / 2 + 212, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 345, originalHeight / 2 + 250, 28, 28), Star);
            GUI.DrawTexture(new Rect(originalWidth / 2 - 307, originalHeight / 2 + 250, 28, 28), Star);

            if (PlayerPrefs.GetInt("gun") != 6)
            {
                if (PlayerPrefs.GetInt("gun6unlocked") != 1)
                {
                     GUI.Label(new Rect(originalWidth / 2 - 120, 120, 247, 63), "$6000", CashStyle);
                    if (GUI.Button(new Rect(originalWidth - 215, 30, 195, 59), string.Empty, Buybtn))
                    {
                        audio.PlayOneShot(btnsound); 
                        if (PlayerPrefs.GetInt("cash") >= 6000)
                        {
                            int deductedcashamount = PlayerPrefs.GetInt("cash") - 6000;
                            PlayerPrefs.SetInt("cash", deductedcashamount);
                            PlayerPrefs.SetInt("gun6unlocked", 1);
                        }
                        else
                        {
                            notification = true;
                        }
                    }
                }
                else if (GUI.Button(new Rect(originalWidth - 215, 30, 195, 59), string.Empty, Selectbtn))
                {
                    audio.PlayOneShot(btnsound); 
                    PlayerPrefs.SetInt("gun", 6);
                }
            }
            else if (PlayerPrefs.GetInt("gun") == 6)
            {
                GUI.DrawTexture(new Rect(originalWidth - 215, 30, 195, 63), selectedtexture);
            }
        }
        // The vest page uses separate keys. vest is the equipped flag that the soldier's damage
        // code checks, and vestunlock marks the purchase.
        if (Page == 7)
        {
            GUI.DrawTexture(new Rect(originalWidth / 2 - 320, originalHeight / 2 - 238, 640, 476), Vest);
            GUI.Label(new Rect(originalWidth / 2 - 124, 24, 247, 63), "Vest And Helmet", GunNameStyle);
           
            // Once vest is 1, the selected badge replaces the Buy button.
            if (PlayerPrefs.GetInt("vest") != 1)
            {
                if (PlayerPrefs.GetInt("vestunlock") != 1)
                {
                     GUI.Label(new Rect(originalWidth / 2 - 120, 120, 247, 63), "$1000", CashStyle);
                    if (GUI.Button(new Rect(originalWidth - 215, 30, 195, 59), string.Empty, Buybtn))
                    {
                        audio.PlayOneShot(btnsound); 

                        // Unlike the guns, buying the vest equips it straight away by setting vest
                        // to 1 alongside the unlock flag.
                        if (PlayerPrefs.GetInt("cash") >= 1000)
                        {
                            PlayerPrefs.SetInt("vest", 1);
                            int deductedcashamount = PlayerPrefs.GetInt("cash") - 1000;
                            PlayerPrefs.SetInt("cash", deductedcashamount);
                            PlayerPrefs.SetInt("vestunlock", 1);
                        }
                        else
                        {
                            notification = true;
                        }
                    }
                }
            }
            else if (PlayerPrefs.GetInt("vest") == 1)
            {
                GUI.DrawTexture(new Rect(originalWidth - 215, 30, 195, 63), selectedtexture);
            }
        }
        // The saved matrix is restored so that later GUI code is drawn unscaled.
        GUI.matrix = svMat;
    }
    /// <summary>
    /// Hides the insufficient-cash message one second after this coroutine starts.
    /// </summary>
    IEnumerator notificationwait()
    {
        yield return new WaitForSeconds(1f);
        notification = false;
    }
}
