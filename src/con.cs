using UnityEngine;

// Acceso a los scripts del MatchManager de la escena abierta.
public static class con {

    public static MatchSimulation sim {
        get { return GameObject.Find("MatchManager").GetComponent<MatchSimulation>(); }
    }

    public static SFXManager sfx {
        get { return GameObject.Find("MatchManager").GetComponent<SFXManager>(); }
    }
}
