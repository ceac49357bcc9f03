/*
 * Drives one enemy soldier that patrols a loop of waypoints, switches to running at the player and
 * shooting once the player has fired, and dies from a named bullet hit or a missile. Update runs
 * every frame. It snaps the soldier to the terrain, checks for death, and then moves it by one of
 * two modes: attack or patrol. The patrol leg is picked by the number field, which delayed
 * coroutines advance. Static fields from other classes carry the shared state: the kill target and
 * bullet count from Hit_Body, the fire flag from FPSInputController, health from PlayerHealth, and
 * the pause flag from GUI_Controller.
 */
using UnityEngine;
using System.Collections;

public class Petrolling_Soldier : MonoBehaviour {

    public Vector3 scale;
    public Transform starttarget;
    public Transform target2;
    public Transform target3;
    public Transform target4;
    public Transform FinalTarget;
    public Transform myTransform;
    public Transform player;
    float distance, distance1, distance2, distance3, distance4, FinalDistance;
    public float originalWidth = 1024;
    public float originalHeight = 768;
    public float rotationSpeed = 3;
    public float movespeed = 6;
    /// <summary>
    /// Picks the patrol leg. 1 walks to target2, 2 to target3, 3 to target4, and 4 back to
    /// starttarget. Other values move nothing unless starttar is set.
    /// </summary>
    public float number;
    public bool death;
    /// <summary>
    /// Static, so it is shared by every soldier. It is set when any soldier's trigger is entered by
    /// a Bullet, and reset by each soldier's Start.
    /// </summary>
    public static bool triggerenter;
    float playerdistance;
    /// <summary>
    /// Once WaitAttack sets this, it stays true for the rest of the scene, because only Start
    /// clears it.
    /// </summary>
    bool attackstate;
    public AudioClip playersound, SoldierDeathSound;
    public GameObject MapIcon;
    public bool starttar = true;
    /// <summary>
    /// Guards the death sequence so it runs once. The Update path and the missile path both clear
    /// it, and both test it first.
    /// </summary>
    bool animstatus = true;
    /// <summary>
    /// Lets the alert sound play only on the first frame the soldier reaches its firing spot.
    /// </summary>
    bool playersoundtest = true;
    /// <summary>
    /// Static, so each soldier's Start overwrites it, and the value left is the name of whichever
    /// soldier started last.
    /// </summary>
    public static string TransformName = string.Empty;

