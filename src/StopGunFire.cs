using UnityEngine;

public class StopGunFire : MonoBehaviour {
    bool playOnResume;

    void Start()
    {
        playOnResume = true;
    }

    void Update() {
        if (GUI_Controller.pause)
        {
            audio.Stop();
            playOnResume = true;
        }
        else if (GUI_Controller.resume && playOnResume)
        {
            // playOnResume lets Play run once per resume, and each pause rearms it. Start sets it so
            // the first resume plays too.
            audio.Play();
            playOnResume = false;
        }
    }
}
