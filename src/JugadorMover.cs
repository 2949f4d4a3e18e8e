using System.Collections;
using UnityEngine;

public class JugadorMover : MonoBehaviour {

    const float velocidad = 4f;
    public Camera celebracion;
    Vector3 salida;

    // Pasa a la camara de celebracion y el jugador corre hacia delante.
    public void StartCelebrationTime() {
        salida = transform.position;
        GameObject.Find("Camera").GetComponentInChildren<Camera>().enabled = false;
        celebracion.gameObject.SetActive(true);
        GetComponentInChildren<Animator>().SetBool("correrEntreno", true);
        StartCoroutine(Correr());
    }

    IEnumerator Correr() {
        while (true) {
            transform.position = transform.position + new Vector3(0, 0, velocidad * Time.deltaTime);
            yield return null;
        }
    }

    // Para la carrera y devuelve al jugador a su sitio.
    public void StopCoroutinesDeEsteScript() {
        StopAllCoroutines();
        transform.position = salida;
    }
}
