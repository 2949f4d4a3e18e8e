/*
 * Keeps the drill's goal count; each Gol adds one and writes the new total into textoGoles.
 */
using UnityEngine;
using UnityEngine.UI;

public class EntrenosManager : MonoBehaviour {

    public GameObject botonTapTap;
    public bool start;
    public bool goal;
    public FinEntreno fin;
    public Text textoGoles;
    int goles;

    public void Gol() {
        goles++;
        textoGoles.text = goles.ToString();
    }
}
