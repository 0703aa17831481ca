using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.VFX;
using UnityEngine.UI;

/// <summary>
/// Central hub for the astronaut: routes Input System callbacks into movement, turning, turbo,
/// dialogue, wave and menu, and drives the suit VFX, thruster fire and sounds from one set of
/// flags.
/// </summary>
public class Servidor : MonoBehaviour
{
    [Header("Controle de Player")]
    public PlayerControl controladorJogador;

    [Header("Controle de Câmera")]
    public CameraControl controladorCamera;

    [Header("Controle de Mensagens/Diálogos")]
    public DialogoSystem informesSystem;

    [Header("Controle de Missões")]
    public MissaoSystem sistemaMissao;

    [Header("Controle de Onda")]
    public SistemaOnda controlaOnda;

    [Header("Controle de Sons")]
    public SistemaSom sistemaSom;

    [Header("Input Player")]
    public InputActionReference moverJogador;
    public InputActionReference girarJogador;
    public InputActionReference rotacionarJogador;
    public InputActionReference inputDialogos;
    public InputActionReference ativarTurbo;
    public InputActionReference ativarAbsorver;
    public InputActionReference ativarMenu;

    [Header("Menu e UI")]
    public GameObject telaMenu;
    public GameObject equipamentoAbsorver;

    [Header("Animações")]
    public Animator animJogador;

    [Header("Propulsor Jogador")]
    public ParticleSystem fogoCombustor;

    [Header("Efeitos Vfx Graph Jogador")]
    public VisualEffect efeitoPernaEsquerda;
    public VisualEffect efeitoPernaDireita;
    public VisualEffect efeitoBracoEsquerdo;
    public VisualEffect efeitoBracoDireito;

    // Variáveis e Flags de Checagem
    bool podeMover;
    bool podeGirar;
    bool podeAnimar;
    bool giroEsquerda;
    bool giroDireita;
    bool podeParar;
    bool modoTurbo;
    bool voltaAoNormal;
    bool voltaAoNormalGiro;
    bool horizontalFoiChecado;
    bool zerouTempoGiro;
    /// <summary>
    /// Starts true, so every movement and turbo input is ignored until SemMissao is called from
    /// outside.
    /// </summary>
    bool emMissao = true;
    bool continuaMissao;
    bool ativouOnda;
    bool foiAtingido;
    bool menuAtivado;
    float tempoAnimacao;
    float tempoAnimacaoGiro;
    /// <summary>
    /// Countdown in seconds before dialogue 12 advances. A value of -1 marks it as already fired.
    /// </summary>
    float tempoMissao = 1f;

    #region Controle de Inputs

    // Essa função é chamada antes da primeira chamada de Update.
    void Start()
    {
        // Every suit VFX starts in the non-turbo look: "Turbo On" is false and "Turbo Off" is true
        // on both sides.
        EsquerdaTurboOnFalso(); // Desativar o efeito ao inicializar o jogo
        DireitaTurboOnFalso(); // Desativar o efeito ao inicializar o jogo
        EsquerdaTurboOffVerdadeiro(); // Ativar o efeito ao inicializar o jogo
        DireitaTurboOffVerdadeiro(); // Ativar o efeito ao inicializar o jogo

        // Callbacks are added here and removed in DesregistraDelegates from OnDestroy. Each pair
        // must match, or a destroyed object keeps receiving input.
        RegistraDelegates(); // Ativa as funções para os controles
        DesligaFogoCombustor();
    }
    void RegistraDelegates()
    {
        girarJogador.action.started += IniciarGiro;
        girarJogador.action.performed += AtualizarGiro;
        girarJogador.action.canceled += PararGiro;

        rotacionarJogador.action.started += AtivarRotacao;
        rotacionarJogador.action.performed += AtualizaRotacao;
        rotacionarJogador.action.canceled += DesativarRotacao;

        ativarTurbo.action.started += AtivarTurbo;
        ativarTurbo.action.canceled += DesativarTurbo;

        moverJogador.action.started += IniciarMovimento;

        inputDialogos.action.started += InteragindoDialogos;

        ativarAbsorver.action.started += AtivarAbsorver;

        ativarMenu.action.started += AtivarMenu;
    }

    #endregion

