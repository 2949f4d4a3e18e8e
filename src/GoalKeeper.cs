/*
 * Records the keeper's pose in Awake so reset() can return to it. When a shot ends, it fires the
 * Gol or Parada trigger on the first Animator found on the keeper or its children.
 */
using UnityEngine;

public class GoalKeeper : MonoBehaviour {

    Vector3 posicionInicial;
    Quaternion rotacionInicial;

    void Awake() {
        posicionInicial = transform.position;
        rotacionInicial = transform.rotation;
    }

    public void reset() {
        transform.position = posicionInicial;
        transform.rotation = rotacionInicial;
    }

    public void eventShootFinish(bool gol) {
        GetComponentInChildren<Animator>().SetTrigger(gol ? "Gol" : "Parada");
    }
}
