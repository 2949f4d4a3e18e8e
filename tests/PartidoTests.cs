/*
 * Opens the match screen through Juego, which resets the engine, seeds the random generator and
 * builds the scene from the example save. The tests then check each part of the screen: what the
 * first frame sets up, what kickoff changes, the minute loop and the plays it hands out, the speed
 * button, the end screen and leaving. Scene objects are found by name, so the tests depend on
 * those names. Time is driven with Engine.Run and Step, so the asserted texts and counts depend on
 * the seed and on Juego's frame length.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test for each part of the match screen, then the rules they rest on.
public class PartidoTests {

    static SFXManager Sonido { get { return GameObject.Find("MatchManager").GetComponent<SFXManager>(); } }

    [Fact]
    public void OpeningTheScreenDressesThePlayerTheTeamsAndTheStadium() {
        MatchSimulation sim = Juego.Abrir();

        Assert.Same(GameObject.Find("PlayerNoDebug").GetComponent<JugadorMover>(), sim.jugadorMover);
        Assert.NotNull(GameObject.Find("Campo1(Clone)"));
        Assert.NotNull(GameObject.Find("Grada").GetComponent<CrowdAnimation>());
        Assert.Equal(1f, GameObject.Find("Clothporteria").GetComponent<Cloth>().clothSolverFrequency);
        Assert.Equal("X1", sim.speedShow.text);
        Assert.Equal("REAL VILLANUEVA", sim.team1Name.text);
        Assert.Equal("ATLÉTICO RIBERA", sim.team2Name.text);
        Assert.Equal("Escudos/Blanca", sim.localSprite.sprite.name);
        Assert.Equal("Escudos/Roja", sim.visitorSpriteMarcador.sprite.name);
        Material[] malla = sim.cuerpo.transform.FindChild("polySurface1308").GetComponent<Renderer>().materials;
        Assert.Equal(new[] { "Botas/BotasRojas", "Equipaciones/Blanca", "Pieles/Piel2" }, malla.Select(m => m.mainTexture.name));
        GameObject pelo = GameObject.Find("Pelo3(Clone)");
        Assert.Equal("mixamorig:Head", pelo.transform.parent.gameObject.name);
        Assert.Equal(Juego.Datos.Color, pelo.GetComponentInChildren<Renderer>().material.color);
        Assert.Equal(new Vector2(7 / 11f, 0), Juego.Dorsal(sim.cuerpo.transform, 0));
        Assert.Equal(new Vector2(10 / 11f, 0), Juego.Dorsal(sim.cuerpo.transform, 1));
        Assert.StartsWith("TexturasPortero/", GameObject.Find("portero_mesh").GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal(new[] { "0' CAPTAIN" }, Juego.Acciones(sim, 1));
        Assert.Equal("Sonidos/Publico1", Sonido.ambiente.clip.name);
        Assert.True(Sonido.ambiente.isPlaying);
        Assert.False(AudioManager.Instance.musica.isPlaying);
        Engine.Run(0.2f);
        Assert.True(sim.flecha1.color.a < 1);
    }

    [Theory]
    [InlineData(2, "Campo2(Clone)", 8f, "Sonidos/Publico2")]
    [InlineData(3, "Campo3(Clone)", 6f, "Sonidos/Publico3")]
    public void TheDivisionChoosesFieldCrowdAndKeeperLevel(int division, string campo, float estirada, string publico) {
        // Changing the first league entry's division before the first frame swaps the field
        // prefab, the crowd clip and the keeper's dive speed: 8 for division 2 and 6 for division
        // 3.
        MatchSimulation sim = Juego.Abrir(gm => gm.ligaJugador[0].Division = division);
        sim.EmpezarPartido();

        Assert.NotNull(GameObject.Find(campo));
        Assert.Null(GameObject.Find("Flashes"));
        Assert.Equal(publico, Sonido.ambiente.clip.name);
        Assert.Equal(estirada, GameObject.Find("Porteraso").GetComponent<GoalKeeperHorizontalFly>().velocidad);
    }

    [Fact]
    public void KickoffTurnsTheStatsIntoShotAndStaminaAndStartsTheClock() {
        MatchSimulation sim = Juego.Abrir();
        sim.EmpezarPartido();

        // Shot power and precision range are read after kickoff. From the same setup, debug mode
        // asserts 76 and 7 instead, and 12 matches played against 13 here.
        Assert.Equal(96f, sim.GetDisparo().fuerza);
        Assert.Equal(2f, sim.GetDisparo().rangoPrecision);
        Assert.Equal(13, Juego.Datos.TotalPartidos);
        Assert.False(sim.button.activeSelf);
        Assert.False(sim.panelFlechasStart.activeSelf);
        Assert.Equal("Sonidos/Inicio", Sonido.efectos.clip.name);
        Engine.Run(0.31f);
        Assert.Equal("1'", sim.time.text);
    }

    [Fact]
    public void TheMinuteLoopLogsEverySimulatedGoalAndHandsPlaysOut() {
        MatchSimulation sim = Juego.Abrir();
        sim.EmpezarPartido();
        // True means the minute loop reached a play, and by then the effects source holds the
        // whistle clip.
        Assert.True(Juego.Siguiente(sim));
        Assert.Equal("Sonidos/Silbato", Sonido.efectos.clip.name);
        Engine.Step(Juego.Paso);
        // One more frame lets the stamina bar update; from the example save it stands at 8/9 of
        // full after the first play.
        Assert.Equal(8f / 9f, sim.barraResistencia.localScale.x, 4);
        // Closing the pending play lets Jugar run the rest of the match, answering each later play
        // with a miss.
        sim.LlamarFin(1f);
        Juego.Jugar(sim);

        Assert.True(int.Parse(sim.time.text.TrimEnd('\'')) >= 90);
        // Every goal, simulated or the player's, must appear in its side's action column ending in
        // GOAL. So the counts equal team1Gol and team2Gol, and the in-game scoreboard shows the
        // same numbers.
        Assert.Equal(sim.team1Gol, Juego.Acciones(sim, 1).Count(a => a.EndsWith(" GOAL")));
        Assert.Equal(sim.team2Gol, Juego.Acciones(sim, 2).Count(a => a.EndsWith(" GOAL")));
        Assert.Contains(Juego.Acciones(sim, 1).Concat(Juego.Acciones(sim, 2)), a => a.EndsWith("_CARD"));
        Assert.Equal(sim.team1Gol.ToString(), sim.marcadorInGameLocal.text);
        Assert.Equal(sim.team2Gol.ToString(), sim.marcadorInGameVisit.text);
        Assert.InRange(sim.balon.localPosition.x, -242f, 300f);
    }

    [Fact]
    public void ThePlayersAnswersCountPassesAssistsAndGoals() {
        MatchSimulation sim = Juego.Abrir();
        sim.EmpezarPartido();
        Camera principal = GameObject.Find("Camera").GetComponent<Camera>();
        Animator anim = sim.cuerpo.GetComponent<Animator>();

        // Each block below hands out one play and answers it a different way: a pass, a direct
        // goal, a pass followed by a goal as an assist, and a miss.
        Assert.True(Juego.Siguiente(sim));
        Juego.Responder(sim, 'P');
        Engine.Run(1.1f);
        Assert.True(sim.panelPartido.activeSelf);
        Assert.Equal(1, Juego.Datos.TotalPases);

        Assert.True(Juego.Siguiente(sim));
        Vector3 sitio = sim.jugadorMover.transform.position;
        // LlamarGoal is called as the shot would call it, so the celebration can be checked frame
        // by frame. The main camera stays off while the celebration runs; after 10 seconds it is
        // back on and the player stands where the play started.
        sim.LlamarGoal(0.5f);
        Engine.Step(Juego.Paso);
        Assert.False(principal.enabled);
        Assert.True(sim.jugadorMover.celebracion.gameObject.activeSelf);
        Assert.True(anim.GetBool("correrEntreno"));
        Assert.Equal("¡GOL!", sim.mensaje.text);
        Engine.Run(10f);
        Assert.True(principal.enabled);
        Assert.False(sim.jugadorMover.celebracion.gameObject.activeSelf);
        Assert.False(anim.GetBool("correrEntreno"));
        Assert.Equal(sitio, sim.jugadorMover.transform.position);
        Assert.Equal(1, Juego.Datos.TotalGoals);

        Assert.True(Juego.Siguiente(sim));
        // An assist also counts as a pass, which is why TotalPases reaches 2 after one plain pass
        // and this one.
        sim.PaseAsis();
        Engine.Run(1f);
        sim.LlamarGoal(0.5f);
        Engine.Step(Juego.Paso);
        Assert.Equal("¡ASISTENCIA!", sim.mensaje.text);
        Engine.Run(10f);
        Assert.Equal(1, Juego.Datos.TotalAsistencias);
        Assert.Equal(2, Juego.Datos.TotalPases);

        Assert.True(Juego.Siguiente(sim));
        Juego.Responder(sim, 'F');
        Engine.Run(1.1f);
        Assert.True(sim.panelPartido.activeSelf);
        Assert.True(GameObject.Find("Porteraso").GetComponent<Animator>().GetBool("Parada"));

        Juego.Jugar(sim);
        Assert.Equal(new[] { "2", "1", "1" }, new[] { sim.intPasesBuenos.text, sim.intAsistencias.text, sim.intGoles.text });
    }

    [Fact]
    public void TheSpeedButtonCyclesAndIsKeptForTheNextMatch() {
        MatchSimulation sim = Juego.Abrir();
        // Each press moves to the next speed and wraps from 3 back to 1, so starting from 1 the
        // four presses give 2, 3, 1, 2.
        foreach (int velocidad in new[] { 2, 3, 1, 2 }) {
            sim.Velocidad();
            Assert.Equal("X" + velocidad, sim.speedShow.text);
            Assert.Equal(velocidad, GameManager.Instance.MatchSpeed);
            Assert.Equal(velocidad, sim.animationSpeed);
        }
        // A new match screen opened after leaving starts at X2 with matchSpeed 0.2, so the speed
        // is kept in GameManager.
        sim.ResetPartido();
        MatchSimulation siguiente = Escena.CrearPartido();
        Engine.Step(Juego.Paso);

        Assert.Equal("X2", siguiente.speedShow.text);
        Assert.Equal(0.2f, siguiente.matchSpeed);
    }

    [Fact]
    public void TheFinalWhistleFillsTheEndScreenAndKeyUReplaysIt() {
        // With GainedCoins 101 and XSueldo 0.15 the end screen shows +116; ReglasTests adds that
        // amount once per exit.
        MatchSimulation sim = Juego.Abrir(gm => { gm.GamePersistentData.GainedCoins = 101; gm.GamePersistentData.XSueldo = 0.15f; });
        Juego.Jugar(sim, "GP");

        Assert.True(sim.panelFin.activeSelf);
        Assert.Equal("Sonidos/Final", Sonido.efectos.clip.name);
        Assert.Equal("ATLÉTICO RIBERA", sim.nombreTeam2.text);
        Assert.Equal("Escudos/Roja", sim.team2Icon.sprite.name);
        Assert.Equal(sim.team1Gol.ToString(), sim.resultadoFinLocal.text);
        Assert.Equal(sim.team1Gol, GameManager.Instance.gollocal);
        Assert.Equal(1, GameManager.Instance.tempGoles);
        Assert.NotEqual("", sim.mensajeFin.text);
        Assert.Equal("SUELDO: +116", sim.sueldo.text);
        Assert.Equal(1f, sim.PanelValAficion.transform.localScale.x, 3);

        // The pass bubble is scaled up by hand. Pressing U replays the end-screen animation, which
        // brings it back below 1 by the next frame.
        sim.globoPases.transform.localScale = new Vector3(5, 1, 1);
        Engine.PressKey(KeyCode.U);
        Engine.Step(Juego.Paso);
        Assert.True(sim.globoPases.transform.localScale.x < 1);
    }

    [Fact]
    public void LeavingPaysTheSalaryAndLoadsTheMainMenu() {
        MatchSimulation sim = Juego.Abrir();
        Juego.Jugar(sim);
        // ResetPartido pays the salary, advances the ad counter, sets aftermatch and loads
        // MainMenu. GameManager survives the scene change while MatchManager is gone.
        sim.ResetPartido();

        Assert.Equal(1180, Juego.Datos.Coins);
        Assert.Equal(1, GameManager.Instance.cuentaPubli);
        Assert.True(GameManager.Instance.aftermatch);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("MatchManager"));
        Assert.NotNull(GameObject.Find("GameManager"));
    }

    [Fact]
    public void DebugModeUsesTheDebugPlayerFixedStatsAndLayoutFour() {
        // Debug mode is set before the first frame runs, so that frame picks the debug player and
        // the division 3 field and places the player at posCuerpo.
        MatchSimulation sim = Juego.Abrir(debug: true);
        Assert.Same(GameObject.Find("PlayerDebug").GetComponent<JugadorMover>(), sim.jugadorMover);
        Assert.NotNull(GameObject.Find("Campo3(Clone)"));
        Assert.Equal(sim.posCuerpo.position, GameObject.Find("PlayerDebug").transform.position);
        sim.EmpezarPartido();

        Assert.Equal(76f, sim.GetDisparo().fuerza);
        Assert.Equal(7f, sim.GetDisparo().rangoPrecision);
        Assert.Equal(6f, GameObject.Find("Porteraso").GetComponent<GoalKeeperHorizontalFly>().velocidad);
        Assert.Equal(12, Juego.Datos.TotalPartidos);
        for (int i = 0; i < 3; i++) {
            Assert.True(Juego.Siguiente(sim));
            // In debug mode every play puts the ball and the first teammate on layout 3, and
            // LlamarFin closes each play before the next one.
            Assert.Equal(sim.GetDisparo().GetComponent<Pelota>().posiciones[3].position, sim.GetDisparo().transform.position);
            Assert.Equal(sim.jugadores.posiciones[3].GetChild(0).position, sim.jugadores.companeros[0].transform.position);
            sim.LlamarFin(1f);
        }
    }
}