    // Essa função é chamada uma única vez por frame.
    void Update()
    {
        #region Tempo missão
        // Faz a contagem para iniciar a missão
        if (podeMover == false && informesSystem.dialogoAtual == 12 && continuaMissao == false)
        {
            // While ignition stays off at dialogue 12, one second counts down. Then ContinuaMissao
            // runs 5 s later, and it runs only once because continuaMissao latches.
            if (tempoMissao >= 0f) 
            {
                tempoMissao -= Time.deltaTime; // Diminiu o tempo
                if (tempoMissao < 0f) 
                {
                    // Pushing the value to -1 keeps the outer >= 0 test false, so Invoke is never
                    // scheduled twice.
                    tempoMissao = -1;
                    Invoke("ContinuaMissao", 5f);
                    continuaMissao = true;
                }
            }
        }

        // Faça o reset caso tenha ligado o jogador antes do tempo de espera
        if (informesSystem.dialogoAtual == 12 && podeMover == true && continuaMissao == false)
        {
            // Fique incrementando até chegar ao ponto que é 1(valor original)
            if (tempoMissao < 1f) 
            {
                // If the player turns ignition on during dialogue 12, the countdown climbs back to
                // 1 s. The player must then stay idle for a full second again.
                tempoMissao += Time.deltaTime;
                if (tempoMissao > 1f) 
                {
                    tempoMissao = 1f;
                }
            }
        }
        #endregion
    }

    // Essa função é chamada em intervalos de tempo fixos
    void FixedUpdate()
    {
        // While the wave is active, movement, turning and stop animations freeze. TerminouOnda
        // clears the flag.
        if (ativouOnda == false)
        {
            ChecaIgnicao(); // Checar se o jogo pode mover o personagem
            ChecaGiro(); // Checa se deve girar o personagem
            JogadorParou(); // Checa se o player parou de se mover
        }
    }

