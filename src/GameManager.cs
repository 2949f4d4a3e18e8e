using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public static GameManager Instance;

    public GamePersistentData GamePersistentData;
    public Equipo[] ligaJugador; // el equipo n es ligaJugador[n - 1]
    public Equipacion[] equipaciones;
    public GameObject[] pelos; // prefabs Pelo0, Pelo1...

    public int localTemp; // equipo local de esta jornada
    public int visitanteTemp; // equipo visitante de esta jornada
    public int cuentaPubli;
    public bool Vfx;
    public int MatchSpeed;
    public SystemLanguage GameLanguage;

    // resultados del partido para los menus
    public int gollocal;
    public int golvisit;
    public int tempAsis;
    public int tempGoles;
    public int tempParticipaciones;
    public float tempValoracion;
    public bool maletin;
    public bool maletinFail;
    public bool aftermatch;

    void Awake() {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public GameObject LoadPelo(int index) {
        return pelos[index];
    }

    // La tira de dorsales tiene 11 casillas: los digitos 0 a 9 y una en blanco.
    public Vector2 DorsalDerecho(int d) {
        return new Vector2(d / 11f, 0);
    }

    // El 0 de la izquierda no se ve: usa la casilla en blanco.
    public Vector2 DorsalIzquierdo(int d) {
        return new Vector2((d == 0 ? 10 : d) / 11f, 0);
    }

    public void CargarMainMenu() {
        SceneManager.LoadScene("MainMenu");
    }
}