    // Use this for initialization
    void Start()
    {
        playersoundtest = true;
        triggerenter = false;
        attackstate = false;
        death = false;
        animstatus = true;
        TransformName = myTransform.name;
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the feet on the ground every frame, even after death. The height offset is an
        // eighth of the vertical scale, so a localScale.y of 8 puts the soldier 1 unit above the
        // sampled terrain height.
        Vector3 pos = myTransform.position;
        float height = myTransform.localScale.y / 8f;
        myTransform.position = new Vector3(pos.x, Terrain.activeTerrain.SampleHeight(pos) + height, pos.z);

        // A new one-second coroutine starts on every frame the fire flag is true. The first one to
        // finish switches this soldier into attack mode.
        if (FPSInputController.firestatus)
            StartCoroutine(WaitAttack(1f));

        // Hit_Body reports a kill by name, so only the soldier whose transform name matches
        // reacts. The animstatus guard makes the body below run once.
        if (Hit_Body.killedname == myTransform.name && Hit_Body.bulletCount >= 1 && animstatus)
        {
            if (PlayerPrefs.GetInt("sound") == 2)
                audio.PlayOneShot(SoldierDeathSound);

            myTransform.animation.Play("MG_Die_on_belt");
            death = true;
            // Adds one to a kill total stored in PlayerPrefs, so it persists across sessions.
            // DeathCounter.DeadSoldier counts kills for the current run.
            int currentsoldier = PlayerPrefs.GetInt("Soldier");
            currentsoldier += 1;
            PlayerPrefs.SetInt("Soldier", currentsoldier);
            // Clears the shared hit counter so the same kill is not counted again on the next
            // frame.
            Hit_Body.bulletCount = 0;
            // With the collider off, later bullets and missiles no longer trigger OnTriggerEnter
            // or OnCollisionEnter on this soldier.
            collider.enabled = false;
            DeathCounter.DeadSoldier += 1;
            MapIcon.SetActive(false);
            animstatus = false;
        }
        if (!death)
        {
            if (attackstate)
            {
                // In attack mode the soldier runs to FinalTarget at a fixed 4 units per second
                // rather than movespeed, then holds that spot and fires.
                FinalDistance = (FinalTarget.position - myTransform.position).magnitude;
                if (FinalDistance > 0.5f)
                {
                    myTransform.animation.Play("MG_run");
                    Vector3 direction = (FinalTarget.position - myTransform.position);
                    // Zeroing y keeps the turn flat, so a target higher or lower on the terrain
                    // does not tilt the soldier.
                    direction.y = 0;
                    // Slerp turns by a fraction of the remaining angle each frame. With
                    // rotationSpeed 3 at 60 fps, that fraction is about 0.05, so the turn eases in
                    // rather than snapping.
                    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
                    myTransform.position += myTransform.forward * 4f * Time.deltaTime;
                }
                if (FinalDistance <= 0.5f)
                {
                    Vector3 enemydirection = (player.position - myTransform.position);
                    enemydirection.y = 0;
                    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(enemydirection), rotationSpeed * Time.deltaTime);


                    // All sounds here are gated on the sound preference being 2.
                    if (playersoundtest)
                    {
                        if (PlayerPrefs.GetInt("sound") == 2)
                            audio.PlayOneShot(playersound);
                        playersoundtest = false;

                    }
                    myTransform.animation.Play("MG_OneHand_shooting_staying");

                    // Damage is applied only while GUI_Controller.resume is true, and it is a
                    // fixed amount per frame, not scaled by deltaTime.
                    if(GUI_Controller.resume)
                    {
                    // With the vest preference on, the vest pool drains first. At 0.12 per frame,
                    // the 186 set by PlayerHealth lasts about 1550 frames while it is still
                    // non-negative. After that, Health drops 0.066 per frame, so 222 lasts about
                    // 3364 frames, roughly 56 seconds at 60 fps.
                    if (PlayerPrefs.GetInt("vest") == 1 && (PlayerHealth.VestHealth >= 0))
                        PlayerHealth.VestHealth -= 0.12f;
                    else
                        PlayerHealth.Health -= 0.066f;
                    }
                   
                }
            }
            if (!attackstate)
            {
                if (starttar)
                {
                    distance = (starttarget.position - myTransform.position).magnitude;
                    // The arrival test uses strict comparisons on both sides, so a distance of
                    // exactly 0.5 neither moves the soldier nor counts as arrival on that frame.
                    if (distance > 0.5f)
                    {
                        myTransform.animation.Play("MG_Casual_walk");
                        Vector3 direction = (starttarget.position - myTransform.position);
                        direction.y = 0;
                        myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
                        myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
                    }
                    if (distance < 0.5f)
                    {
                        myTransform.animation.Play("MG_IDLE");
                        // Clearing starttar ends the opening leg for good. From then on, only
                        // number picks the leg.
                        starttar = false;
                        // The first leg only reaches starttarget. Three seconds after arrival,
                        // number becomes 1 and the loop begins.
                        StartCoroutine(Waitone(3f));
                    }
                }
                if (number == 1)
                {
                    distance1 = (target2.position - myTransform.position).magnitude;
                    if (distance1 > 0.5f)
                    {
                        myTransform.animation.Play("MG_Casual_walk");
                        Vector3 direction = (target2.position - myTransform.position);
                        direction.y = 0;
                        myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
                        myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
                    }
                    if (distance1 < 0.5f)
                    {
                        myTransform.animation.Play("MG_Looking_around_staying");
                        // A new Waittwo coroutine starts on every frame the soldier stays within
                        // range. All of them write 2, so the first to finish sends the soldier on.
                        StartCoroutine(Waittwo(3f));
                    }
                }
                if (number == 2)
                {
                    distance2 = (target3.position - myTransform.position).magnitude;
                    if (distance2 > 0.5f)
                    {
                        myTransform.animation.Play("MG_Casual_walk");
                        Vector3 direction = (target3.position - myTransform.position);
                        direction.y = 0;
                        myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
                        myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
                    }
                    if (distance2 < 0.5f)
                    {
                        myTransform.animation.Play("MG_IDLE");
                        StartCoroutine(Waitthree(2f));
                    }
                }
                if (number == 3)
                {
                    distance3 = (target4.position - myTransform.position).magnitude;
                    if (distance3 > 0.5f)
                    {
                        myTransform.animation.Play("MG_Casual_walk");
                        Vector3 direction = (target4.position - myTransform.position);
                        direction.y = 0;
                        myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
                        myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
                    }
                    if (distance3 < 0.5f)
                    {
                        myTransform.animation.Play("MG_IDLE");
                        StartCoroutine(Waitfour(2f));
                    }
                }
                // Leg 4 returns to starttarget, and Waitone resets number to 1. The patrol
                // therefore repeats target2, target3, target4, starttarget for as long as the
                // soldier is alive and not attacking.
                if (number == 4)
                {
                    distance4 = (starttarget.position - myTransform.position).magnitude;
                    if (distance4 > 0.5f)
                    {
                        myTransform.animation.Play("MG_Casual_walk");
                        Vector3 direction = (starttarget.position - myTransform.position);
                        direction.y = 0;
                        myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
                        myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
                    }
                    if (distance4 < 0.5f)
                    {
                        myTransform.animation.Play("MG_IDLE");
                        StartCoroutine(Waitone(3f));
                    }
                }
            }
        }
    }

    void OnGUI()
    {
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        var svMat = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

        GUI.matrix = svMat;


    }
    /// <summary>
    /// Bullets entering the trigger are destroyed and only raise the shared static flag. Kills come
    /// from Hit_Body or from a missile collision.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Bullet")
        {

            Destroy(col.gameObject);
            triggerenter = true;
        }
    }
    void OnCollisionEnter(Collision collision)
    {

        // A missile kills outright. It runs the same steps as the named-hit death in Update, and
        // the shared animstatus guard keeps the two from both counting.
        if (collision.gameObject.tag == "Missile")
        {
            Destroy(collision.gameObject);
            if (animstatus)
            {
                if (PlayerPrefs.GetInt("sound") == 2)
                    audio.PlayOneShot(SoldierDeathSound);

                myTransform.animation.Play("MG_Die_on_belt");
                death = true;
                int currentsoldier = PlayerPrefs.GetInt("Soldier");
                currentsoldier += 1;
                PlayerPrefs.SetInt("Soldier", currentsoldier);
                Hit_Body.bulletCount = 0;
                collider.enabled = false;
                DeathCounter.DeadSoldier += 1;
                MapIcon.SetActive(false);
                animstatus = false;
            }
        }
        else if(collision.gameObject.tag == "Bullet")
        {
           // Bullets that strike the solid collider are removed but do no damage here.
           Destroy(collision.gameObject);
        }
    }
    /// <summary>
    /// Each of these helpers waits and then sets number to the next leg. Several can be pending at
    /// once, because Update starts one per frame while the soldier is at a waypoint.
    /// </summary>
    IEnumerator Waitone(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        number = 1;
    }
    IEnumerator Waittwo(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        number = 2;
    }
    IEnumerator Waitthree(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        number = 3;
    }
    IEnumerator Waitfour(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        number = 4;
    }
    /// <summary>
    /// Sets attack mode after the delay. Nothing resets it until Start runs again.
    /// </summary>
    IEnumerator WaitAttack(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        attackstate = true;
    }
}