    #region Funções de ignição do jogador
    void AtivarTurbo(InputAction.CallbackContext context)
    {
        // The turbo works only after the mission flag is cleared and while the player is not
        // stunned by a hit.
        if (emMissao == false && foiAtingido == false)
        {
            sistemaSom.LigaTurbo();

            // ChecaAnimar restarts the vertical ramp from 0.5, so the blend rises from cruise
            // toward the turbo value of 1.
            ChecaAnimar();
            informesSystem.TurboPressionado();

            // Liga o turbo
            modoTurbo = true;

            // Aumenta a velocidade do personagem
            controladorJogador.TurboAtivado();

            // Partes que trocam as animações de turbo
            DireitaTurboOnVerdadeiro(); 
            EsquerdaTurboOnVerdadeiro(); 
            DireitaTurboOffFalso(); 
            EsquerdaTurboOffFalso(); 
        }
    }
    void IniciarMovimento(InputAction.CallbackContext context)
    {
        if (emMissao == false && foiAtingido == false)
        {
            // The move action toggles: the first press ignites, the next press cuts the engine.
            if (podeMover == false)
            {
                // Ativa todo os efeitos de leds ao redor do player
                efeitoBracoDireito.Play();
                efeitoBracoEsquerdo.Play();
                efeitoPernaDireita.Play();
                efeitoPernaEsquerda.Play();

                LigouIgnicao();
            }
            else
            {
                DesLigouIgnicao();
                if (informesSystem.dialogoAtual == 12)
                {
                    // Cutting the engine at dialogue 12 sets the countdown to 0, so Update climbs
                    // it back from 0 up to 1.
                    tempoMissao = 0f;
                }
            }
        }
    }
    void AtivarRotacao(InputAction.CallbackContext context)
    {
        if (emMissao == false && foiAtingido ==false) 
        {
            // Ativar o efeito de animação mais rápido
            controladorJogador.PodeRotacionar();
        }
    }
    void AtivarAbsorver(InputAction.CallbackContext context)
    {
        // Ligar o disparo de onda é liberado no diálogo 16
        if (informesSystem.dialogoAtual >= 16 && podeMover == false && podeGirar == false 
            && podeParar == false && ativouOnda == false && foiAtingido == false)
        {
            // Ativa a onda
            ativouOnda = true;
            animJogador.Play("Ativa Chip");
        }
    }
    void AtivarMenu(InputAction.CallbackContext context)
    {
        // Caso o menu esteja desligado
        if (menuAtivado == false)
        {
            AtivaMenu();
        }
        else 
        {
            DesativaMenu();
        }
    }
    void AtualizaRotacao(InputAction.CallbackContext context)
    {
        if (emMissao == false && foiAtingido == false)
        {
            controladorJogador.RotacionarJogador(context.action.ReadValue<float>());
        }
    }
    void AtualizarGiro(InputAction.CallbackContext context)
    {
        if (emMissao == false && foiAtingido == false)
        {
            // Normalising makes any stick or key magnitude give unit-direction input. A zero
            // vector normalises to zero.
            controladorJogador.GirarJogador(context.action.ReadValue<Vector2>().normalized.x, context.action.ReadValue<Vector2>().normalized.y);

            // Positive x turns right. The right turn lights the left arm and leg, on the outside
            // of the curve. The giroDireita latch makes this run once per direction change.
            if (context.action.ReadValue<Vector2>().x > 0)
            {
                // Reversing straight from left to right clears the old side first, so only one
                // direction flag is set at a time.
                if (giroEsquerda == true)
                {
                    DesativaHorizontalEsquerda();
                }

                if (giroDireita == false)
                {
                    // Resets the turn timer, so the horizontal ramp starts from 0 in the new
                    // direction.
                    ChecaTempoGiro();

                    // Ativar os led do personagem que estão do mesmo lado da curva
                    efeitoBracoEsquerdo.Play();
                    efeitoPernaEsquerda.Play();

                    // Dirige o personagem para direita
                    if (modoTurbo == true)
                    {
                        EsquerdaTurboOnVerdadeiro();
                        EsquerdaTurboOffFalso();
                    }
                    else 
                    {
                        EsquerdaTurboOnFalso();
                        EsquerdaTurboOffVerdadeiro();
                    }

                    giroDireita = true;
                }
            }
            if (context.action.ReadValue<Vector2>().x < 0)
            {
                if (giroDireita == true)
                {
                    DesativaHorizontalDireita();
                }

                if (giroEsquerda == false)
                {
                    ChecaTempoGiro();

                    // Ativar os led do personagem que estão do mesmo lado da curva
                    efeitoBracoDireito.Play();
                    efeitoPernaDireita.Play();

                    // Dirige o personagem para esquerda
                    if (modoTurbo == true)
                    {
                        DireitaTurboOnVerdadeiro();
                        DireitaTurboOffFalso();
                    }
                    else 
                    {
                        DireitaTurboOnFalso();
                        DireitaTurboOffVerdadeiro();
                    }

                    giroEsquerda = true;
                }
            }
        }
    }

    #endregion

    #region Funções de botões soltos
    void DesativarTurbo(InputAction.CallbackContext context)
    {
        if (emMissao == false && foiAtingido == false)
        {
            sistemaSom.DesligaTurbo();

            // Desativar o turbo
            DesativaTurbo();
            ChecaAnimar();
            voltaAoNormal = true;

            controladorJogador.TurboDesativado();
        }
    }
    void IniciarGiro(InputAction.CallbackContext context)
    {
        if (emMissao == false && foiAtingido == false)
        {
            // Caso esteja pressionando o turbo, faça o reset do horizontal a voltar ao normal
            if (horizontalFoiChecado == true)
            {
                horizontalFoiChecado = false;
            }

            if (podeGirar == false)
            {
                LigaFogoCombustor();
                podeGirar = true;
            }

            // Caso o jogador estiver andando, aumente a velocidade para dar o efeito de frenagem
            controladorJogador.PodeGirar();
        }
    }
    void InteragindoDialogos(InputAction.CallbackContext context)
    {
        // Só pode ser pressionado se estiver na area de interação do diálogo
        if (foiAtingido ==false) 
        {
            informesSystem.BotaoPressionado();
        }
    }
    void PararGiro(InputAction.CallbackContext context)
    {
        if (emMissao == false && foiAtingido == false)
        {
            DesativaEstaGirando();
            voltaAoNormalGiro = true;
            controladorJogador.PararGiro();
            // The side flags clear only when the stick has returned to centre, so a release that
            // still reads a direction keeps its flag.
            if (context.action.ReadValue<Vector2>().x == 0)
            {
                if (giroEsquerda == true)
                {
                    DesativaHorizontalEsquerda();
                }

                if (giroDireita == true)
                {
                    DesativaHorizontalDireita();
                }
            }

            // Caso o jogador não esteja se movendo, desligue o motor do combustor
            if (podeMover == false)
            {
                DesligaFogoCombustor();
            }
           
        }
    }
    void DesativarRotacao(InputAction.CallbackContext context)
    {
        if (emMissao == false && foiAtingido == false)
        {
            // Diminui a velocidade do rotacionador
            controladorJogador.PararRotacao();
        }
    }
    #endregion

