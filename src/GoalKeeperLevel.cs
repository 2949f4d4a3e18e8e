/*
 * Sets the keeper's dive speed from velocidades by level index.
 */
using UnityEngine;

public class GoalKeeperLevel : MonoBehaviour {

    public float[] velocidades; // una por nivel

    public void setLevel(int level) {
        GetComponent<GoalKeeperHorizontalFly>().velocidad = velocidades[level];
    }
}
