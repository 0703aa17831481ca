/*
 * Passes the end of the intro fade on to the cinematic system's ContinuarIntro.
 */
using UnityEngine;

public class FadeSystem : MonoBehaviour{

    public CinematicaSystem sistemaCinematico;
    
    public void IntroTerminou() {
        sistemaCinematico.ContinuarIntro();
    }

}