    #region Ligar e Desligar o Menu

    // Função pública que abre o menu pelo canvas
    public void AtivaMenu() 
    {
        sistemaSom.PausaMusica();
        telaMenu.SetActive(true);
        // This is a near-zero time scale, not 0. Physics and animation crawl rather than stop, and
        // input callbacks still fire.
        Time.timeScale = 0.001f;
        menuAtivado = true;
    }

    // Função pública que fecha o menu pelo canvas
    public void DesativaMenu() 
    {
        sistemaSom.VoltaMusica();
        telaMenu.SetActive(false);
        Time.timeScale = 1f;
        menuAtivado = false;
    }
    #endregion

    #region Modificar apenas as animações das partes do traje

    #region Partes do lado direito
    void DireitaTurboOnVerdadeiro()
    {
        efeitoBracoDireito.SetBool("Turbo On", true);
        efeitoPernaDireita.SetBool("Turbo On", true);
    }
    void DireitaTurboOnFalso()
    {
        efeitoBracoDireito.SetBool("Turbo On", false);
        efeitoPernaDireita.SetBool("Turbo On", false);
    }
    void DireitaTurboOffVerdadeiro()
    {
        efeitoBracoDireito.SetBool("Turbo Off", true);
        efeitoPernaDireita.SetBool("Turbo Off", true);
    }
    void DireitaTurboOffFalso()
    {
        efeitoBracoDireito.SetBool("Turbo Off", false);
        efeitoPernaDireita.SetBool("Turbo Off", false);
    }
    #endregion

    #region Partes do lado esquerdo
    void EsquerdaTurboOnVerdadeiro()
    {
        efeitoBracoEsquerdo.SetBool("Turbo On", true);
        efeitoPernaEsquerda.SetBool("Turbo On", true);
    }
    void EsquerdaTurboOnFalso()
    {
        efeitoBracoEsquerdo.SetBool("Turbo On", false);
        efeitoPernaEsquerda.SetBool("Turbo On", false);
    }
    void EsquerdaTurboOffVerdadeiro()
    {
        efeitoBracoEsquerdo.SetBool("Turbo Off", true);
        efeitoPernaEsquerda.SetBool("Turbo Off", true);
    }
    void EsquerdaTurboOffFalso()
    {
        efeitoBracoEsquerdo.SetBool("Turbo Off", false);
        efeitoPernaEsquerda.SetBool("Turbo Off", false);
    }
    #endregion

    #endregion

