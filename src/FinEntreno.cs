using UnityEngine;

// En el panel del resultado del entreno.
public class FinEntreno : MonoBehaviour {

    public void Show() {
        gameObject.SetActive(true);
    }
}
