/*
 * Runs the match end to end with a fixed random seed. It builds the save, managers and match
 * scene, steps frames of Paso seconds, and answers each new play in the rotating order of
 * respuestas. It then prints the end screen's texts and both action columns. Afterwards it resets
 * the match, loads the drill scene, and drives the finish object by hand with two ghost-ball
 * collisions and a player trigger.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;

// The host's part: runs the frames of the match and of the drill, presses their buttons and
// answers each play as the player's input would, printing what the screens show.
public static class Program {

    /// <summary>
    /// Each frame advances 0.02 seconds, so 50 frames make one simulated second.
    /// </summary>
    const float Paso = 0.02f;
    /// <summary>
    /// Labels for Responder's cases 0 to 3, in the same order.
    /// </summary>
    static readonly string[] respuestas = { "gol", "pase", "pase de gol", "fallo" };

    public static void Main() {
        Random.InitState(2026);
        GameManager gm = Escena.CrearGameManager(Escena.Guardado());
        MatchSimulation sim = Escena.CrearPartido();
        // One frame runs before anything is read or pressed, so the scene's components have
        // started first.
        Engine.Step(Paso);

        Console.WriteLine("== Partido: " + sim.team1Name.text + " - " + sim.team2Name.text + ", velocidad " + sim.speedShow.text);
        sim.EmpezarPartido();
        sim.Velocidad();
        Console.WriteLine("Velocidad: " + sim.speedShow.text);

        int jugadas = 0;
        bool enJugada = false;
        for (int frame = 0; !sim.botonParaFin.activeSelf; frame++) {
            // 100000 frames of 0.02 seconds bound the match at 2000 simulated seconds.
            if (frame > 100000) throw new InvalidOperationException("the end screen's exit button did not show");
            Engine.Step(Paso);
            bool jugada = EnJugada(sim);
            // Only the frame where a play becomes active is answered, so a play that stays open
            // for many frames gets one response. jugadas % 4 cycles the answers: the fourth play
            // gets fallo and the fifth gol again.
            if (jugada && !enJugada) {
                Console.WriteLine("Jugada " + (jugadas + 1) + " (" + sim.time.text + ", " + sim.marcadorInGameLocal.text + "-" + sim.marcadorInGameVisit.text + ", balón en " + Sitio(sim) + "): " + respuestas[jugadas % 4]);
                Responder(sim, jugadas++ % 4);
            }
            enJugada = jugada;
        }

        Console.WriteLine("== Final: " + sim.nombreTeam1.text + " " + sim.resultadoFinLocal.text + " - " + sim.resultadoFinVisit.text + " " + sim.nombreTeam2.text);
        Console.WriteLine(sim.mensajeFin.text);
        Console.WriteLine("Participaciones " + sim.intTotalParticipaciones.text + ", pases " + sim.intPasesBuenos.text + ", asistencias " + sim.intAsistencias.text + ", goles " + sim.intGoles.text);
        Console.WriteLine("Entrenador: " + sim.valEntrenador.text + " (" + sim.valEntrenaInt.text + ", afinidad " + sim.afinidadGanadaEntrenador.text + ")");
        Console.WriteLine("Afición: " + sim.valAficionados.text + " (" + sim.valAficionInt.text + ", afinidad " + sim.afinidadGanadaAficion.text + ")");
        Console.WriteLine(sim.sueldo.text);
        Console.WriteLine("-- Acciones " + sim.team1Name.text + ":\n" + sim.matchActions.columnas[0].text);
        Console.WriteLine("-- Acciones " + sim.team2Name.text + ":\n" + sim.matchActions.columnas[1].text);

        sim.ResetPartido();
        Console.WriteLine("Monedas: " + gm.GamePersistentData.Coins + ", escena: " + SceneManager.GetActiveScene().name);

        SceneManager.LoadScene("Entreno");
        EntrenoDetection meta = Escena.CrearEntreno();
        Engine.Step(Paso);
        EntrenosManager entreno = GameObject.Find("MatchManager").GetComponent<EntrenosManager>();
        // The contact point's normal (0, 0, 1) is the head-on hit the printed line describes.
        Collision choque = new Collision(GameObject.Find("GhostBall"), new ContactPoint(new Vector3(0, 0, 1)));
        Console.WriteLine("== Entreno");
        meta.gameObject.SendMessage("OnCollisionEnter", choque);
        Console.WriteLine("Balón fantasma de frente: goles " + entreno.textoGoles.text);
        meta.gameObject.SendMessage("OnCollisionEnter", choque);
        Console.WriteLine("Otra vez: goles " + entreno.textoGoles.text);
        meta.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("PlayerNoDebug").GetComponent<Collider>());
        Console.WriteLine("Meta: jugador a " + GameObject.Find("PlayerNoDebug").GetComponent<Rigidbody>().velocity + ", panel de resultado " + (entreno.fin.gameObject.activeSelf ? "abierto" : "cerrado"));
    }

    // A play handed to the player, waiting for his input.
    public static bool EnJugada(MatchSimulation sim) {
        // A play counts only while jugadaActiva is set and the match panel is hidden.
        return sim.jugadaActiva && !sim.panelPartido.activeSelf;
    }

    // The player's input: 0 a shot that goes in, 1 a pass, 2 a pass a teammate scores from, 3 a miss.
    public static void Responder(MatchSimulation sim, int respuesta) {
        switch (respuesta) {
            case 0:
                sim.LlamarGoal(0.5f);
                break;
            case 1:
                sim.LlamarPase(1f);
                break;
            case 2:
                sim.PaseAsis();
                // Between the assisting pass and the goal, one simulated second runs as 50 frames
                // of Paso.
                Engine.Run(1f, Paso);
                sim.LlamarGoal(0.5f);
                break;
            default:
                sim.LlamarFin(1f);
                break;
        }
    }

    static string Sitio(MatchSimulation sim) {
        Transform puntos = GameObject.Find("PuntosBalon").transform;
        for (int i = 0; i < puntos.childCount; i++) {
            // The ball's exact position is compared with each named spot under PuntosBalon. A ball
            // lying anywhere else yields "?".
            if (puntos.GetChild(i).position == sim.GetDisparo().transform.position) return puntos.GetChild(i).gameObject.name;
        }
        return "?";
    }
}
