/*
 * Plays the scene's sounds through a fixed set of AudioSources, each public method assigning a
 * clip, loop flag and sometimes volume before calling Play. Several methods share one source, so a
 * newer sound replaces the one playing there: tocaCenario serves asteroid, pulsar and dialogue
 * sounds, tocaMissao serves the notice and objective sounds, and tocaTraje serves impact and
 * thruster sounds. The normalAtivado flag pairs LigaPropulsor with DesligaPropulsor so the looping
 * thruster clip starts once per on/off cycle.
 */
using UnityEngine;

public class SistemaSom : MonoBehaviour
{
    [Header("Musica Fundo")]
    public AudioSource tocaMusica;

    [Header("Efeitos Sonoros 3D")]
    public AudioSource tocaEfeito;
    public AudioSource tocaCenario;

    [Header("Efeitos Sonoros 2D")]
    public AudioSource tocaTraje;
    public AudioSource tocaMissao;
    public AudioSource tocaIdle;
    public AudioSource tocaColetor;
    public AudioSource tocaAvisos;

    [Header("Clips Audios Fundo")]
    public AudioClip musicaJogoPadrao;
    public AudioClip musicaChefao;
    public AudioClip musicaFinal;

    [Header("Clips Efeitos Sonoros")]
    public AudioClip efeitoPulsarColetado;
    public AudioClip efeitoAsteroideColetado;
    public AudioClip efeitoImpacto;

    [Header("Clips Efeitos Traje")]
    public AudioClip efeitoTrajeIdle;
    public AudioClip efeitoLigaPropulsor;
    public AudioClip efeitoDesligaPropulsor;
    public AudioClip efeitoLigaTurbo;
    public AudioClip efeitoDesligaTurbo;
    public AudioClip efeitoColetorAsteroide;

    [Header("Clips Efeitos Avisos")]
    public AudioClip efeitoNovoAviso;
    public AudioClip efeitoNovoObjetivo;
    public AudioClip efeitoObjetivoColetado;
    public AudioClip efeitoObjetivoConcluido;
    public AudioClip efeitoNovoDialogo;

    /// <summary>
    /// Set after the first Update so the startup stop runs once.
    /// </summary>
    bool primeiraVez;
    /// <summary>
    /// True while the thruster loop plays on tocaTraje; blocks LigaPropulsor from restarting it
    /// until DesligaPropulsor clears it.
    /// </summary>
    bool normalAtivado;

    void Update()
    {
        // On the first frame, stops the idle, suit and mission sources; if Servidor's Start ran
        // first, the idle loop and off clip it started through DesligaPropulsor are silenced here.
        if (primeiraVez == false) 
        {
            // Pausar tudo que está tocando
            tocaIdle.Stop(); 
            tocaTraje.Stop(); 
            tocaMissao.Stop();

            primeiraVez = true;
        }
    }

    #region Controle de Som da Cena

    public void PausaMusica() 
    {
        tocaMusica.Pause();
    }

    public void VoltaMusica() 
    {
        tocaMusica.Play();
    }
    /// <summary>
    /// Loops the idle suit hum at 0.4 volume on its own source; used when the thruster turns off
    /// and when the default music starts.
    /// </summary>
    void TocaTrajeIdle() 
    {
        tocaIdle.clip = efeitoTrajeIdle; // Tocar o som de idle
        tocaIdle.loop = true; // Quando acabar, toque novamente
        tocaIdle.volume = 0.4f;
        tocaIdle.Play(); // Reproduzir
    }
    #endregion

    #region Efeitos sonoros gerais
    /// <summary>
    /// Shares tocaTraje with the thruster sounds, so it replaces a running thruster clip; volume is
    /// set each time because the thruster methods leave 0.8 or 0.3 behind.
    /// </summary>
    public void SomImpacto() 
    {
        tocaTraje.clip = efeitoImpacto;
        tocaTraje.loop = false;
        tocaTraje.volume = 1;
        tocaTraje.Play();
    }

    /// <summary>
    /// The tocaMissao sounds never set volume, so they play at whatever volume that source already
    /// has.
    /// </summary>
    public void NovoAviso() 
    {
        tocaMissao.clip = efeitoNovoAviso;
        tocaMissao.loop = false;
        tocaMissao.Play();
    }