    #region Funções de Ignição
    /// <summary>
    /// Runs each physics step. It ramps the "vertical" blend up to 0.5 (cruise) or 1 (turbo), or
    /// back down to 0.5 after the turbo ends. It also steers with the turn stick's x value.
    /// </summary>
    void ChecaIgnicao() 
    {
        if (podeMover == true)
        {
            // Inicie o efeito de ignição
            if (podeAnimar == true)
            {
                // Ir incrementando o tempo que está se movendo(fica se referenciando no valor caso esteja animando)
                tempoAnimacao += Time.deltaTime;
                
                // Caso o botão for pressionado, faça voltar ao normal
                if (voltaAoNormal == false)
                {
                    // Chegar até valor 0.5f no vertical
                    animJogador.SetFloat("vertical", tempoAnimacao, 0.1f, Time.deltaTime);
                    // SetFloat with damping approaches the target gradually, so these threshold
                    // checks snap the value once it is near the goal.
                    if (modoTurbo == false && animJogador.GetFloat("vertical") >= 0.5f)
                    {
                        animJogador.SetFloat("vertical", 0.5f);
                        DesativaAnimar();
                    }

                    // Caso esteja com turbo, faça o personagem ir até a animação do turbo pelo valor
                    if (modoTurbo == true && animJogador.GetFloat("vertical") >= 0.9f)
                    {
                        animJogador.SetFloat("vertical", 1f);
                        DesativaAnimar();
                    }
                }
                else 
                {
                    // O personagem volta ao normal (na animação da velocidade normal, caso esteja no turbo)
                    animJogador.SetFloat("vertical", -tempoAnimacao, 0.5f, Time.deltaTime);
                    if (animJogador.GetFloat("vertical") <= 0.5f)
                    {
                        animJogador.SetFloat("vertical", 0.5f);
                        DesativaAnimar();
                        voltaAoNormal = false;
                    }
                }
            }
           
            // Mova o jogador, mas sem alterar a animação, apenas o horizontal
            if (foiAtingido == false) 
            {
                controladorJogador.MoverJogador(girarJogador.action.ReadValue<Vector2>().x);
            }
        }
    }
    void LigouIgnicao()
    {
        LigaFogoCombustor();

        ZeraTempoAnimacao();
        podeParar = false; // A restart ends any stop ramp still running

        // The guard keeps PodeMover from being called again while already moving.
        if (podeMover == false) 
        {
            controladorJogador.PodeMover();
            podeMover = true;
        }

        AtivaAnimar(); 
    }
    #endregion

    #region Funções de comportamento do personagem (voltar as animações)

    #region Ativar e Desativar
    void AtivaAnimar() { podeAnimar = true; }
    void DesativaAnimar()
    {
        ZeraTempoAnimacao();
        podeAnimar = false;
    }
    void DesativaHorizontalEsquerda() { giroEsquerda = false; }
    void DesativaHorizontalDireita() { giroDireita = false; }
    void DesativaTurbo() 
    {
        EsquerdaTurboOnFalso();
        DireitaTurboOnFalso();
        EsquerdaTurboOffVerdadeiro();
        DireitaTurboOffVerdadeiro();
        modoTurbo = false;
    }
    void DesativaEstaGirando() { podeGirar = false; }
    void ResetaVoltaNormalGiro() { voltaAoNormalGiro = false; }
    #endregion

