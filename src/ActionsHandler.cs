/*
 * Keeps a per-team event log as text, one line per event.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionsHandler : MonoBehaviour {

    public enum ActionTypes { GOAL, YELLOW_CARD, RED_CARD, SUBSTITUTED, ENTER_FIELD, BENCH, CAPTAIN }

    public Text[] columnas; // columna del equipo n es columnas[n - 1]

    public void AddAction(int team, ActionTypes type, int minute) {
        Text columna = columnas[team - 1];
        // AddAction(2, GOAL, 37) appends "37' GOAL" to columnas[1], adding a newline only when the
        // column already has text.
        string linea = minute + "' " + type;
        columna.text = columna.text.Length == 0 ? linea : columna.text + "\n" + linea;
    }
}
