/*
 * Drives a linear mission sequence, from collecting pulsars to weakening the big asteroid, and the
 * cinematics around it. Pickups reported through ChecaMissao advance counters and the slider.
 * MissaoCumprida then bumps missaoAtual, and FixedUpdate uses the shared timer contarPreenchimento
 * to show the matching notice and dialogue on painelMissao. PodePreencher starts a two-second
 * slider fill whose end advances some missions. AtivaCinematica records which scene plays so
 * FimDaCinematica can restore the HUD and cameras and continue the right dialogue.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Unity.Cinemachine;

public class MissaoSystem : MonoBehaviour
{
    public CinematicaSystem sistemaCinema;
    public DialogoSystem painelMissao;
    public GameObject perfilUI;
    public GameObject trajeUI;
    public GameObject menuUI;
    public GameObject cameraCinematica;
    public GameObject cameraJogador;
    public GameObject cameraObjetivo;
    public GameObject objetivoUI;
    public GameObject chipObjetivo;
    public GameObject grandeAsteroideObjetivo;
    public Transform chipSpot;
    public Transform finalSpot;
    public Slider missaoSlider;
    public TextMeshProUGUI missaoTexto;
    /// <summary>
    /// Scene index stored by AtivaCinematica and read back by FimDaCinematica to choose what
    /// follows the cutscene.
    /// </summary>
    int cenaAtual;
    int missaoAtual;
    /// <summary>
    /// The pickup counters are never reset, so each stays at its cap (10, 20 or 3) for the rest of
    /// the run.
    /// </summary>
    int itensColetados;
    int asteroidesColetados;
    int fraquezasColetadas;
    /// <summary>
    /// Set by PodePreencher; while true, FixedUpdate fills the slider for two seconds.
    /// </summary>
    bool podePreencher;
    /// <summary>
    /// Raised when a mission ends; FixedUpdate then runs the timed notice for the mission number
    /// missaoAtual now holds.
    /// </summary>
    bool missaoCumprida;
    /// <summary>
    /// Makes the notice setup run only once per completion, on its first FixedUpdate pass.
    /// </summary>
    bool apareceuAviso;
    /// <summary>
    /// Seconds counter shared by the fill (ends at 2) and the notice wait (ends at 5), so each
    /// start resets it.
    /// </summary>
    float contarPreenchimento;

    public void Awake()
    {
        SelecionaMissao(0);
    }

    void FixedUpdate()
    {
        if (podePreencher)
        {
            contarPreenchimento += Time.deltaTime;
            missaoSlider.value = contarPreenchimento;

            // The checks below are not exclusive. Ending mission 2 moves missaoAtual to 3 in this
            // same pass, so the delayed DesativaObjetivo is also scheduled, five seconds after the
            // fill ends.
            if (contarPreenchimento >= 2f)
            {
                if (missaoAtual == 0)
                {
                    SelecionaMissao(1);
                }

                if(missaoAtual == 2)
                {
                    MissaoCumprida();
                }

                if(missaoAtual == 3)
                {
                    Invoke("DesativaObjetivo", 5f);
                }
                podePreencher = false;
            }
        }

        // The branches here test the number after MissaoCumprida incremented it. The mission 2
        // case handles the end of the pulsar count, 3 handles the end of the turbo fill or a chip
        // pickup, and 6 handles the end of the asteroid count.
        if (missaoCumprida)
        {
            // PodePreencher raises the flag during mission 0 too; it is dropped here so that only
            // the fill's end moves on, to mission 1.
            if (missaoAtual == 0)
            {
                missaoCumprida = false;
                return;
            }

            if (!apareceuAviso)
            {
                // Restarts the shared timer so the five-second wait counts from the notice.
                // Example: a chip pickup starts the fill and this resets the timer on the same
                // step. The fill then runs two seconds and the branch below adds three more, so
                // the dialogue opens about five seconds after pickup.
                contarPreenchimento = 0f;

                if(missaoAtual == 2)
                {
                    painelMissao.InformeTexto(3);
                }
                apareceuAviso = true;
            }

            // While the fill runs, it already advances the shared timer.
            if (!podePreencher)
            {
                contarPreenchimento += Time.deltaTime;
            }

            if (contarPreenchimento >= 5f)
            {
                if (missaoAtual == 2)
                {
                    painelMissao.DesapareceAvisos();
                    painelMissao.ApareceAmigo();
                    painelMissao.ApareceDialogo();
                    painelMissao.PreparaDialogo();
                    painelMissao.BotaoPressionado();
                }

                if (missaoAtual == 3)
                {
                    painelMissao.DesapareceAvisos();
                    painelMissao.ApareceHorul();
                    painelMissao.ApareceDialogo();
                    painelMissao.DialogosDaMissao(4);
                }

                if (missaoAtual == 6)
                {
                    painelMissao.DesapareceAvisos();
                    painelMissao.ApareceHorul();
                    painelMissao.ApareceDialogo();
                    painelMissao.PreparaDialogo();
                    painelMissao.BotaoPressionado();
                }

                apareceuAviso = false;
                missaoCumprida = false;
            }
        }
    }

    /// <summary>
    /// Sets the objective text and sound for an index; indexes outside 0 to 6 change nothing.
    /// missaoAtual is assigned directly here, while MissaoCumprida only increments it.
    /// </summary>
    public void SelecionaMissao(int missaoIndex)
    {
        switch (missaoIndex)
        {
            case 0:
                missaoAtual = 0;
                missaoTexto.text = "◘ Voe e colete 1 pulsar!";
                ZeraSlider();
                sistemaCinema.sistemaSom.NovoObjetivo();
                break;

            case 1:
                missaoAtual = 1;
                missaoTexto.text = "◘ Colete 10 pulsares!";
                ZeraSlider();
                sistemaCinema.sistemaSom.NovoObjetivo();
                break;

            case 2:
                missaoAtual = 2;
                missaoTexto.text = "◘ Voe no modo turbo uma vez!";
                ZeraSlider();
                sistemaCinema.sistemaSom.NovoObjetivo();
                break;

            case 3:
                missaoAtual = 3;
                missaoTexto.text = "◘ Vasculhe os asteróides!";
                ZeraSlider();
                // Moves the objective camera to the chip's spot and enables the chip so it can be
                // collected.
                cameraObjetivo.transform.position = chipSpot.transform.position;
                painelMissao.InformeTexto(7);
                sistemaCinema.sistemaSom.NovoObjetivo();
                chipObjetivo.SetActive(true);
                break;

            case 4:
                missaoAtual = 4;
                missaoTexto.text = "◘ Pare de voar!";
                ZeraSlider();
                sistemaCinema.sistemaSom.NovoObjetivo();
                break;

            case 5:
                missaoAtual = 5;
                missaoTexto.text = "◘ Colete 20 asteróides!";
                ZeraSlider();
                sistemaCinema.sistemaSom.NovoObjetivo();
                break;

            case 6:
                missaoAtual = 6;
                missaoTexto.text = "◘ Enfraqueça o grande asteróide!";
                ZeraSlider();
                // Points the objective camera at the final spot and shows objetivoUI.
                cameraObjetivo.transform.position = finalSpot.transform.position;
                AtivaCameraObjetivo();
                sistemaCinema.sistemaSom.NovoObjetivo();
                break;
        }
    }

    /// <summary>
    /// Counts a pickup by type and fills the slider so the goal count lands near 1: 10 × 0.1 for
    /// pulsars, 20 × 0.05 for asteroids, and 3 × 0.35 = 1.05 for weaknesses.
    /// </summary>
    public void ChecaMissao(int itemColetadoIndex)
    {
        // item 1 - pulsar
        if(missaoAtual == 1 && itemColetadoIndex == 1)
        {
            // The first pickup clears whatever the fill or an earlier goal left on the slider.
            if (itensColetados == 0)
            {
                missaoSlider.value = 0f;
            }

            if (itensColetados < 10)
            {
                itensColetados += 1;
                missaoSlider.value += 0.1f;
            }

            if (itensColetados == 10)
            {
                DesativaObjetivo();
                MissaoCumprida();
            }
        }

        // item 2 - chip
        if (itemColetadoIndex == 2)
        {
            PodePreencher();
            painelMissao.PreparaDialogo();
            painelMissao.BotaoPressionado();
        }

        // item 3 - mini asteroide
        if (itemColetadoIndex == 3)
        {
            if (asteroidesColetados == 0)
            {
                missaoSlider.value = 0f;
            }

            if (asteroidesColetados < 20)
            {
                asteroidesColetados += 1;
                missaoSlider.value += 0.05f;
            }

            if (asteroidesColetados == 20 && missaoAtual == 5)
            {
                sistemaCinema.sistemaSom.TocaMusicaChefao();
                DesativaObjetivo();
                AtivaFinal();
            }
        }

        // item 4 - fraqueza
        if (itemColetadoIndex == 4)
        {
            if (fraquezasColetadas == 0)
            {
                missaoSlider.value = 0f;
            }

            if (fraquezasColetadas < 3)
            {
                fraquezasColetadas += 1;
                missaoSlider.value += 0.35f;
            }

            // Three weaknesses end the game through JogadorVenceu and the second cinematic.
            if (fraquezasColetadas == 3)
            {
                sistemaCinema.sistemaSom.TocaMusicaFinal();
                DesativaObjetivo();
                JogadorVenceu();
            }
        }
    }

    /// <summary>
    /// Scene 1 hides the player HUD and swaps to the cinematic camera before starting; scene 2 only
    /// starts the scene.
    /// </summary>
    public void AtivaCinematica(int cenaIndex)
    {
        cenaAtual = cenaIndex;

        if (cenaAtual == 1)
        {
            perfilUI.SetActive(false);
            trajeUI.SetActive(false);
            cameraJogador.SetActive(false);
            cameraCinematica.SetActive(true);
            sistemaCinema.IniciarCena(1);
        }

        if(cenaAtual == 2)
        {
            sistemaCinema.IniciarCena(2);
        }
    }

    /// <summary>
    /// Restores the HUD and player camera after either scene, then continues the dialogue according
    /// to cenaAtual.
    /// </summary>
    public void FimDaCinematica()
    {
        painelMissao.ZeraTextoDialogo();
        painelMissao.DesapareceDialogo();
        perfilUI.SetActive(true);
        trajeUI.SetActive(true);
        menuUI.SetActive(true);
        cameraCinematica.SetActive(false);
        cameraJogador.SetActive(true);

        if (cenaAtual == 1)
        {
            painelMissao.AparecerDialogo();
        }

        if(cenaAtual == 2)
        {
            painelMissao.PreparaDialogo();
            painelMissao.BotaoPressionado();
        }
    }

    /// <summary>
    /// Reached on the twentieth asteroid in mission 5. MissaoCumprida moves to 6, so FixedUpdate
    /// later opens the Horul dialogue while the big asteroid appears.
    /// </summary>
    void AtivaFinal()
    {
        painelMissao.InformeTexto(11);
        MissaoCumprida();
        AtivaGrandeAsteroide();
        sistemaCinema.PreparaFinal();
    }


    public void AtivaGrandeAsteroide()
    {
        grandeAsteroideObjetivo.SetActive(true);
    }

    /// <summary>
    /// Advances to the next mission number and restarts the notice cycle by clearing the timer and
    /// apareceuAviso.
    /// </summary>
    public void MissaoCumprida()
    {
        missaoAtual += 1;
        contarPreenchimento = 0f;

        if(missaoAtual != 0)
        {
            missaoCumprida = true;
        }
        apareceuAviso = false;
    }

    public void ZeraSlider()
    {
        missaoSlider.value = 0;
    }

    /// <summary>
    /// Starts the two-second fill. Outside mission 2 it also raises missaoCumprida so the notice
    /// runs; in mission 2, completion comes from the fill's end in FixedUpdate.
    /// </summary>
    public void PodePreencher()
    {
        contarPreenchimento = 0;

        if (missaoAtual != 2)
        {
            missaoCumprida = true;
        }

        podePreencher = true;
    }

    /// <summary>
    /// The second cinematic ends in FimDaCinematica, which continues the dialogue for scene 2.
    /// </summary>
    void JogadorVenceu()
    {
        sistemaCinema.sistemaSom.ObjetivoConcluido();
        cameraObjetivo.SetActive(false);
        AtivaCinematica(2);
    }

    /// <summary>
    /// Shows objetivoUI only; no camera object is toggled here.
    /// </summary>
    public void AtivaCameraObjetivo()
    {
        objetivoUI.SetActive(true);
    }

    public void DesativaCameraObjetivo()
    {
        objetivoUI.SetActive(false);
    }

    public void DesativaObjetivo()
    {
        painelMissao.DesativarPainelMissoes();
    }
}
