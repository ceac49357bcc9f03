/*
 * Resets the static health and vest pools at scene start and flags mission failure once health
 * drops below zero.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public static float Health,VestHealth;

    void Start()
    {
       Health = 222;
       VestHealth = 186;
    }
    void Update()
    {
        if (Health < 0)
        {
            GUI_Controller.missionfailed = true;
            GUI_Controller.missioncomplete = false;
        }
    }
}
