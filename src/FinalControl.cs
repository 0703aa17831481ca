/*
 * Starts the three weak-point visual effects in OnEnable, so they play again each time this object
 * is re-enabled.
 */
using UnityEngine;
using UnityEngine.VFX;

public class FinalControl : MonoBehaviour {

    public VisualEffect pontoFraco1Efeito;

    public VisualEffect pontoFraco2Efeito;

    public VisualEffect pontoFraco3Efeito;

    void OnEnable() {
        pontoFraco1Efeito.Play();
        pontoFraco2Efeito.Play();
        pontoFraco3Efeito.Play();
    }
    public void TerminouExplosao() {

    }

}
