using System;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// The engine's world is one: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scene as the example does: frames, buttons, and the player's answers.
static class Juego {

    public const float Paso = 0.02f;

    public static GamePersistentData Datos { get { return GameManager.Instance.GamePersistentData; } }

    // The match screen opened with the example's save, changed by ajuste before Awake runs.
    public static MatchSimulation Abrir(Action<GameManager> ajuste = null, bool debug = false) {
        Engine.Reset();
        Random.InitState(7);
        GameManager gm = Escena.CrearGameManager(Escena.Guardado());
        ajuste?.Invoke(gm);
        MatchSimulation sim = Escena.CrearPartido();
        sim.debug = debug;
        Engine.Step(Paso);
        return sim;
    }

    // Runs until the next play is handed to the player; false when the match ends first.
    public static bool Siguiente(MatchSimulation sim) {
        Engine.RunUntil(() => !Program.EnJugada(sim), 30);
        Engine.RunUntil(() => Program.EnJugada(sim) || sim.panelFin.activeSelf, 600);
        return Program.EnJugada(sim);
    }

    // G goal, P pass, A pass a teammate scores from, F miss.
    public static void Responder(MatchSimulation sim, char respuesta) {
        Program.Responder(sim, "GPAF".IndexOf(respuesta));
    }

    // Kickoff, then every play answered in turn, up to the end screen's exit button.
    public static void Jugar(MatchSimulation sim, string respuestas = "") {
        sim.EmpezarPartido();
        for (int n = 0; Siguiente(sim); n++) {
            Responder(sim, n < respuestas.Length ? respuestas[n] : 'F'); // past the last letter, misses
        }
        Assert.True(Engine.RunUntil(() => sim.botonParaFin.activeSelf, 60));
    }

    public static string[] Acciones(MatchSimulation sim, int equipo) {
        return sim.matchActions.columnas[equipo - 1].text.Split('\n');
    }

    public static string Texto(string clave) {
        return Localization.GetString(GameManager.Instance.GameLanguage, clave).ToUpper();
    }

    public static Vector2 Dorsal(Transform cuerpo, int material) {
        return cuerpo.FindChild("mixamorig:Hips").FindChild("mixamorig:Spine").FindChild("mixamorig:Spine1").FindChild("mixamorig:Spine2").FindChild("2NumDorsal").GetComponent<Renderer>().materials[material].mainTextureOffset;
    }
}
