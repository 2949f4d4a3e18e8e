using UnityEngine;

public class GoalKeeperHorizontalFly : MonoBehaviour {

    public float velocidad; // velocidad de la estirada, la pone GoalKeeperLevel

    public void finishShoot(bool gol) {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
