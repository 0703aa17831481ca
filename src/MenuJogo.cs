/*
 * In-game settings and pause menu. Start restores volumes, sensitivities and quality level from
 * PlayerPrefs, and every change is saved under the same keys the main menu uses, so a value set in
 * one menu loads in the other. Sensitivity also goes straight to the PlayerControl fields, so
 * changes apply while playing. VoltarAoMenu loads the "Menu" scene and Sair quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using TMPro;

public class MenuJogo : MonoBehaviour
{

    public AudioMixer somGeral;

    /// <summary>
    /// Receives the sensitivity values both in Start and on every slider change.
    /// </summary>
    public PlayerControl sistemaJogador;

    public GameObject telaOpcoes;

    public GameObject telaAjuda;

    /// <summary>
    /// Starts true, so help counts as open when the scene loads and the first AbreTelaAjuda call
    /// hides it.
    /// </summary>
    private bool ajudaFoiAberto = true;

    private bool opcoesFoiAberto;

    public Slider volumeMusica;

    public Slider volumeEfeitos;

    public Slider sensibilidadeHorizontal;

    public Slider sensibilidadeVertical;

    public TMP_Dropdown qualidadeGrafico;

    public Toggle fullScreen;

    void Start()
    {
        // A saved volume of exactly 0 is skipped like a missing key, leaving the slider and the
        // mixer at their defaults.
        if (PlayerPrefs.GetFloat("volumeMusica") != 0)
        {
            volumeMusica.value = PlayerPrefs.GetFloat("volumeMusica");
            somGeral.SetFloat("VolumeMusica", PlayerPrefs.GetFloat("volumeMusica"));
        }
        if (PlayerPrefs.GetFloat("volumeEfeitos") != 0)
        {
            volumeEfeitos.value = PlayerPrefs.GetFloat("volumeEfeitos");
            somGeral.SetFloat("VolumeEfeitos", PlayerPrefs.GetFloat("volumeEfeitos"));
        }
        // A missing key reads as 0 and is skipped, so the slider and the player controller keep
        // their own values.
        if (PlayerPrefs.GetFloat("sensibilidadeHorizontal") != 0)
        {
            sensibilidadeHorizontal.value = PlayerPrefs.GetFloat("sensibilidadeHorizontal");
            sistemaJogador.sensibilidadeHorizontal = PlayerPrefs.GetFloat("sensibilidadeHorizontal");
        }
        if (PlayerPrefs.GetFloat("sensibilidadeVertical") != 0)
        {
            sensibilidadeVertical.value = PlayerPrefs.GetFloat("sensibilidadeVertical");
            sistemaJogador.sensibilidadeVertical = PlayerPrefs.GetFloat("sensibilidadeVertical");
        }
        // Reapplies the saved quality level only when it differs; a missing key reads as the
        // current level.
        if (PlayerPrefs.GetInt("qualidadeGrafica", QualitySettings.GetQualityLevel()) != QualitySettings.GetQualityLevel())
        {
            qualidadeGrafico.value = PlayerPrefs.GetInt("qualidadeGrafica");
            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("qualidadeGrafica"));
        }
    }

    /// <summary>
    /// Writes the new value back to the slider, to PlayerPrefs and to the mixer's exposed
    /// "VolumeMusica" parameter.
    /// </summary>
    public void AlteraVolumeMusica(float novoVolume)
    {
        volumeMusica.value = novoVolume;
        PlayerPrefs.SetFloat("volumeMusica", novoVolume);
        somGeral.SetFloat("VolumeMusica", novoVolume);
    }

    public void AlteraVolumeEfeitos(float novoVolume)
    {
        volumeEfeitos.value = novoVolume;
        PlayerPrefs.SetFloat("volumeEfeitos", novoVolume);
        somGeral.SetFloat("VolumeEfeitos", novoVolume);
    }

    /// <summary>
    /// Also sets the live player value, so the new sensitivity applies without reloading the scene.
    /// </summary>
    public void AlteraSensibilidadeHorizontal(float novaSensibilidade)
    {
        sensibilidadeHorizontal.value = novaSensibilidade;
        PlayerPrefs.SetFloat("sensibilidadeHorizontal", novaSensibilidade);
        sistemaJogador.sensibilidadeHorizontal = novaSensibilidade;
    }

    public void AlteraSensibilidadeVertical(float novaSensibilidade)
    {
        sensibilidadeVertical.value = novaSensibilidade;
        PlayerPrefs.SetFloat("sensibilidadeVertical", novaSensibilidade);
        sistemaJogador.sensibilidadeVertical = novaSensibilidade;
    }

    /// <summary>
    /// Applied at once and saved for the next Start of either menu.
    /// </summary>
    public void AlteraQualidadeGrafica(int novaQualidade)
    {
        QualitySettings.SetQualityLevel(novaQualidade);
        PlayerPrefs.SetInt("qualidadeGrafica", novaQualidade);
    }

    /// <summary>
    /// Applied to the screen but not saved to PlayerPrefs.
    /// </summary>
    public void AlteraFullscreen(bool novoEstado)
    {
        Screen.fullScreen = novoEstado;
    }

    /// <summary>
    /// Closes help if it is flagged open, then flips the options panel.
    /// </summary>
    public void AbreTelaOpcoes()
    {
        if (ajudaFoiAberto == true)
        {
            telaAjuda.SetActive(false);
            ajudaFoiAberto = false;
        }
        if (opcoesFoiAberto == false)
        {
            telaOpcoes.SetActive(true);
            opcoesFoiAberto = true;
        }
        else
        {
            telaOpcoes.SetActive(false);
            opcoesFoiAberto = false;
        }
    }

    /// <summary>
    /// Closes options if open, then flips the help panel.
    /// </summary>
    public void AbreTelaAjuda()
    {
        if (opcoesFoiAberto == true)
        {
            telaOpcoes.SetActive(false);
            opcoesFoiAberto = false;
        }
        if (ajudaFoiAberto == false)
        {
            telaAjuda.SetActive(true);
            ajudaFoiAberto = true;
        }
        else
        {
            telaAjuda.SetActive(false);
            ajudaFoiAberto = false;
        }

    }

    /// <summary>
    /// Loads by scene name, so the "Menu" scene must be in the build.
    /// </summary>
    public void VoltarAoMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void Sair()
    {
        Application.Quit();
    }

}
