using UnityEngine;

// En el panel del indicador de tiro.
public class UIShotIndicator : MonoBehaviour {

    public void HidePanel() {
        gameObject.SetActive(false);
    }
}