    #region Animações e Efeitos de Giro
    /// <summary>
    /// Drives the "horizontal" blend. The target is ±0.5 without turbo and ±1 with it, reached
    /// through damped ramps. After release the value returns to 0, or back to ±0.5 after a turbo
    /// turn.
    /// </summary>
    void ChecaGiro() {
        // Caso possa girar, ative a troca de animação no variável horizontal
        if (podeGirar == true)
        {
            if (zerouTempoGiro == true) 
            {
                // Re-arms the release reset below for the next time the stick is released.
                zerouTempoGiro = false; // Faça o zerouTempo ficar falso (importante)
            }

            tempoAnimacaoGiro += Time.deltaTime;
            if (modoTurbo == false)
            {
                // Faça a troca em parte pelo horizontal (para direita)
                if (giroDireita == true)
                {
                    // Chegar até o valor 0.5f
                    animJogador.SetFloat("horizontal", tempoAnimacaoGiro, 0.1f, Time.deltaTime);
                    if (animJogador.GetFloat("horizontal") >= 0.5f)
                    {
                        animJogador.SetFloat("horizontal", 0.5f);
                        DesativaEstaGirando();
                    }
                }

                // Faça a troca de animação pelo horizontal (para esquerda)
                if (giroEsquerda == true)
                {
                    // Chegar até o valor -0.5f
                    animJogador.SetFloat("horizontal", -tempoAnimacaoGiro, 0.1f, Time.deltaTime);
                    if (animJogador.GetFloat("horizontal") <= -0.5f)
                    {
                        animJogador.SetFloat("horizontal", -0.5f);
                        DesativaEstaGirando();
                    }
                }
            }
            else
            {
                // Caso esteja no modo Turbo, troque a animação usando os valores altos

                // Faça a troca em parte pelo horizontal (para direita)
                if (giroDireita == true)
                {
                    // Chegar até o valor 0.9f
                    animJogador.SetFloat("horizontal", tempoAnimacaoGiro, 0.1f, Time.deltaTime);
                    if (animJogador.GetFloat("horizontal") >= 0.9f)
                    {
                        // The value snaps to ±1 once it passes ±0.9, which matches the vertical
                        // turbo snapping.
                        animJogador.SetFloat("horizontal", 1);
                        DesativaEstaGirando();
                    }
                }

                // Faça a troca de animação pelo horizontal (para esquerda)
                if (giroEsquerda == true)
                {
                    // Chegar até o valor -.9f
                    animJogador.SetFloat("horizontal", -tempoAnimacaoGiro, 0.1f, Time.deltaTime);
                    if (animJogador.GetFloat("horizontal") <= -0.9f)
                    {
                        animJogador.SetFloat("horizontal", -1);
                        DesativaEstaGirando();
                    }
                }
            }
        }

        // Caso o botão pressionado for soltado, faça com que que todos os efeitos voltem ao normal
        // O personagem deve ficar na área centralizada e voltar a girar conforme o input for sendo pressionado
        if (girarJogador.action.ReadValue<Vector2>().x == 0 && animJogador.GetFloat("horizontal") != 0)
        {
            if (zerouTempoGiro == false) 
            {
                ChecaTempoGiro();
                zerouTempoGiro = true; // Diga que zerou o tempo
            }

            tempoAnimacaoGiro += Time.deltaTime;
            // Decremente até chegar no 0
            if (animJogador.GetFloat("horizontal") > 0 && animJogador.GetFloat("horizontal") <= 0.5f)
            {
                animJogador.SetFloat("horizontal", -tempoAnimacaoGiro, 0.5f, Time.deltaTime);
                if (animJogador.GetFloat("horizontal") <= 0) 
                {
                    animJogador.SetFloat("horizontal", 0);
                    ResetaVoltaNormalGiro();
                }
            }

            // Faça a mesma situação mas respectivo aos valores negativos
            if (animJogador.GetFloat("horizontal") < 0 && animJogador.GetFloat("horizontal") >= -0.5f)
            {
                animJogador.SetFloat("horizontal", tempoAnimacaoGiro, 0.5f, Time.deltaTime);
                if (animJogador.GetFloat("horizontal") >= 0)
                {
                    animJogador.SetFloat("horizontal", 0);
                    ResetaVoltaNormalGiro();
                }
            }
        }

        // Faça voltar ao normal se o turbo não for ligado
        if (voltaAoNormalGiro == true)
        {
            tempoAnimacaoGiro += Time.deltaTime;

            // Decremente o valor até acabar em 0.5f
            if (animJogador.GetFloat("horizontal") > 0.5f)
            {
                animJogador.SetFloat("horizontal", -tempoAnimacaoGiro, 0.5f, Time.deltaTime);
                if (animJogador.GetFloat("horizontal") <= 0.5f)
                {
                    animJogador.SetFloat("horizontal", 0.5f);
                    ChecaTempoGiro();
                    ResetaVoltaNormalGiro();
                }
            }

            // Realize a mesma coisa mas nos valores negativos
            if (animJogador.GetFloat("horizontal") < -0.5f)
            {
                animJogador.SetFloat("horizontal", -0.5f);
                ChecaTempoGiro();
                ResetaVoltaNormalGiro();
            }
        }
    }
    #endregion

    #region Zerar o tempo da animação
    void ChecaAnimar() 
    {
        if (podeAnimar == false) 
        {
            // Starting both timers at 0.5 instead of 0 gives the damped ramps a head start.
            // Because of the podeAnimar guard, an animation already running is not reset.
            tempoAnimacao = 0.5f; // Começa a animação a partir do valor especificado
            tempoAnimacaoGiro = 0.5f;

            AtivaAnimar();
        }
    }
    void ChecaTempoGiro()
    {
        if (tempoAnimacaoGiro != 0)
        {
            tempoAnimacaoGiro = 0f;
        }
    }
    void ZeraTempoAnimacao() 
    {
        if (tempoAnimacao != 0)
        {
            tempoAnimacao = 0f;
        }
    }
    #endregion

