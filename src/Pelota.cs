/*
 * Puts the ball on a preset scene spot (one per numbered play, or the corner, free-kick or penalty
 * spot) by copying that spot's position and rotation and zeroing its Rigidbody velocity. Every
 * placement goes through Colocar, which also records the spot so Respawn can return to it.
 */
using UnityEngine;

public class Pelota : MonoBehaviour {

    public float fuerza;
    public float rangoPrecision;
    public Transform[] posiciones; // jugadas 1 a 6
    public Transform corner;
    public Transform falta;
    public Transform penalty;
    Transform ultima;

    public void PelotaKinematic() {
        GetComponent<Rigidbody>().isKinematic = true;
    }

    public void ColocarBalonEnCampo(int jugada) {
        // Plays count from 1: jugada 1 uses posiciones[0], and 0 or a number above the array's
        // length throws.
        Colocar(posiciones[jugada - 1]);
    }

    public void ColocarParaCorner() {
        Colocar(corner);
    }

    public void ColocarParaFalta() {
        Colocar(falta);
    }

    public void ColocarParaPenalty() {
        Colocar(penalty);
    }

    // Vuelve, parado, al ultimo sitio donde se coloco.
    public void Respawn() {
        // Respawn needs an earlier placement; before one, ultima is null and Colocar throws on it.
        Colocar(ultima);
    }

    void Colocar(Transform sitio) {
        ultima = sitio;
        transform.position = sitio.position;
        transform.rotation = sitio.rotation;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
