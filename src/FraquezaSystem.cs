/*
 * A weak point the player can absorb. Start stops its effect, and PodeSerAbsorvido plays the
 * effect with the "Absorvido" animation. FinalAbsorvido reports to PlayerControl through
 * FraquezaAbsorvida and then destroys the object.
 */
using UnityEngine;
using UnityEngine.VFX;

public class FraquezaSystem : MonoBehaviour {

    public PlayerControl controladorJogador;

    public Animator animaAsteroide;

    public VisualEffect efeitoAsteroide;

    void Start()
    {
        efeitoAsteroide.Stop();
    }

    public void FinalAbsorvido() {
        controladorJogador.FraquezaAbsorvida();
        Destroy(gameObject);
    }

    public void PodeSerAbsorvido() {
        efeitoAsteroide.Play();
        animaAsteroide.Play("Absorvido");
    }
}
