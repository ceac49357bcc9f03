using UnityEngine;

public class StopGunFire : MonoBehaviour {
    bool demo;

    void Start()
    {
        demo = true;
    }

    void Update() {
        if (GUI_Controller.pause)
        {
            audio.Stop();
            demo = true;
        }
        else if (GUI_Controller.resume && demo)
        {
            // demo lets Play run once per resume, and each pause rearms it. Start sets it so the
            // first resume plays too.
            audio.Play();
            demo = false;
        }
    }
}
