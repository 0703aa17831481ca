/*
 * Destroys the whole pickup GameObject whenever PulsarColetado is called.
 */
using UnityEngine;

public class PulsarSystem : MonoBehaviour
{
    public void PulsarColetado()
    {
        Destroy(gameObject);
    }
}
