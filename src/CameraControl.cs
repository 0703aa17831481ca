/*
 * Relays cinematic cues to CinematicaSystem, eases the Titan Animator's "vertical" parameter
 * between fixed steps, and clears the intro scenery after the intro. MudaAnimacao sets a target
 * step and a flag, and FixedUpdate ramps toward that step on each fixed tick until it arrives.
 * IntroTerminou hands control to CinematicaSystem.TerminaIntro and schedules RemoveIntro five
 * seconds later.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public CinematicaSystem sistemaCinematico;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject star4;
    public GameObject primeiroAsteroid, primeiroPlaneta;
    public GameObject creditosFinal;
    public Animator titanAnim;
    public int cameraIndex;
    /// <summary>
    /// Step set by MudaAnimacao, where 1 to 4 give targets 0.25, 0.5, 0.75 and 1. transicaoAnimacao
    /// is the raw value fed to the animator, and it carries over from one step to the next.
    /// </summary>
    int animacaoAtual;
    float transicaoAnimacao;
    /// <summary>
    /// True while a ramp runs. An index outside 1 to 4 leaves it true with no effect until a valid
    /// index arrives.
    /// </summary>
    bool podeMudarAnimacao;
    void FixedUpdate()
    {
        if (podeMudarAnimacao == true)
        {
            if (animacaoAtual == 1)
            {
                // The raw value grows by the step time and is passed with a 0.1 s damp, so the
                // animator's value trails it; once that value reaches the target, both are pinned
                // to it. Because the raw value only grows, going down (for example from step 4 to
                // 1) finds the value already above 0.25 and snaps there on the first tick.
                transicaoAnimacao += Time.deltaTime;
                titanAnim.SetFloat("vertical", transicaoAnimacao, 0.1f, Time.deltaTime);
                if (titanAnim.GetFloat("vertical") >= 0.25f)
                {
                    titanAnim.SetFloat("vertical", 0.25f);
                    transicaoAnimacao = 0.25f;
                    podeMudarAnimacao = false;
                }
            }
            if (animacaoAtual == 2)
            {
                transicaoAnimacao += Time.deltaTime;
                titanAnim.SetFloat("vertical", transicaoAnimacao, 0.1f, Time.deltaTime);
                if (titanAnim.GetFloat("vertical") >= 0.50f)
                {
                    titanAnim.SetFloat("vertical", 0.50f);
                    transicaoAnimacao = 0.5f;
                    podeMudarAnimacao = false;
                }
            }
            if (animacaoAtual == 3)
            {
                transicaoAnimacao += Time.deltaTime;
                titanAnim.SetFloat("vertical", transicaoAnimacao, 0.1f, Time.deltaTime);
                if (titanAnim.GetFloat("vertical") >= 0.75f)
                {
                    titanAnim.SetFloat("vertical", 0.75f);
                    transicaoAnimacao = 0.75f;
                    podeMudarAnimacao = false;
                }
            }   
            if (animacaoAtual == 4)
            {
                transicaoAnimacao += Time.deltaTime;
                titanAnim.SetFloat("vertical", transicaoAnimacao, 0.1f, Time.deltaTime);
                if (titanAnim.GetFloat("vertical") >= 1f)
                {
                    titanAnim.SetFloat("vertical", 1f);
                    transicaoAnimacao = 1f;
                    podeMudarAnimacao = false;
                }
            }    
        }    
    }
    void RemoveIntro()
    {
        // DestroyImmediate removes the intro objects at once rather than at frame end, and
        // afterwards these fields compare equal to null.
        DestroyImmediate(star1);
        DestroyImmediate(star2);
        DestroyImmediate(star3);
        DestroyImmediate(star4);
        DestroyImmediate(primeiroAsteroid);
        DestroyImmediate(primeiroPlaneta);
    }
    public void AtivaFadeFinal()
    {
        sistemaCinematico.AtivaFadeFinal();
    }
    public void AtivaDialogoIntro()
    {
        sistemaCinematico.AtivaDialogo();
        sistemaCinematico.EscolhaDialogoTexto(1);
    }

    public void AtivaCreditos()
    {
        creditosFinal.SetActive(true);
    }

    public void MudaAnimacao(int animIndex)
    {
        animacaoAtual = animIndex;
        podeMudarAnimacao = true;
    }
    public void AtivaDialogoContinuacaoIntro()
    {
        sistemaCinematico.EscolhaDialogoTexto(2);
    }
    public void AtivaDialogoTexto(int textoIndex)
    {
        sistemaCinematico.EscolhaDialogoTexto(textoIndex);
    }
    public void AtivaAtmosfera()
    {
        sistemaCinematico.EntrandoAtmosfera();
    }
    public void DesativaAtmosfera()
    {
        sistemaCinematico.DesativaAtmosfera();
    }
    public void AtivaFadeOut()
    {
        sistemaCinematico.AtivaFadeAtmosfera();
    }
    public void AtivaDialogoBox()
    {
        sistemaCinematico.AtivaDialogo();
    }
    public void DesativaDialogo()
    {
        sistemaCinematico.DesativaDialogo();
    }
    public void IntroTerminou()
    {
        sistemaCinematico.TerminaIntro();
        // Invoke finds RemoveIntro by name, so renaming that method breaks the delayed cleanup
        // without a compile error.
        Invoke("RemoveIntro", 5f);
    }
    public void AtivaGameOver()
    {
        sistemaCinematico.AtivaGameOver();
    }
}
