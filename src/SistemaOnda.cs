using UnityEngine;
using UnityEngine.VFX;

/// <summary>
/// Trigger volume for the wave. It tells mini asteroids and weak spots they can be absorbed, and it
/// finishes through animation events.
/// </summary>
public class SistemaOnda : MonoBehaviour
{
    public Servidor sistemaServidor;
    public PlayerControl controladorJogador;
    public Animator ondaAnim;
    public VisualEffect efeitoOnda;

    // Caso a onda entre em contato com o objeto Mini Asteroide
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Mini Asteroide")) 
        {
            other.gameObject.GetComponent<MiniAsteroide>().PodeSerAbsorvido(); // Ativar o comportamento de absorção do asteroide
            sistemaServidor.sistemaSom.AsteroideColetado();
        }

        if (other.CompareTag("Fraqueza")) 
        {
            other.gameObject.GetComponent<FraquezaSystem>().PodeSerAbsorvido();
            sistemaServidor.sistemaSom.AsteroideColetado();
        }
    }

    /// <summary>
    /// This fires on every physics step a target stays inside, so PodeSerAbsorvido and the collect
    /// sound repeat. Each call restarts the same one-shot clip.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Mini Asteroide")) 
        {
            other.gameObject.GetComponent<MiniAsteroide>().PodeSerAbsorvido(); // Ativar o comportamento de absorção do asteroide
            sistemaServidor.sistemaSom.AsteroideColetado();
        }

        if (other.CompareTag("Fraqueza")) 
        {
            other.gameObject.GetComponent<FraquezaSystem>().PodeSerAbsorvido();
            sistemaServidor.sistemaSom.AsteroideColetado();
        }
    }

    // Ativada na animação de Onda no evento "AcionaEfeito"
    public void AcionaEfeito() { efeitoOnda.Play(); controladorJogador.OndaUsada(); }

    // Ativada na animação de Onda no evento "TerminaEfeito"
    public void TerminaEfeito() 
    {
        efeitoOnda.Stop();
        // Deactivating the wave object here means AcionaOndas must SetActive it again before the
        // next shot.
        gameObject.SetActive(false);
        sistemaServidor.TerminouOnda();
    }

    // Irá ativar as animações de envio da onda
    public void IniciaOnda() 
    {
        ondaAnim.Play("Choque");
    }
}
