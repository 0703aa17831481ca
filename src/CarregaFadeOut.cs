/*
 * Forwards a fade trigger to CarregarTela, which loads the Menu scene.
 */
using UnityEngine;

public class CarregaFadeOut : MonoBehaviour
{
    public CarregarTela sistemaCarrega;
    public void AtivarFade()
    {
        sistemaCarrega.CarregaProximaTela();
    }
}
