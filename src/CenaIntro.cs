/*
 * Loads the Menu scene when CarregaProximaCena is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CenaIntro : MonoBehaviour
{
    public void CarregaProximaCena()
    {
        SceneManager.LoadScene("Menu");
    }
}
