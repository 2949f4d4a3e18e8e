/*
 * Makes a stand's children bounce. Start records each child's rest position, and every Update
 * lifts child i by 0.2 * |sin(6t + i)|, so neighbouring children move out of step and none drops
 * below rest.
 */
using System;
using UnityEngine;

// Los hijos de la grada botan arriba y abajo.
public class CrowdAnimation : MonoBehaviour {

    const float altura = 0.2f;
    Vector3[] reposo;
    float tiempo;

    void Start() {
        reposo = new Vector3[transform.childCount];
        for (int i = 0; i < reposo.Length; i++) {
            reposo[i] = transform.GetChild(i).localPosition;
        }
    }

    void Update() {
        tiempo += Time.deltaTime;
        for (int i = 0; i < reposo.Length; i++) {
            float bote = altura * (float)Math.Abs(Math.Sin(tiempo * 6 + i));
            transform.GetChild(i).localPosition = reposo[i] + new Vector3(0, bote, 0);
        }
    }
}
