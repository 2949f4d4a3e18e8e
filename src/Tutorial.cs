using UnityEngine;

// En el panel del tutorial.
public class Tutorial : MonoBehaviour {

    public void Show() {
        gameObject.SetActive(true);
        GameManager.Instance.GamePersistentData.Tutorial = true;
    }
}
