/*
 * Moves teammates and defenders onto the spots of a chosen formation and shows the barrier meshes
 * only for free kicks. Each public method picks a Transform whose children are the spots.
 */
using UnityEngine;

public class ColocarJugadoresCampo : MonoBehaviour {

    public GameObject[] companeros;
    public GameObject[] defensas;
    public GameObject[] barreraMesh;
    // Los hijos de cada uno son los sitios: primero los companeros, luego las defensas.
    public Transform[] posiciones; // jugadas 1 a 6
    public Transform corner;
    public Transform falta;
    public Transform penalty;

    public void ColocarJugadores(int jugada) {
        // jugada runs from 1 to 6; 0 or 7 falls outside posiciones and throws.
        Colocar(posiciones[jugada - 1], false);
    }

    public void ColocarJugadoresCorner() {
        Colocar(corner, false);
    }

    public void ColocarJugadoresFalta() {
        Colocar(falta, true);
    }

    public void ColocarJugadoresPenalty() {
        Colocar(penalty, false);
    }

    void Colocar(Transform sitios, bool barrera) {
        for (int i = 0; i < companeros.Length; i++) {
            companeros[i].transform.position = sitios.GetChild(i).position;
        }
        for (int i = 0; i < defensas.Length; i++) {
            // Defenders start after the teammates: with three teammates, defender i takes child 3
            // + i. A spot group therefore needs as many children as companeros and defensas
            // together.
            defensas[i].transform.position = sitios.GetChild(companeros.Length + i).position;
        }
        for (int i = 0; i < barreraMesh.Length; i++) {
            barreraMesh[i].SetActive(barrera);
        }
    }
}