    #region Checar se o Player Parou de Forma Geral
    /// <summary>
    /// Called every physics step. It only acts after the engine is cut, and it clears both turn
    /// flags so no side ramp restarts.
    /// </summary>
    void JogadorParou() 
    {
        if (podeParar == true)
        {
            giroEsquerda = false;
            giroDireita = false;
            ParouDeMover();
        }
    }
    void ParouDeMover() 
    {
        // Decrementar o botão que for sendo segurado para ir diminuindo o movimento em Z(para frente)
        tempoAnimacao -= Time.deltaTime;

        // Animação de parar o jogador
        animJogador.SetFloat("vertical", tempoAnimacao, 0.5f, Time.deltaTime);
        // Reaching 0 ends the stop once: the fire and propulsion sound go off, and
        // horizontalFoiChecado blocks a repeat until the next stop or IniciarGiro re-arms it.
        if (horizontalFoiChecado == false && animJogador.GetFloat("vertical") <= 0) 
        {
            // Resetar os efeitos
            DesligaFogoCombustor();
            ZeraTempoAnimacao();
            animJogador.SetFloat("vertical", 0);
            horizontalFoiChecado = true;
            podeParar = false;
        }
    }
    #endregion

    #region Desligar Ignição

    void DesLigouIgnicao() 
    {
        podeMover = false; 
        horizontalFoiChecado = false;
        podeParar = true; // Caso o jogador soltou o botão, permita com que a animação de "andar" diminua e chegar no "idle"
        controladorJogador.PararJogador(); // Voltar a velocidade original do jogador
    }
    #endregion

    #endregion

    #region Funções do Fogo do Combustor(Motor traseiro)
    void LigaFogoCombustor() 
    {
        fogoCombustor.Play();
        sistemaSom.LigaPropulsor();
    }
    void DesligaFogoCombustor(){
        fogoCombustor.Stop();
        sistemaSom.DesligaPropulsor();
    }
    #endregion

    #region Funções de Missão

    public void EmMissao() { emMissao = true; }
    public void SemMissao() { emMissao = false; }
    /// <summary>
    /// Called through Invoke by its name as a string, so renaming this method silently breaks the
    /// dialogue-12 advance.
    /// </summary>
    private void ContinuaMissao() 
    {
        animJogador.Play("Coloca Chip");     
        informesSystem.MudaDialogo(13);
        controladorJogador.AtivaOndas();
    }
    public void AcionaMissaoSlider() { sistemaMissao.PodePreencher(); }

    #endregion

    #region Chamada Onda Absorver

    /// <summary>
    /// Called by SistemaOnda when its animation ends, which re-enables FixedUpdate control and the
    /// next wave.
    /// </summary>
    public void TerminouOnda() 
    {
        if (ativouOnda) 
        {
            ativouOnda = false;
        }
    }
    public void AcionaOndas() 
    {
        equipamentoAbsorver.SetActive(true);
        controlaOnda.IniciaOnda();
    }
    #endregion

    #region Caso seja atingindo e volte a recuperar o controle

    /// <summary>
    /// Idempotent: a second hit while stunned does nothing. Control returns only through
    /// SeRecuperou.
    /// </summary>
    public void FoiAtingido() 
    {
        if (foiAtingido == false)
        {
            foiAtingido = true;
            DesLigouIgnicao();
            DesligaFogoCombustor();
        }
    }

    public void SeRecuperou() 
    {
        if (foiAtingido == true) 
        {
            foiAtingido = false;
        }
    }

    #endregion

    #region Desregistrar Delegates
    public void DesregistraDelegates()
    {
        girarJogador.action.started -= IniciarGiro;
        girarJogador.action.performed -= AtualizarGiro;
        girarJogador.action.canceled -= PararGiro;

        rotacionarJogador.action.started -= AtivarRotacao;
        rotacionarJogador.action.performed -= AtualizaRotacao;
        rotacionarJogador.action.canceled -= DesativarRotacao;

        ativarTurbo.action.started -= AtivarTurbo;
        ativarTurbo.action.canceled -= DesativarTurbo;

        moverJogador.action.started -= IniciarMovimento;

        inputDialogos.action.started -= InteragindoDialogos;

        ativarAbsorver.action.started -= AtivarAbsorver;

        ativarMenu.action.started -= AtivarMenu;
    }

    private void OnDestroy()
    {
        DesregistraDelegates();
    }
    #endregion
}
