/*
 * Holds the music source on an object that survives scene loads; Instance points to the last one
 * whose Awake ran.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public static AudioManager Instance;

    public bool EffectSoundMuted;
    public AudioSource musica;

    void Awake() {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void StopMusic() {
        musica.Stop();
    }
}
