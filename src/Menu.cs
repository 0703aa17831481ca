/*
 * Main-menu settings and navigation. Start reads saved volumes, sensitivities and quality level
 * from PlayerPrefs into the UI and the audio mixer, and each Altera handler saves its new value
 * and applies it. Opening the options or help panel closes the other one. Jogar loads the "Jogo"
 * scene and Sair quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using TMPro;

public class Menu : MonoBehaviour {

    public AudioMixer somGeral;

    public GameObject telaOpcoes;

    public GameObject telaAjuda;

    /// <summary>
    /// Starts true, so help counts as open when the scene loads and the first AbreTelaAjuda call
    /// hides it.
    /// </summary>
    private bool ajudaFoiAberto = true;

    /// <summary>
    /// Starts false, so the first AbreTelaOpcoes call shows the options panel.
    /// </summary>
    private bool opcoesFoiAberto;

    public Slider volumeMusica;

    public Slider volumeEfeitos;

    public Slider sensibilidadeHorizontal;

    public Slider sensibilidadeVertical;

    public TMP_Dropdown qualidadeGrafico;

    public Toggle fullScreen;

    void Start()
    {
        // A saved volume of exactly 0 is skipped like a missing key, so both the slider and the
        // mixer keep their defaults.
        if(PlayerPrefs.GetFloat("volumeMusica") != 0) {
            volumeMusica.value = PlayerPrefs.GetFloat("volumeMusica");
            somGeral.SetFloat("VolumeMusica", PlayerPrefs.GetFloat("volumeMusica"));
        }
        if(PlayerPrefs.GetFloat("volumeEfeitos") != 0) {
            volumeEfeitos.value = PlayerPrefs.GetFloat("volumeEfeitos");
            somGeral.SetFloat("VolumeEfeitos", PlayerPrefs.GetFloat("volumeEfeitos"));
        }
        // A missing key reads as 0 and is skipped, so the slider keeps its own value.
        if(PlayerPrefs.GetFloat("sensibilidadeHorizontal") != 0) {
            sensibilidadeHorizontal.value = PlayerPrefs.GetFloat("sensibilidadeHorizontal");
        }
        if(PlayerPrefs.GetFloat("sensibilidadeVertical") != 0) {
            sensibilidadeVertical.value = PlayerPrefs.GetFloat("sensibilidadeVertical");
        }
        // A missing key reads as the current level, so the default quality is kept.
        if(PlayerPrefs.GetInt("qualidadeGrafica", QualitySettings.GetQualityLevel()) != QualitySettings.GetQualityLevel()) {
            qualidadeGrafico.value = PlayerPrefs.GetInt("qualidadeGrafica");
            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("qualidadeGrafica"));
        }
    }

    /// <summary>
    /// Writes the new value back to the slider, to PlayerPrefs and to the mixer's exposed
    /// "VolumeMusica" parameter.
    /// </summary>
    public void AlteraVolumeMusica(float novoVolume) {
        volumeMusica.value = novoVolume;
        PlayerPrefs.SetFloat("volumeMusica", novoVolume);
        somGeral.SetFloat("VolumeMusica", novoVolume);
    }

    public void AlteraVolumeEfeitos(float novoVolume) {
        volumeEfeitos.value = novoVolume;
        PlayerPrefs.SetFloat("volumeEfeitos", novoVolume);
        somGeral.SetFloat("VolumeEfeitos", novoVolume);
    }

    /// <summary>
    /// Only saved here; MenuJogo.Start reads this key and applies it to PlayerControl.
    /// </summary>
    public void AlteraSensibilidadeHorizontal(float novaSensibilidade) {
        sensibilidadeHorizontal.value = novaSensibilidade;
        PlayerPrefs.SetFloat("sensibilidadeHorizontal", novaSensibilidade);
    }

    public void AlteraSensibilidadeVertical(float novaSensibilidade) {
        sensibilidadeVertical.value = novaSensibilidade;
        PlayerPrefs.SetFloat("sensibilidadeVertical", novaSensibilidade);
    }

    /// <summary>
    /// Applied at once and saved; Start later reapplies it and updates the dropdown only when it
    /// differs from the current level.
    /// </summary>
    public void AlteraQualidadeGrafica(int novaQualidade) {
        QualitySettings.SetQualityLevel(novaQualidade);
        PlayerPrefs.SetInt("qualidadeGrafica", novaQualidade);
    }

    /// <summary>
    /// Applied to the screen but not saved to PlayerPrefs.
    /// </summary>
    public void AlteraFullscreen(bool novoEstado) {
        Screen.fullScreen = novoEstado;
    }
    
    /// <summary>
    /// Closes help if it is flagged open, then flips the options panel, so repeated calls open and
    /// close it.
    /// </summary>
    public void AbreTelaOpcoes() {
        if(ajudaFoiAberto == true) {
            telaAjuda.SetActive(false);
            ajudaFoiAberto = false;
        }
        if(opcoesFoiAberto == false) {
            telaOpcoes.SetActive(true);
            opcoesFoiAberto = true;
        }
        else {
            telaOpcoes.SetActive(false);
            opcoesFoiAberto = false;
        }
    }

    /// <summary>
    /// Mirrors AbreTelaOpcoes: closes options if open, then flips the help panel.
    /// </summary>
    public void AbreTelaAjuda() {
        if(opcoesFoiAberto == true) {
            telaOpcoes.SetActive(false);
            opcoesFoiAberto = false;
        }
        if(ajudaFoiAberto == false) {
            telaAjuda.SetActive(true);
            ajudaFoiAberto = true;
        }
        else {
            telaAjuda.SetActive(false);
            ajudaFoiAberto = false;
        }

    }

    /// <summary>
    /// Loads by scene name, so the "Jogo" scene must be in the build.
    /// </summary>
    public void Jogar() {
        SceneManager.LoadScene("Jogo");
    }

    public void Sair() {
        Application.Quit();
    }

}
