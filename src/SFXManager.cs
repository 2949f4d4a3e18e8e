/*
 * Plays clips chosen by array index on two audio sources: effects by SoundType value, and crowd
 * loop and goal clips by division minus one, so division 1 uses element 0. Every call goes through
 * Reproducir, which does nothing while playSfx is off.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour {

    public enum SoundType { BEGIN_MATCH, END_MATCH, WHISTLE_PLAY }

    public bool playSfx = true;
    public AudioSource efectos;
    public AudioSource ambiente;
    public AudioClip[] sonidos; // uno por SoundType
    public AudioClip[] publico; // uno por division
    public AudioClip[] goles; // uno por division

    public void PlaySFX(SoundType tipo) {
        Reproducir(efectos, sonidos[(int)tipo]);
    }

    public void PlayBackgroundCrowd(int division) {
        ambiente.loop = true;
        Reproducir(ambiente, publico[division - 1]);
    }

    public void PlayGoal(int division) {
        Reproducir(efectos, goles[division - 1]);
    }

    void Reproducir(AudioSource fuente, AudioClip clip) {
        // With playSfx off the clip is not even swapped, so a source keeps playing whatever it
        // already had.
        if (!playSfx) {
            return;
        }
        fuente.clip = clip;
        fuente.Play();
    }
}
