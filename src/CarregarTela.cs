/*
 * Handles the platform choice screen. Each button plays its hide animation, stores 1 or 0 under
 * the "PC" preference, shows the fade overlay and plays its "Menu" state; CarregaProximaTela then
 * loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarregarTela : MonoBehaviour
{
    public Animator avisoTXT, botaoMobile, botaoPC, fadeOut;
    public GameObject fadeTela;
    public AudioSource somBotao;
    
    public void DesapareceAviso()
    {
        somBotao.Play();
        avisoTXT.Play("Desaparece Selecao");
    }
    public void DesapareceMobile()
    {
        DesapareceAviso();
        botaoMobile.Play("Desaparece Mobile");
        PlayerPrefs.SetInt("PC",1);
        fadeTela.SetActive(true);
        fadeOut.Play("Menu");
    }
    public void DesaparecePC()
    {
        DesapareceAviso();
        botaoPC.Play("Desaparece PC");
        PlayerPrefs.SetInt("PC",0);
        fadeTela.SetActive(true);
        fadeOut.Play("Menu");
    }

    public void CarregaProximaTela()
    {
        SceneManager.LoadScene("Menu");
    }
}
