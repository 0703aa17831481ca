/*
 * Runs the cutscenes (intro, two ending sequences, dialogue text, atmosphere particles and screen
 * fades), working with MissaoSystem for cameras and objectives and with SistemaSom for music.
 * IniciarCena picks the sequence by number. IniciarFinal and IniciarDerrota share one pattern:
 * hide the gameplay UI, switch to the cinematic camera and chain timed steps with Invoke.
 * PreparaFinal arms a per-tick check in FixedUpdate that starts scene 3 once the large asteroid
 * crosses a z threshold. Several delayed steps end by loading the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
public class CinematicaSystem : MonoBehaviour
{
    public MissaoSystem sistemaMissao;
    public SistemaSom sistemaSom;
    public GameObject fadeIn;
    public GameObject gameOver, corpoJogador, corpoTitan, objetivoUI, trajeUI, defesaUI;
    public TextMeshProUGUI dialogoTexto;
    public ParticleSystem entrandoAtmosfera;
    public Transform venceuSpot, derrotaSpot;
    public Animator dialogoAnim, fadeInAnim, asteroideGigante, cameraCinematica, asteroideFinal;
    Transform posicaoGrandeAsteroide;
    bool finalAcontecendo;
    /// <summary>
    /// Hides the game-over panel and the Titan body at load; IniciarFinal is where the Titan is
    /// enabled again.
    /// </summary>
    void Awake()
    {
        gameOver.SetActive(false);
        corpoTitan.SetActive(false);
    }
    private void Start()
    {
        sistemaMissao.AtivaCinematica(1);
    }
    void FixedUpdate()
    {
        // Set by PreparaFinal and cleared right after PreparaDerrota, so scene 3 starts once
        // rather than on every later tick. At z -600 nothing happens; the first tick at z -500 or
        // greater triggers it.
        if(finalAcontecendo == true)
        {
            if(sistemaMissao.grandeAsteroideObjetivo.transform.position.z >= -500)
            {
                PreparaDerrota();
                finalAcontecendo = false;
            }
        }
    }
    public void PreparaDerrota()
    {
        sistemaMissao.DesativaObjetivo();
        sistemaMissao.DesativaCameraObjetivo();
        IniciarCena(3);
    }
    /// <summary>
    /// Numbers other than 1, 2 and 3 do nothing.
    /// </summary>
    public void IniciarCena(int cenaIndex)
    {
        if (cenaIndex == 1)
        {
            DesativaAtmosfera();
            IniciarIntro();
        }
        if (cenaIndex == 2)
        {
            IniciarFinal();
        }
        if(cenaIndex == 3)
        {
            sistemaMissao.AtivaGrandeAsteroide();
            IniciarDerrota();
        }
    }

    void IniciarIntro()
    {
        fadeInAnim.Play("Intro");      
    }
    public void ContinuarIntro()
    {
        asteroideGigante.Play("Asteroide Intro");
        cameraCinematica.Play("Camera Intro");
    }
    public void ApresentaPlaneta()
    {
        cameraCinematica.Play("Apresenta Planeta");
    }
    public void DesativaDialogo()
    {
        dialogoAnim.Play("Fade Out");
    }
    public void AtivaDialogo()
    {
        dialogoAnim.Play("Fade In");
    }
    public void EntrandoAtmosfera()
    {
        entrandoAtmosfera.Play();
    }
    public void DesativaAtmosfera()
    {
        entrandoAtmosfera.Stop();
    }
    public void AtivaFadeAtmosfera()
    {
        fadeInAnim.Play("Fade Atmosfera");
    }
    public void AtivaFadeFinal()
    {
        AtivaFadeAtmosfera();
        // Invoke calls CarregaMenu by name after 5 s, so renaming that private method breaks the
        // scene change without a compile error.
        Invoke("CarregaMenu", 5f);       
    }
    void CarregaMenu()
    {
        SceneManager.LoadScene("Menu");
    }
    void AtivaFadeOut()
    {
        fadeInAnim.Play("Fade Jogo");
    }
    /// <summary>
    /// Plays the Fade Jogo state, tells MissaoSystem the cinematic is over and switches to the
    /// default music; CameraControl.IntroTerminou calls this before clearing the intro objects.
    /// </summary>
    public void TerminaIntro()
    {
        AtivaFadeOut();
        sistemaMissao.FimDaCinematica();
        sistemaSom.TocaMusicaPadrao();
    }
    /// <summary>
    /// Sets the dialogue box text for indices 1 to 13, and any other index leaves the previous text
    /// showing. The box itself fades in and out separately through AtivaDialogo and
    /// DesativaDialogo.
    /// </summary>
    public void EscolhaDialogoTexto(int dialogoIndex)
    {
        switch (dialogoIndex)
        {
            case 1:
                {
                    dialogoTexto.text = "Durante alguns períodos de anos, o planeta Astela passa por dificuldades!";
                    break;
                }
            case 2:
                {
                    dialogoTexto.text = "Um cinturão de asteróides orbita o sistema As-01X8 e com isso, o perigo sempre está a espreita vindo dos céus.";
                    break;
                }
            case 3:
                {
                    dialogoTexto.text = "Os asteróides passam pela órbita de nosso planeta constantemente, mas, dessa vez surge no horizonte um em rota de colisão!";
                    break;
                }
            case 4:
                {
                    dialogoTexto.text = "Precisamos de alguém bravo para impedir o pior.";
                    break;
                }
            case 5:
                {
                    dialogoTexto.text = "Sua valentia não será esquecida!";
                    break;
                }
            case 6:
                {
                    dialogoTexto.text = "Nós Titãs, somos a essência!";
                    break;
                }
            case 7:
                {
                    dialogoTexto.text = "Em vida e alma das rochas elementares!";
                    break;
                }
            case 8:
                {
                    dialogoTexto.text = "A mesma pedra que nasceu da semente...";
                    break;
                }
            case 9:
                {
                    dialogoTexto.text = "..e ajudou a criar e moldar, o universo..";
                    break;
                }
            case 10:
                {
                    dialogoTexto.text = "..o MULTIVERSO...";
                    break;
                }
            case 11:
                {
                    dialogoTexto.text = "muito além das infinitas dimensões!";
                    break;
                }
            case 12:
                {
                    dialogoTexto.text = "Como forma de recompensá-lo, siga-nos para nosso local de descanso, para que possa desfrutar da sua merecida recompensa!";
                    break;
                }
            case 13:
                {
                    dialogoTexto.text = "Infelizmente você não conseguiu evitar o grande colapso do asteróide no planeta Astela! Tente novamente!";
                    break;
                }
        }
    }
    public void AtivaGameOver()
    {
        gameOver.SetActive(true);
        // Keeps the game-over panel up for 20 s before CarregaMenu loads the Menu scene.
        Invoke("CarregaMenu", 20f);
    }
    public void PreparaFinal()
    {
        // Arms the FixedUpdate check. If the asteroid reaches the threshold, PreparaDerrota turns
        // off the objective and its camera and runs scene 3.
        asteroideFinal.Play("Impacto");
        finalAcontecendo = true;
    }
    void ExplodeAsteroide()
    {
        asteroideFinal.Play("Explosion");
    }
    void IniciarFinal()
    {
        // Hides the gameplay UI and the player body, moves the cinematic camera to venceuSpot,
        // then chains timed steps: the Fade Jogo state after 5 s and the asteroid's Explosion
        // state after 8 s.
        objetivoUI.SetActive(false);
        defesaUI.SetActive(false);
        trajeUI.SetActive(false);
        corpoJogador.SetActive(false);
        posicaoGrandeAsteroide = sistemaMissao.grandeAsteroideObjetivo.transform;
        asteroideFinal.Play("Default");
        sistemaMissao.grandeAsteroideObjetivo.transform.position = posicaoGrandeAsteroide.position;
        fadeIn.SetActive(true);
        AtivaFadeAtmosfera();
        Invoke("AtivaFadeOut", 5f);
        sistemaMissao.perfilUI.SetActive(false);
        sistemaMissao.cameraJogador.SetActive(false);
        sistemaMissao.cameraObjetivo.SetActive(false);
        sistemaMissao.cameraCinematica.SetActive(true);
        sistemaMissao.cameraCinematica.transform.position = venceuSpot.transform.position;
        cameraCinematica.Play("Venceu");
        corpoTitan.SetActive(true);
        Invoke("ExplodeAsteroide", 8f);
    }
    void IniciarDerrota()
    {
        // Follows IniciarFinal's steps except that it plays the final music, moves the large
        // asteroid to derrotaSpot, plays the Derrota camera state and keeps the Titan hidden; the
        // camera still starts at venceuSpot.
        sistemaSom.TocaMusicaFinal();
        objetivoUI.SetActive(false);
        defesaUI.SetActive(false);
        trajeUI.SetActive(false);
        corpoJogador.SetActive(false);
        asteroideFinal.Play("Default");
        sistemaMissao.grandeAsteroideObjetivo.transform.position = derrotaSpot.position;
        fadeIn.SetActive(true);
        AtivaFadeAtmosfera();
        Invoke("AtivaFadeOut", 5f);
        sistemaMissao.perfilUI.SetActive(false);
        sistemaMissao.cameraJogador.SetActive(false);
        sistemaMissao.cameraObjetivo.SetActive(false);
        sistemaMissao.cameraCinematica.SetActive(true);
        sistemaMissao.cameraCinematica.transform.position = venceuSpot.transform.position;
        cameraCinematica.Play("Derrota");
        corpoTitan.SetActive(false);
        Invoke("ExplodeAsteroide", 8f);
    }
}
