/*
 * Runs a scripted tutorial conversation between Horul and a friend as a step machine. dialogoAtual
 * holds the next step, and BotaoPressionado advances it only while estaEsperandoBotao is set and
 * missaoIndex is 1. Each step shows a line through DialogosDaMissao, which sets the text and
 * alignment and then calls MissaoUI for portrait animations, the objective camera, notices and
 * MissaoSystem calls. InformeTexto shows on-screen notices with a sound from
 * sistemaServidor.sistemaSom. AtivaEspaco re-arms the wait for a button press; FimDialogo clears
 * it, so progress then depends on MudaDialogo, TurboPressionado or a timed Invoke.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogoSystem : MonoBehaviour {

    // Sistemas
    public Servidor sistemaServidor;

    /// <summary>
    /// Receives objective changes as steps advance: SelecionaMissao with 2 to 6, PodePreencher, the
    /// objective camera toggles and ZeraSlider.
    /// </summary>
    public MissaoSystem sistemaMissoes;

    /// <summary>
    /// Objective panel; several steps and notices show it, and only DesativarPainelMissoes hides
    /// it.
    /// </summary>
    public GameObject painelMissoes;

    /// <summary>
    /// Prompt icon, shown by AtivaEspaco while a button press will advance the dialogue and hidden
    /// by DesativaEspaco.
    /// </summary>
    public GameObject espacoIcone;

    // Componentes
    public Animator animAvisos;

    /// <summary>
    /// Plays the "Fade In" and "Fade Out" states of the dialogue box.
    /// </summary>
    public Animator animDialogo;

    /// <summary>
    /// Portrait animator; several lines play an expression and schedule ResetaPerfilAnimacao to
    /// return it to "Ocioso Normal".
    /// </summary>
    public Animator animPerfil;

    /// <summary>
    /// Plays Horul's portrait appear and disappear states.
    /// </summary>
    public Animator horulDialogo;

    /// <summary>
    /// Plays the friend's portrait appear and disappear states.
    /// </summary>
    public Animator amigoDialogo;

    /// <summary>
    /// Text of the notice box faded in by InformeTexto and TurboPressionado.
    /// </summary>
    public TextMeshProUGUI avisosTexto;

    public TextMeshProUGUI dialogoTexto;

    // Status
    public int dialogoAtual = 0;

    /// <summary>
    /// BotaoPressionado acts only while this is 1, and no code in this class changes it.
    /// </summary>
    public int missaoIndex = 1;

    /// <summary>
    /// Set by PreparaDialogo, and so by AtivaEspaco, and cleared by FimDialogo; while it is false
    /// BotaoPressionado does nothing.
    /// </summary>
    private bool estaEsperandoBotao;

    private bool ensinaDirecional = false;

    /// <summary>
    /// Seconds left before the current hint notice fades; put back to 10 after each countdown and
    /// set to 6 by notice 7.
    /// </summary>
    private float tempoEnsino = 10f;

    /// <summary>
    /// Lets TurboPressionado report the turbo objective once.
    /// </summary>
    private bool turboPrimeiraVez;

    /// <summary>
    /// Time.deltaTime inside FixedUpdate is the fixed step, so tempoEnsino falls by one fixed step
    /// per call. Example: after notice 7 sets it to 6, the notice fades about 6 seconds later and
    /// the timer returns to 10. At step 15, set by case 14, the expiring hint is replaced by notice
    /// 10, which is hidden 10 seconds later.
    /// </summary>
    public void FixedUpdate() {
        if (ensinaDirecional == true) {
            tempoEnsino = tempoEnsino - Time.deltaTime;
            if (tempoEnsino < 0) {
                ensinaDirecional = false;
                if (dialogoAtual == 15) {
                    InformeTexto(10);
                    Invoke("DesapareceAvisos", 10f);
                }
                else {
                    DesapareceAvisos();
                }
                tempoEnsino = 10f;
            }
        }
    }

    public void AparecerDialogo() {
        AlinhaTextoEsquerda();
        ApareceHorul();
        ApareceDialogo();
        Invoke("ApareceTexto", 2f);
    }

    /// <summary>
    /// Shows Horul's opening line and the continue notice, then arms the button wait so the next
    /// press runs step 0.
    /// </summary>
    void ApareceTexto() {
        dialogoTexto.text = "Oh não! Mais um grande asteróide está prestes a colidir com o planeta Astela! Preciso ajudar os meus amigos!";
        animPerfil.Play("Conversando Amigos");
        InformeTexto(0);
        AtivaEspaco();
    }

    public void BotaoPressionado() {
        if (estaEsperandoBotao == true && missaoIndex == 1) {
            switch(dialogoAtual) {
                case 0: {
                   FimDialogo();
                   DesapareceHorul();
                   ApareceAmigo();
                   // Each case shows one line through DialogosDaMissao and then stores the next
                   // step; the line index and the step number drift apart from step 4 on, because
                   // line 4 is shown by MissaoSystem, not by a step.
                   DialogosDaMissao(0);
                   dialogoAtual = 1;
                   InformeTexto(1);
                   AtivarPainelMissoes();
                   break;
                }
                // Needs the wait re-armed after case 0, for example by MudaDialogo(1). The friend
                // is removed 4 seconds later, and because dialogoAtual is 2 by then,
                // DesapareceAmigo also fades the dialogue box.
                case 1: {
                    sistemaMissoes.PodePreencher();
                    ApareceAmigo();
                    DialogosDaMissao(1);
                    dialogoAtual = 2;
                    Invoke("DesapareceAmigo", 4f);
                    FimDialogo();
                    break;
                }
                case 2: {
                    ApareceAmigo();
                    DialogosDaMissao(2);
                    dialogoAtual = 3;
                    break;
                }
                case 3: {
                    DialogosDaMissao(3);
                    dialogoAtual = 4;
                    sistemaMissoes.SelecionaMissao(2);
                    AtivarPainelMissoes();
                    FimDialogo();
                    break;
                }
                case 4: {
                    DialogosDaMissao(5);
                    dialogoAtual = 5;
                    break;
                }
                case 5: {
                    DialogosDaMissao(6);
                    dialogoAtual = 6;
                    break;
                }
                case 6: {
                    DialogosDaMissao(7);
                    dialogoAtual = 7;
                    break;
                }
                case 7: {
                    DesapareceHorul();
                    ApareceAmigo();
                    DialogosDaMissao(8);
                    dialogoAtual = 8;
                    break;
                }
                case 8: {
                    DialogosDaMissao(9);
                    dialogoAtual = 9;
                    break;
                }
                case 9: {
                    sistemaMissoes.SelecionaMissao(3);
                    FimDialogo();
                    ApareceHorul();
                    DesapareceAmigo();
                    DesativaEspaco();
                    DialogosDaMissao(10);
                    dialogoAtual = 10;
                    AtivarPainelMissoes();
                    Invoke("DesapareceHorul", 5f);
                    break;
                }
                case 10: {
                    ApareceHorul();
                    DialogosDaMissao(11);
                    dialogoAtual = 11;
                    ApareceDialogo();
                    break;
                }
                case 11: {
                    sistemaMissoes.SelecionaMissao(4);
                    DesapareceHorul();
                    ApareceAmigo();
                    DialogosDaMissao(12);
                    dialogoAtual = 12;
                    Invoke("DesapareceAmigo", 5f);
                    break;
                }
                // Ends the wait and shows notice 8 with the panel, leaving dialogoAtual at 12;
                // step 13 must be set from outside, for example with MudaDialogo(13).
                case 12: {
                    FimDialogo();
                    InformeTexto(8);
                    break;
                }
                case 13: {
                    DesapareceAvisos();
                    ApareceAmigo();
                    DialogosDaMissao(14);
                    ApareceDialogo();
                    dialogoAtual = 14;
                    break;
                }
                case 14: {
                    sistemaMissoes.SelecionaMissao(5);
                    InformeTexto(9);
                    DialogosDaMissao(15);
                    ensinaDirecional = true;
                    dialogoAtual = 15;
                    break;
                }
                case 15: {
                    FimDialogo();
                    DialogosDaMissao(16);
                    Invoke("DesapareceAmigo", 10f);
                    dialogoAtual = 16;
                    break;
                }
                case 16: {
                    DialogosDaMissao(17);
                    dialogoAtual = 17;
                    break;
                }
                case 17: {
                    DialogosDaMissao(18);
                    dialogoAtual = 18;
                    break;
                }
                case 18: {
                    DialogosDaMissao(19);
                    DesapareceHorul();
                    ApareceAmigo();
                    dialogoAtual = 19;
                    break;
                }
                case 19: {
                    DialogosDaMissao(20);
                    dialogoAtual = 20;
                    break;
                }
                case 20: {
                    DialogosDaMissao(21);
                    dialogoAtual = 21;
                    break;
                }
                // Horul's last line selects objective 6 and shows notice 12. The friend leaves at
                // once, while Horul and the box go after 10 seconds; no case handles 22, so the
                // sequence stops here.
                case 21: {
                    FimDialogo();
                    DialogosDaMissao(22);
                    DesapareceAmigo();
                    Invoke("DesapareceHorul", 10f);
                    Invoke("DesapareceDialogo", 10f);
                    AtivarPainelMissoes();
                    dialogoAtual = 22;
                    break;
                }
            }
        }
    }

    public void DialogosDaMissao(int textoIndex) {
        AlinhaTextoDireita();
        switch(textoIndex) {
            case 0: {
                dialogoTexto.text = "Bem-vindo Horul, sua missão é coletar pulsares (azuis) para termos energia suficiente para desviar o asteróide!";
                MissaoUI(1);
                break;
            }
            case 1: {
                dialogoTexto.text = "Parabéns, filho das estrelas, está indo muito bem! Colete mais pulsares!";
                MissaoUI(2);
                break;
            }
            case 2: {
                dialogoTexto.text = "Cada PULSAR coletado aumenta o combustível de sua pele estelar!";
                MissaoUI(3);
                break;
            }
            case 3: {
                dialogoTexto.text = "Para coletar mais rápido você pode usar o modo turbo!";
                MissaoUI(4);
                break;
            }
            case 4: {
                AlinhaTextoEsquerda();
                // Index 4 is not a dialogue step: MissaoSystem shows this line 5 seconds after
                // the turbo objective is done.
                dialogoTexto.text = "PInicialmente achei que seria mais difícil pilotar essa pele estelar, mas parece realmente parte de mim. O universo é realmente algo fenomenal.";
                MissaoUI(5);
                break;
            }
            case 5: {
                AlinhaTextoEsquerda();
                dialogoTexto.text = "Esses detritos parecem problemáticos, devo aprender a cruzar por eles sem danificar minha pele estelar.";
                MissaoUI(6);
                break;
            }
            case 6: {
                AlinhaTextoEsquerda();
                dialogoTexto.text = "Sinto que há mais coisas entre esses asteróides que apenas pedras... Há algo aqui, com certeza...";
                MissaoUI(7);
                break;
            }
            case 7: {
                AlinhaTextoEsquerda();
                dialogoTexto.text = "Mas eu não sei o que isso pode ser...";
                MissaoUI(8);
                break;
            }
            case 8: {
                dialogoTexto.text = "Sim Horul! Nossos antepassados citam em suas escrituras um objeto de imenso poder que se perdeu quando o Olho Celeste explodiu!";
                MissaoUI(9);
                break;
            }
            case 9: {
                dialogoTexto.text = "Se você conseguir encontrar, talvez consiga o poder do Olho Celeste!";
                AtivaEspaco();
                break;
            }
            case 10: {
                AlinhaTextoEsquerda();
                dialogoTexto.text = "Então procurarei este objeto e vou obter este poder para enfrentar o asteróide!";
                MissaoUI(10);
                break;
            }
            case 11: {
                AlinhaTextoEsquerda();
                dialogoTexto.text = "Foi difícil mas achei. Parece um antigo amuleto!";
                MissaoUI(11);
                break;
            }
            case 12: {
                dialogoTexto.text = "Muito bem Horul! Agora tente sincronizar a energia dele com sua pele estelar.";
                MissaoUI(12);
                break;
            }
            case 13: {
                dialogoTexto.text = "Você conseguiu! Veja, o Olho Celestial emite ondas de energia!";
                MissaoUI(13);
                break;
            }
            case 14: {
                dialogoTexto.text = "Agora você pode usar ondas de choques para coletar os asteróides!";
                MissaoUI(14);
                break;
            }
            case 15: {
                dialogoTexto.text = "Capture os detritos para recarregar o sistema de defesa!";
                MissaoUI(15);
                break;
            }
            case 16: {
                dialogoTexto.text = "Horul! Você precisa estar muito próximo para capturar os detritos!";
                MissaoUI(16);
                break;
            }
            case 17: {
                AlinhaTextoEsquerda();
                dialogoTexto.text = "Consegui obter detritos o suficiente para que a pele estelar esteja completamente protegida de estragos!";
                AtivaEspaco();
                break;
            }
            case 18: {
                AlinhaTextoEsquerda();
                dialogoTexto.text = "Acredito que agora estou preparado para enfrentar o grande asteróide que está em rota de colisão!";
                AtivaEspaco();
                break;
            }
            case 19: {
                dialogoTexto.text = "Sim Horul! Os radares no planeta Astela detectaram o asteróide se aproximando!";
                AtivaEspaco();
                break;
            }
            case 20: {
                dialogoTexto.text = "Identificamos que este grande asteróide tem 3 pontos fracos que você pode usar o que obteve com os detritos para enfraquecê-lo!";
                AtivaEspaco();
                break;
            }
            case 21: {
                dialogoTexto.text = "Estas fraquezas são como os pequenos asteróides, só que bem maiores e possíveis de se capturar com sua pele!";
                AtivaEspaco();
                break;
            }
            case 22: {
                AlinhaTextoEsquerda();
                dialogoTexto.text = "Entendido! É melhor eu me digirir ao grande asteróide antes que seja tarde demais!";
                MissaoUI(17);
                break;
            }
        }
    }

    /// <summary>
    /// The parameter hides the missaoIndex field, so this never changes the gate in
    /// BotaoPressionado. Cases 1, 2, 4, 10, 12, 16 and 17 leave estaEsperandoBotao as it was; the
    /// others call AtivaEspaco, so the next step waits for a press.
    /// </summary>
    void MissaoUI(int missaoIndex) {
        switch(missaoIndex) {
            // First objective: the objective camera turns on, SemMissao goes to the server, and
            // the portrait returns to idle after 10 seconds.
            case 1: {
                sistemaMissoes.AtivaCameraObjetivo();
                animPerfil.Play("Aquecimento");
                DesativaEspaco();
                sistemaServidor.SemMissao();
                Invoke("ResetaPerfilAnimacao", 10f);
                break;
            }
            // Turns the camera off, shows notice 6 and starts the 10-second countdown that fades
            // it.
            case 2: {
                sistemaMissoes.DesativaCameraObjetivo();
                animPerfil.Play("Comemorar");
                InformeTexto(6);
                ensinaDirecional = true;
                Invoke("ResetaPerfilAnimacao", 10f);
                break;
            }
            case 3: {
                AtivaEspaco();
                animPerfil.Play("Ocioso Feliz");
                break;
            }
            case 4: {
                InformeTexto(4);
                DesativaEspaco();
                Invoke("DesapareceAmigo", 4f);
                break;
            }
            case 5: {
                AtivaEspaco();
                animPerfil.Play("Comemorar");
                break;
            }
            case 6: {
                AtivaEspaco();
                animPerfil.Play("Conversando Sozinho");
                break;
            }
            case 7: {
                AtivaEspaco();
                break;
            }
            case 8: {
                AtivaEspaco();
                break;
            }
            case 9: {
                AtivaEspaco();
                animPerfil.Play("Ameacando");
                break;
            }
            case 10: {
                sistemaMissoes.AtivaCameraObjetivo();
                animPerfil.Play("Conversando Amigos");
                Invoke("ResetaPerfilAnimacao", 5f);
                break;
            }
            case 11: {
                AtivaEspaco();
                sistemaMissoes.DesativaCameraObjetivo();
                animPerfil.Play("Comemorar");
                break;
            }
            case 12: {
                DesativaEspaco();
                animPerfil.Play("Conversando Amigos");
                Invoke("ResetaPerfilAnimacao", 5f);
                break;
            }
            case 13: {
                AtivaEspaco();
                animPerfil.Play("Conversando Amigos");
                break;
            }
            case 14: {
                AtivaEspaco();
                animPerfil.Play("Conversando Amigos");
                break;
            }
            case 15: {
                AtivarPainelMissoes();
                AtivaEspaco();
                break;
            }
            case 16: {
                DesativaEspaco();
                Invoke("ResetaPerfilAnimacao", 5f);
                break;
            }
            // Final line's effects: objective 6 and the closing notice, with the prompt hidden.
            case 17: {
                DesativaEspaco();
                sistemaMissoes.SelecionaMissao(6);
                InformeTexto(12);
                break;
            }
        }
    }

    /// <summary>
    /// Fades the notice box in for every index. Index 2 and unlisted values leave the previous text
    /// in place and play no sound. Indexes 3, 5 and 11 report a finished objective with
    /// ObjetivoConcluido, and the other indexes that set text play NovoAviso.
    /// </summary>
    public void InformeTexto(int textoIndex) {
        animAvisos.Play("Fade In Avisos");
        switch(textoIndex) {
            case 0: {
                avisosTexto.text = "PRESSIONE \"ESPAÇO\" PARA CONTINUAR O DIÁLOGO";
                sistemaServidor.sistemaSom.NovoAviso();
                break;
            }
            case 1: {
                avisosTexto.text = "PRESSIONE \"R\" PARA VOAR E USE \"W A S D\" PARA SE MOVER E COLETAR 1 PULSAR";
                sistemaServidor.sistemaSom.NovoAviso();
                break;
            }
            case 2: {
                break;
            }
            case 3: {
                avisosTexto.text = "MISSÃO 10 PULSARES COMPLETADA";
                sistemaServidor.sistemaSom.ObjetivoConcluido();
                break;
            }
            case 4: {
                avisosTexto.text = "PRESSIONE \"SHITF\" PARA ATIVAR O TURBO";
                sistemaServidor.sistemaSom.NovoAviso();
                break;
            }
            case 5: {
                avisosTexto.text = "MISSÃO ATIVAR TURBO COMPLETADA";
                sistemaServidor.sistemaSom.ObjetivoConcluido();
                break;
            }
            case 6: {
                avisosTexto.text = "PRESSIONE \"R\" PARA PARAR DE VOAR E USE \"Q\" OU \"E\" PARA ROTACIONAR";
                sistemaServidor.sistemaSom.NovoAviso();
                break;
            }
            // A 6-second timer makes FixedUpdate fade this notice sooner than the usual 10.
            case 7: {
                avisosTexto.text = "VASCULHE OS ASTERÓIDES PARA ENCONTRAR O OLHO CELESTIAL";
                tempoEnsino = 6f;
                ensinaDirecional = true;
                sistemaServidor.sistemaSom.NovoAviso();
                break;
            }
            case 8: {
                avisosTexto.text = "PARE DE VOAR PARA USAR O OLHO CELESTIAL";
                AtivarPainelMissoes();
                sistemaServidor.sistemaSom.NovoAviso();
                break;
            }
            case 9: {
                avisosTexto.text = "COLETE 20 ASTERÓIDES EM VOLTA DO PLANETA ASTELA";
                sistemaServidor.sistemaSom.NovoAviso();
                break;
            }
            // Schedules its own fade after 10 seconds, separate from the FixedUpdate countdown.
            case 10: {
                avisosTexto.text = "PRESSIONE \"2\" PARA ABSORVER ASTERÓIDES";
                Invoke("DesapareceAvisos", 10f);
                sistemaServidor.sistemaSom.NovoAviso();
                break;
            }
            case 11: {
                avisosTexto.text = "MISSÃO COLETAR 20 ASTERÓIDES COMPLETADA";
                sistemaServidor.sistemaSom.ObjetivoConcluido();
                break;
            }
            case 12: {
                avisosTexto.text = "ENCONTRE O GRANDE ASTERÓIDE E ENFRAQUEÇA AS SUAS DEFESAS!";
                Invoke("DesapareceAvisos", 10f);
                sistemaServidor.sistemaSom.NovoAviso();
                break;
            }
        }
    }

    /// <summary>
    /// Called through Invoke to return the portrait to its idle animation.
    /// </summary>
    void ResetaPerfilAnimacao() {
        animPerfil.Play("Ocioso Normal");
    }

    /// <summary>
    /// Counts only at step 4, and only the first time, because turboPrimeiraVez then stays true. It
    /// writes the notice and plays the sound itself, then calls PodePreencher on MissaoSystem.
    /// </summary>
    public void TurboPressionado() {
        if(dialogoAtual == 4 && turboPrimeiraVez == false) {
            avisosTexto.text = "MISSÃO ATIVAR TURBO COMPLETADA!";
            animAvisos.Play("Fade In Avisos");
            sistemaServidor.sistemaSom.ObjetivoConcluido();
            sistemaMissoes.PodePreencher();
            turboPrimeiraVez = true;
        }
    }

    /// <summary>
    /// At step 10, Horul leaving also closes the dialogue box, as scheduled by case 9.
    /// </summary>
    void DesapareceHorul() {
        horulDialogo.Play("Horul Desaparece");
        if(dialogoAtual == 10) {
            DesapareceDialogo();
        }
    }

    /// <summary>
    /// Closes the box too at steps 2, 4, 12 and 16, the steps whose friend exit is timed. At step
    /// 12 it also advances the dialogue, which takes effect only if the wait is still set.
    /// </summary>
    void DesapareceAmigo() {
        amigoDialogo.Play("Amigo Desaparece");
        if(dialogoAtual == 2 || dialogoAtual == 4 || dialogoAtual == 12 || dialogoAtual == 16) {
            DesapareceDialogo();
        }
        if(dialogoAtual == 12) {
            BotaoPressionado();
        }
    }

    public void DesapareceAvisos() {
        animAvisos.Play("Fade Out Avisos");
    }

    public void DesapareceDialogo() {
        animDialogo.Play("Fade Out");
    }

    /// <summary>
    /// Plays the NovoDialogo sound every time the box fades in.
    /// </summary>
    public void ApareceDialogo() {
        animDialogo.Play("Fade In");
        sistemaServidor.sistemaSom.NovoDialogo();
    }

    public void ApareceHorul() {
        horulDialogo.Play("Horul Aparece");
    }

    public void ApareceAmigo() {
        amigoDialogo.Play("Amigo Aparece");
    }

    public void PreparaDialogo() {
        estaEsperandoBotao = true;
    }

    public void FimDialogo() {
        estaEsperandoBotao = false;
    }

    /// <summary>
    /// Both arms the wait and shows the icon; DesativaEspaco below only hides the icon.
    /// </summary>
    void AtivaEspaco() {
        PreparaDialogo();
        espacoIcone.SetActive(true);
    }
    void DesativaEspaco() {
        espacoIcone.SetActive(false);
    }

    /// <summary>
    /// Hiding the panel also resets MissaoSystem's slider through ZeraSlider.
    /// </summary>
    public void DesativarPainelMissoes() {
        painelMissoes.SetActive(false);
        sistemaMissoes.ZeraSlider();
    }

    void AtivarPainelMissoes() {
        painelMissoes.SetActive(true);
    }

    void AlinhaTextoEsquerda() {
        dialogoTexto.alignment = TextAlignmentOptions.Left;
    }
    void AlinhaTextoDireita() {
        dialogoTexto.alignment = TextAlignmentOptions.Right;
    }

    public void ZeraTextoDialogo() {
        dialogoTexto.text = "";
    }

    /// <summary>
    /// Lets other code jump to a step. It calls PodePreencher, forces the wait on and runs
    /// BotaoPressionado at once, so the given step runs and dialogoAtual ends on its successor.
    /// Example: MudaDialogo(13) runs case 13 and leaves dialogoAtual at 14. Nothing happens if
    /// missaoIndex is not 1.
    /// </summary>
    public void MudaDialogo(int dialogoIndex) {
        sistemaMissoes.PodePreencher();
        PreparaDialogo();
        dialogoAtual = dialogoIndex;
        BotaoPressionado();
    }
}
