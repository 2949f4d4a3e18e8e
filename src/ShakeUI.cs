/*
 * Shakes a UI element while on, moving its RectTransform each frame up to 10 units on x and y
 * around a rest position, with sine and cosine waves of different speeds. Stop puts the element
 * back at that rest position.
 */
using System;
using UnityEngine;

public class ShakeUI : MonoBehaviour {

    const float amplitud = 10f;
    Vector3 reposo;
    bool temblando;
    float tiempo;

    public void Play() {
        // Only a Play that starts a shake records the rest spot, so a repeated Play doesn't take a
        // shaken position as rest.
        if (!temblando) {
            reposo = GetComponent<RectTransform>().localPosition;
        }
        temblando = true;
    }

    // Vuelve a su sitio.
    public void Stop() {
        if (temblando) {
            GetComponent<RectTransform>().localPosition = reposo;
        }
        temblando = false;
    }

    void Update() {
        if (temblando) {
            tiempo += Time.deltaTime;
            GetComponent<RectTransform>().localPosition = reposo + new Vector3(amplitud * (float)Math.Sin(tiempo * 60), amplitud * (float)Math.Cos(tiempo * 47), 0);
        }
    }
}
