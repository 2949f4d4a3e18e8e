using UnityEngine;

// La marca donde apunta el tiro.
public class BallTarget : MonoBehaviour {

    public void shootFinish(bool gol) {
        gameObject.SetActive(false);
    }
}
