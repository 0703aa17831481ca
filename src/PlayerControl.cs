/*
 * Flies the player ship from held-button input and tracks fuel and wave charge. The input methods
 * store target speeds and turn rates. The Pode methods set flags and the fuel rate when a hold
 * starts, and the Parar methods clear them. FixedUpdate applies the flagged motions with smoothing
 * and drains fuel at the current rate. Trigger contacts and absorption calls report pickups to the
 * mission system, and running out of fuel or waves asks the cinematic system for the defeat
 * sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{
    public Servidor sistemaGeral;
    public SistemaSom sistemaSom;
    public Slider combustivelTraje;
    public Slider ondaTraje;
    public Rigidbody corpoJogador;
    public GameObject ondaTrajeUI;
    public GameObject defesasUI;
    public float velocidadeMovimento = 50f;
    public float velocidadeRotacao = 50f;
    public float totalCombustivel = 1000f;
    public float consumoCombustivel = 1;
    public float suavizaMovimento = 5f;
    public float suavizaRotacao = 0.2f;
    public float sensibilidadeHorizontal = 4f;
    public float sensibilidadeVertical = 4f;

    /// <summary>
    /// Target speed: x is forward speed and z is sideways speed; set by MoverJogador and zeroed by
    /// PararJogador.
    /// </summary>
    Vector3 novaVelocidade = Vector3.zero;
    Vector3 velocidadeDesejada = Vector3.zero;
    Vector3 rotacaoDesejada = Vector3.zero;
    Vector2 novoGiro = Vector2.zero;

    bool podeMover;
    bool podeGirar;
    bool podeRotacionar;
    /// <summary>
    /// The first pulsar only unlocks the mission slider and gives no fuel.
    /// </summary>
    bool primeiroPulsar = true;
    bool modoTurbo;

    /// <summary>
    /// Wave charge; the slider shows it divided by 100, so the starting 50 shows as 0.5.
    /// </summary>
    float totalOnda = 50f;
    float novaRotacaoDesejada;
    float novaRotacao;

    void FixedUpdate()
    {
        // rotaciona a nave para cima e baixo e esquerda e direita
        if (podeGirar)
        {
            // Eases toward the held input by suavizaRotacao × deltaTime, 0.2 × 0.02 = 0.004 per
            // step at Unity's default fixed step, so turning ramps up slowly.
            rotacaoDesejada = Vector3.Lerp(rotacaoDesejada, novoGiro, suavizaRotacao * Time.deltaTime);

            if (rotacaoDesejada.x != 0)
            {
                // Yaw and pitch are scaled by velocidadeMovimento, not velocidadeRotacao.
                transform.Rotate(Vector3.up, rotacaoDesejada.x * velocidadeMovimento * Time.deltaTime);
            }

            if (rotacaoDesejada.y != 0)
            {
                transform.Rotate(Vector3.right, rotacaoDesejada.y * velocidadeMovimento * Time.deltaTime);
            }
        }

        // rotaciona a nave 360 graus
        if (podeRotacionar)
        {
            transform.Rotate(0, 0, novaRotacao * velocidadeRotacao * Time.deltaTime);
        }

        // move a nave para a frente e para os lados
        if (podeMover)
        {
            // While moving, forward always gets the full x speed; z adds strafing to the right or
            // left.
            velocidadeDesejada =
                corpoJogador.transform.forward * novaVelocidade.x
                + corpoJogador.transform.right * novaVelocidade.z;

            // Closes suavizaMovimento × deltaTime of the gap each step: 5 × 0.02 = 0.1, a tenth
            // per fixed step.
            corpoJogador.linearVelocity = Vector3.Lerp(corpoJogador.linearVelocity, velocidadeDesejada, suavizaMovimento * Time.deltaTime);
        }

        // faz o combustivel do jogador reduzir conforme o tempo passa
        if (totalCombustivel > 0f)
        {
            // Drains consumoCombustivel units per second; 1000 units at the idle rate of 1 last
            // 1000 seconds. The slider shows total / 100.
            totalCombustivel -= Time.deltaTime * consumoCombustivel;
            combustivelTraje.value = totalCombustivel / 100f;

            // Defeat is requested once, on the step the total crosses zero, because the block is
            // skipped while fuel stays at or below zero.
            if(totalCombustivel <= 0f)
            {
                sistemaGeral.sistemaMissao.sistemaCinema.PreparaDerrota();
            }
        }
    }

    // coleta de materiais de forma passiva
    public void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag("Pulsar"))
        {
            collision.gameObject.GetComponent<PulsarSystem>().PulsarColetado();
            sistemaSom.PulsarColetado();

            if (primeiroPulsar)
            {
                sistemaSom.ObjetivoColetado();
                sistemaGeral.AcionaMissaoSlider();
                sistemaGeral.informesSystem.PreparaDialogo();
                sistemaGeral.informesSystem.BotaoPressionado();
                primeiroPulsar = false;
            }
            else
            {
                // Later pulsars count toward mission 1 and refuel 30 units.
                sistemaGeral.informesSystem.sistemaMissoes.ChecaMissao(1);
                totalCombustivel += 30f;
            } 
        }

        if (collision.gameObject.CompareTag("Chip"))
        {
            // The chip is removed through the same PulsarSystem component as pulsars.
            collision.gameObject.GetComponent<PulsarSystem>().PulsarColetado();
            sistemaSom.ObjetivoColetado();
            sistemaGeral.informesSystem.sistemaMissoes.ChecaMissao(2);
        }

        if (collision.gameObject.CompareTag("Mini Asteroide"))
        {
            sistemaSom.SomImpacto();
            sistemaGeral.animJogador.Play("Atingido");
            // Contact with an asteroid only reports a hit; absorbing one goes through
            // AsteroideAbsorvido.
            sistemaGeral.FoiAtingido();
        }
    }

    // verifica se o jogador está acelerando
    public void PodeMover()
    {
        // The fuel rate changes only on the transition into movement: 2, or 4 in turbo.
        if (!podeMover)
        {
            if(!modoTurbo)
            {
                consumoCombustivel = 2;
            }
            else
            {
                consumoCombustivel = 4;
            }

            podeMover = true;
        }
    }

    // verifica se o jogador está girando para o lado
    public void PodeGirar()
    {
        if (!podeGirar)
        {
            if (!modoTurbo)
            {
                consumoCombustivel = 4;
            }
            else
            {
                consumoCombustivel = 8;
            }

            podeGirar = true;
        }
    }

    // verifica se o jogador está rotacionando
    public void PodeRotacionar()
    {
        if (!podeRotacionar)
        {
            if (!modoTurbo)
            {
                consumoCombustivel = 8;
            }
            else
            {
                consumoCombustivel = 12;
            }

            podeRotacionar = true;
        }
    }

    // move o player ao apertar o botão para segurar
    public void MoverJogador(float botaoAD)
    {
        if (!modoTurbo)
        {
            // Example: velocidadeMovimento 50 and botaoAD -1 give (50, 0, -50), or (100, 0, -100)
            // in turbo.
            novaVelocidade = new Vector3(velocidadeMovimento, 0, botaoAD * velocidadeMovimento);
        }
        else
        {
            novaVelocidade = new Vector3(velocidadeMovimento * 2, 0, botaoAD * velocidadeMovimento * 2);
        }    
    }

    // gira o player ao apertar o botão para segurar
    public void GirarJogador(float botaoLEFTRIGHT, float botaoUPDOWN)
    {
        if (!modoTurbo)
        {
            // Left-right input goes to x (yaw) scaled by sensibilidadeVertical, and up-down goes
            // to y (pitch) scaled by sensibilidadeHorizontal; turbo doubles both.
            novoGiro = new Vector2(botaoLEFTRIGHT * sensibilidadeVertical, botaoUPDOWN * sensibilidadeHorizontal);
        }
        else
        {
            novoGiro = new Vector2(botaoLEFTRIGHT * sensibilidadeVertical * 2, botaoUPDOWN * sensibilidadeHorizontal * 2);
        }
    }

    // rotaciona o player ao apertar o botão para segurar
    public void RotacionarJogador(float botaoQE)
    {
        if (!modoTurbo)
        {
            novaRotacaoDesejada = botaoQE * sensibilidadeVertical;
        }
        else
        {
            novaRotacaoDesejada = botaoQE * sensibilidadeVertical * 2;
        }

        // Smoothing happens per call, not per physics step. Mathf.Lerp clamps t, so with
        // velocidadeRotacao 50, any deltaTime of 0.02 or more sets novaRotacao to the target at
        // once.
        novaRotacao = Mathf.Lerp(novaRotacao, novaRotacaoDesejada, velocidadeRotacao * Time.deltaTime);
    }

    // para movimentação do player ao parar de segurar
    public void PararJogador(){

        // Velocity is zeroed outright rather than eased, so the ship stops the moment the button
        // is released.
        corpoJogador.linearVelocity = Vector3.zero;
        novaVelocidade = Vector3.zero;

        if (podeMover)
        {
            podeMover = false;
        }

        // Releasing one action drops the rate to that of the actions still held, or to idle.
        ResetaConsumoCombustivel();
    }

    // para o giro ao parar de segurar o botão
    public void PararGiro()
    {
        if (podeGirar)
        {
            podeGirar = false;
        }

        ResetaConsumoCombustivel();
    }

    // para a rotação ao parar de segurar o botão
    public void PararRotacao()
    {
        if (podeRotacionar)
        {
            podeRotacionar = false;
        }

        ResetaConsumoCombustivel();
    }

    public void AsteroideAbsorvido()
    {
        // The charge has no cap; each asteroid adds 20 and also counts toward the mission 5 goal.
        totalOnda += 20;
        AtualizaAbsorver();     
        sistemaGeral.informesSystem.sistemaMissoes.ChecaMissao(3);
    }

    public void FraquezaAbsorvida()
    {
       AtualizaAbsorver();
       sistemaGeral.informesSystem.sistemaMissoes.ChecaMissao(4);
    }

    public void AtivaOndas()
    {
        AtualizaAbsorver();
        defesasUI.SetActive(true);
        ondaTrajeUI.SetActive(true);
    }

    public void OndaUsada()
    {
        // Each wave costs 10. From 50 with no absorption, the fifth use reaches 0 and triggers
        // defeat without refreshing the slider.
        totalOnda -= 10;

        if (totalOnda <= 0f)
        {
            sistemaGeral.sistemaMissao.sistemaCinema.PreparaDerrota();
        }
        else
        {
            AtualizaAbsorver();
        }
    }

    public void TocaColetor()
    {
        sistemaSom.TocaColetor();
    }

    void AtualizaAbsorver()
    {
        ondaTraje.value = totalOnda / 100f;
    }

    public void PodeSeRecuperar()
    {
        sistemaGeral.SeRecuperou();
    }

    public void AnimaOnda()
    {
        sistemaGeral.AcionaOndas();
    }

    public void TurboDesativado()
    {
        modoTurbo = false;

    }

    public void TurboAtivado()
    {
        modoTurbo = true;
    }

    /// <summary>
    /// Picks the rate of the costliest action still held: roll 8, turn 4, move 2, idle 1, or 12, 8,
    /// 4, 2 in turbo. Example: holding roll and move, then releasing roll, gives 2.
    /// </summary>
    void ResetaConsumoCombustivel()
    {
        if (!modoTurbo)
        {
            consumoCombustivel = podeRotacionar ? 8 : podeGirar ? 4 : podeMover ? 2 : 1;
        }
        else
        {
            consumoCombustivel = podeRotacionar ? 12 : podeGirar ? 8 : podeMover ? 4 : 2;
        }
    }
}