    public void ObjetivoConcluido() 
    {
        tocaMissao.clip = efeitoObjetivoConcluido;
        tocaMissao.loop = false;
        tocaMissao.Play();
    }
    /// <summary>
    /// Volume is set per call because the pulsar and dialogue sounds lower tocaCenario to 0.3;
    /// without this the asteroid sound would stay quiet after them.
    /// </summary>
    public void AsteroideColetado() 
    {
        tocaCenario.clip = efeitoAsteroideColetado;
        tocaCenario.loop = false;
        tocaCenario.volume = 1; // Ajustar volume
        tocaCenario.Play();
    }

    public void NovoDialogo() 
    {
        tocaCenario.clip = efeitoNovoDialogo;
        tocaCenario.loop = false;
        tocaCenario.volume = 0.3f; // Ajustar volume
        tocaCenario.Play();
    }
    public void TocaColetor() 
    {
        tocaColetor.clip = efeitoColetorAsteroide;
        tocaColetor.loop = false;
        tocaColetor.Play();
    }

    public void NovoObjetivo() 
    {
        tocaMissao.clip = efeitoNovoObjetivo;
        tocaMissao.loop = false;
        tocaMissao.Play();
    }

    public void ObjetivoColetado() 
    {
        tocaMissao.clip = efeitoObjetivoColetado;
        tocaMissao.loop = false;
        tocaMissao.Play();
    }

    public void PulsarColetado() 
    {
        tocaCenario.clip = efeitoPulsarColetado;
        tocaCenario.loop = false;
        tocaCenario.volume = 0.3f; // Ajustar volume
        tocaCenario.Play();
    }
    #endregion

    #region Musica Fundo
    /// <summary>
    /// Starts the idle suit loop together with the looping default track.
    /// </summary>
    public void TocaMusicaPadrao() 
    {
        TocaTrajeIdle();
        tocaMusica.clip = musicaJogoPadrao;
        tocaMusica.loop = true;
        tocaMusica.Play();
    }
    #endregion

    #region Efeitos Ligar e Desligar Combustor

    /// <summary>
    /// Stops the idle hum and loops the thruster clip at 0.8; repeat calls while it is on do
    /// nothing, so the loop is not restarted from its beginning.
    /// </summary>
    public void LigaPropulsor() 
    {
        if (normalAtivado == false) 
        {
            tocaIdle.Stop();

            // Configuração do clip para se movimentar
            tocaTraje.clip = efeitoLigaPropulsor;
            tocaTraje.loop = true;
            tocaTraje.volume = 0.8f;
            tocaTraje.Play();

            normalAtivado = true; // Impede de reiniciar o clip enquanto estiver tocando
        }
    }

    /// <summary>
    /// Always restarts the idle loop and plays the one-shot off clip at 0.3, even if the thruster
    /// was not on, then re-arms LigaPropulsor.
    /// </summary>
    public void DesligaPropulsor()
    {
        TocaTrajeIdle();

        // Configuração do clip para parar de se movimentar
        tocaTraje.clip = efeitoDesligaPropulsor;
        tocaTraje.loop = false;
        tocaTraje.volume = 0.3f;
        tocaTraje.Play();

        normalAtivado = false; // Volta a permitir de tocar o efeitoLigaPropulsor
    }

    #endregion

    #region Efeitos de Turbo

    /// <summary>
    /// Turbo on and off clips share tocaEfeito, so a quick release cuts off the start sound.
    /// </summary>
    public void LigaTurbo() 
    {
        tocaEfeito.clip = efeitoLigaTurbo;
        tocaEfeito.loop = false;
        tocaEfeito.Play();
    }

    public void DesligaTurbo() 
    {
        tocaEfeito.clip = efeitoDesligaTurbo;
        tocaEfeito.loop = false;
        tocaEfeito.Play();
    }
    #endregion

    #region Musicas Especiais
    /// <summary>
    /// Boss and final tracks replace the current clip on the same looping music source.
    /// </summary>
    public void TocaMusicaChefao() 
    {
        tocaMusica.clip = musicaChefao;
        tocaMusica.loop = true;
        tocaMusica.Play();
    }

    public void TocaMusicaFinal() 
    {
        tocaMusica.clip = musicaFinal;
        tocaMusica.loop = true;
        tocaMusica.Play();

    }
    #endregion
}
