/*
 * A small absorbable asteroid. Start stops its effect, PodeSerAbsorvido plays it with the
 * "Absorvido" animation, and FinalAbsorvido calls PlayerControl.AsteroideAbsorvido and then
 * destroys the object.
 */
using UnityEngine;
using UnityEngine.VFX;

public class MiniAsteroide : MonoBehaviour {

    public PlayerControl controladorJogador;

    public Animator animaAsteroide;

    public VisualEffect efeitoAsteroide;

    void Start()
    {
        efeitoAsteroide.Stop();
    }

    public void FinalAbsorvido() {
        controladorJogador.AsteroideAbsorvido();
        Destroy(gameObject);
    }

    public void PodeSerAbsorvido() {
        efeitoAsteroide.Play();
        animaAsteroide.Play("Absorvido");
    }
}
