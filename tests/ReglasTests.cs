/*
 * Pins the rules the match screen follows by opening it with an adjusted save or GameManager and
 * playing it through Juego. Swapping localTemp and visitanteTemp makes the player's team the away
 * side, so several theories run from both sides. Other tests set stats, flags or shirt digits
 * before the first frame. They check what the match leaves in the save, on the end screen or in
 * the action columns, or steer single plays with LlamarGoal, LlamarPase, LlamarFin and Fallar.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the match rests on.
public class ReglasTests {

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void APlayersGoalOrAssistRaisesHisTeamsScore(bool local) {
        // With localTemp 2 and visitanteTemp 1 the player plays away, so his goal and his assist
        // must raise team2Gol and leave team1Gol as it was.
        MatchSimulation sim = Juego.Abrir(gm => { if (!local) { gm.localTemp = 2; gm.visitanteTemp = 1; } });
        sim.EmpezarPartido();
        foreach (char respuesta in "GA") {
            Assert.True(Juego.Siguiente(sim));
            int propios = local ? sim.team1Gol : sim.team2Gol;
            int rivales = local ? sim.team2Gol : sim.team1Gol;
            Juego.Responder(sim, respuesta);
            Engine.Run(10.1f);
            Assert.Equal(propios + 1, local ? sim.team1Gol : sim.team2Gol);
            Assert.Equal(rivales, local ? sim.team2Gol : sim.team1Gol);
            Assert.Equal(sim.team1Gol + "     " + sim.team2Gol, sim.resultado.text);
        }
    }

    // domina: 0, only the player scores; 1, the home side scores every minute; 2, the away side does.
    [Theory]
    [InlineData(true, "G", 0, "Match.Win", 1)]
    [InlineData(false, "G", 0, "Match.Win", 1)]
    [InlineData(true, "", 0, "Match.Draw", 0)]
    [InlineData(false, "", 1, "Match.Loose", 0)]
    [InlineData(true, "", 2, "Match.Loose", 0)]
    public void TheFinalMessageAndWinsAreCountedFromThePlayersSide(bool local, string respuestas, int domina, string mensaje, int ganados) {
        MatchSimulation sim = Juego.Abrir(gm => {
            gm.GameLanguage = SystemLanguage.English;
            if (!local) { gm.localTemp = 2; gm.visitanteTemp = 1; }
            // localTemp - 1 and visitanteTemp - 1 index each side's league entry, so the same two
            // lines give the 90 to the intended side whether the player is home or away.
            gm.ligaJugador[gm.localTemp - 1].TeamValue = domina == 1 ? 90 : 10;
            gm.ligaJugador[gm.visitanteTemp - 1].TeamValue = domina == 2 ? 90 : 10;
        });
        sim.cantidadDeEventos = domina == 0 ? int.MaxValue : 2;
        Juego.Jugar(sim, respuestas);

        Assert.Equal(Juego.Texto(mensaje), sim.mensajeFin.text);
        Assert.Equal(ganados, Juego.Datos.TotalGanados);
    }

    /// <summary>
    /// Rows differ in stamina, answers and age. 'FF', 'PF' and 'PP' give 0, 1 or 2 good passes, and
    /// at age 25 the same rating picks a different fans' message.
    /// </summary>
    [Theory]
    [InlineData(20, "FF", 19, "0.00", "-5", "Match.Entrenador.1", "Match.Aficion.1")]
    [InlineData(30, "PFF", 19, "3.00", "-2", "Match.Entrenador.2", "Match.Aficion.2")]
    [InlineData(20, "PF", 19, "5.00", "+0", "Match.Entrenador.3", "Match.Aficion.3")]
    [InlineData(20, "PF", 25, "5.00", "+0", "Match.Entrenador.3", "Match.Aficion.3.2")]
    [InlineData(20, "PP", 19, "10.00", "+5", "Match.Entrenador.4", "Match.Aficion.4")]
    public void RatingsFallInTheirBandsAndMoveTheAffinity(int resistencia, string respuestas, int edad, string nota, string afinidad, string entrenador, string aficion) {
        MatchSimulation sim = Juego.Abrir(gm => { gm.GamePersistentData.resistencia = resistencia; gm.GamePersistentData.Edad = edad; });
        Juego.Jugar(sim, respuestas);

        Assert.Equal(nota, sim.valEntrenaInt.text);
        Assert.Equal(afinidad, sim.afinidadGanadaEntrenador.text);
        Assert.Equal(Juego.Texto(entrenador), sim.valEntrenador.text);
        Assert.Equal(Juego.Texto(aficion), sim.valAficionados.text);
        // The affinity text is parsed with its sign, so from the starting 50 a '-5' leaves the
        // coach affinity at 45 and a '+5' at 55.
        Assert.Equal(50 + int.Parse(afinidad), Juego.Datos.Entrenador);
    }

    [Theory]
    [InlineData("PP", true)]
    [InlineData("FF", false)]
    public void TheBriefcaseFailsOnAGoodRatingAndPotionsLastOneMatch(string respuestas, bool fallado) {
        // Every potion is on, potencia and precision are raised by 20, and the briefcase flag is
        // set so that the rating decides maletinFail.
        MatchSimulation sim = Juego.Abrir(gm => {
            gm.maletin = true;
            GamePersistentData d = gm.GamePersistentData;
            d.resistencia = 40;
            d.PocionPotencia = d.PocionPrecision = d.PocionResistencia = d.PocionEnergia = true;
            d.potencia += 20;
            d.precision += 20;
        });
        Juego.Jugar(sim, respuestas);

        Assert.Equal(fallado, GameManager.Instance.maletinFail);
        Assert.False(GameManager.Instance.maletin);
        // After the match every potion flag is cleared and the briefcase is spent whichever way it
        // went. resistencia ends at 20, down from the 40 set above.
        Assert.Equal(102f, sim.GetDisparo().fuerza);
        Assert.Equal(new[] { 90, 81, 20 }, new[] { Juego.Datos.potencia, Juego.Datos.precision, Juego.Datos.resistencia });
        Assert.False(Juego.Datos.PocionPotencia || Juego.Datos.PocionPrecision || Juego.Datos.PocionResistencia || Juego.Datos.PocionEnergia);
    }

    [Theory]
    [InlineData(false, new[] { 1, 2, 0 })]
    [InlineData(true, new[] { 0, 0, 0 })]
    public void EveryThirdExitPlaysTheVideoAndTheSalaryIsRounded(bool addFree, int[] cuentas) {
        // Console output is captured because the ad calls only write log lines. The previous
        // writer is restored in finally, so a failed assertion cannot leave later tests writing
        // into this buffer.
        TextWriter consola = Console.Out;
        var salida = new StringWriter();
        Console.SetOut(salida);
        try {
            MatchSimulation sim = Juego.Abrir(gm => { gm.GamePersistentData.AddFree = addFree; gm.GamePersistentData.GainedCoins = 101; gm.GamePersistentData.XSueldo = 0.15f; });
            foreach (int cuenta in cuentas) {
                // Each exit advances cuentaPubli, which wraps to 0 on the third, when the video ad
                // is prepared and played instead of an interstitial. With AddFree the counter
                // stays 0 and no ad line is written.
                sim.ResetPartido();
                Assert.Equal(cuenta, GameManager.Instance.cuentaPubli);
                sim = Escena.CrearPartido();
                Engine.Step(Juego.Paso);
            }
        } finally {
            Console.SetOut(consola);
        }
        string[] anuncios = salida.ToString().Split('\n').Where(l => l.Contains("interstitial would") || l.Contains("video ad")).Select(l => l.Trim()).ToArray();

        Assert.Equal(addFree ? new string[0] : new[] { "[ads] interstitial would be shown", "[ads] interstitial would be shown", "[ads] video ad prepared", "[ads] video ad would be played" }, anuncios);
        // Takes 1000 as the starting coins and adds the 116 salary once per exit, with or without
        // ads.
        Assert.Equal(1000 + 3 * 116, Juego.Datos.Coins);
    }

    [Fact]
    public void APlayIsForcedAfterTwentyMinutesWithoutOne() {
        MatchSimulation sim = Juego.Abrir(gm => gm.GamePersistentData.Liderazgo = 0);
        sim.EmpezarPartido();

        Assert.True(Juego.Siguiente(sim));
        // With Liderazgo 0 the first play expected is the forced one, handed out at 22'.
        Assert.Equal("22'", sim.time.text);
    }

    [Fact]
    public void RunningOutOfStaminaSubstitutesThePlayer() {
        MatchSimulation sim = Juego.Abrir(gm => gm.GamePersistentData.resistencia = 20);
        Juego.Jugar(sim);

        // With stamina 20 the player takes part in two plays and is then substituted once; no play
        // stays active and the bar is empty.
        Assert.Single(Juego.Acciones(sim, 1), a => a.EndsWith(" SUBSTITUTED"));
        Assert.False(sim.jugadaActiva);
        Assert.Equal("2", sim.intTotalParticipaciones.text);
        Assert.Equal(0f, sim.barraResistencia.localScale.x);
    }

    [Fact]
    public void ABenchedPlayerComesOnFromMinute66() {
        MatchSimulation sim = Juego.Abrir(gm => gm.GamePersistentData.Suplente = true);
        sim.EmpezarPartido();

        Assert.True(Juego.Siguiente(sim));
        Assert.Equal("0' BENCH", Juego.Acciones(sim, 1)[0]);
        string entrada = Assert.Single(Juego.Acciones(sim, 1), a => a.EndsWith(" ENTER_FIELD"));
        // The benched player starts with a BENCH entry and enters once, after minute 65, and
        // entering clears Suplente in the save.
        Assert.True(int.Parse(entrada.Split('\'')[0]) > 65);
        Assert.False(Juego.Datos.Suplente);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OnlyACaptainGetsSetPiecesAndOnlyAFreeKickShowsTheWall(bool capitan) {
        MatchSimulation sim = Juego.Abrir(gm => { gm.GamePersistentData.Capitan = capitan; gm.GamePersistentData.resistencia = 250; });
        sim.EmpezarPartido();
        Pelota pelota = sim.GetDisparo();
        ColocarJugadoresCampo j = sim.jugadores;
        Transform[] balon = pelota.posiciones.Concat(new[] { pelota.corner, pelota.falta, pelota.penalty }).ToArray();
        Transform[] sitios = j.posiciones.Concat(new[] { j.corner, j.falta, j.penalty }).ToArray();
        int aBalonParado = 0;
        while (Juego.Siguiente(sim)) {
            // Each play is identified by the ball's spot, found by its index among the regular
            // positions followed by corner, free kick and penalty. The same index picks the
            // expected teammate and defender spots, and indices from 5 up are counted as set
            // pieces.
            int jugada = Array.FindIndex(balon, t => t.position == pelota.transform.position);
            Assert.Equal(sitios[jugada].GetChild(0).position, j.companeros[0].transform.position);
            Assert.Equal(sitios[jugada].GetChild(3).position, j.defensas[0].transform.position);
            Assert.Equal(balon[jugada] == pelota.falta, j.barreraMesh[0].activeSelf);
            if (jugada >= 5) aBalonParado++;
            sim.LlamarFin(0.5f);
        }
        Assert.Equal(capitan, aBalonParado > 0);
    }

    [Fact]
    public void TheTutorialPlayUsesLayoutFourAndIsShownOnce() {
        // With Tutorial false the first play shows the tutorial, puts the ball on layout 3 and
        // marks the tutorial as seen in the save.
        MatchSimulation sim = Juego.Abrir(gm => gm.GamePersistentData.Tutorial = false);
        sim.EmpezarPartido();
        Assert.True(Juego.Siguiente(sim));

        Assert.True(sim.tuto.gameObject.activeSelf);
        Assert.True(Juego.Datos.Tutorial);
        Assert.Equal(sim.GetDisparo().posiciones[3].position, sim.GetDisparo().transform.position);
    }

    [Fact]
    public void AGoalAfterTheFinalWhistleIsNotCredited() {
        MatchSimulation sim = Juego.Abrir();
        Juego.Jugar(sim);
        int local = sim.team1Gol;
        sim.LlamarGoal(0.5f);
        Engine.Run(10.1f);

        Assert.Equal(local, sim.team1Gol);
        Assert.Equal(0, Juego.Datos.TotalGoals);
    }

    [Fact]
    public void AMissDuringAPassIsAbsorbedAndOneMinuteLoopResumes() {
        MatchSimulation sim = Juego.Abrir(gm => gm.GamePersistentData.Liderazgo = 0);
        sim.EmpezarPartido();
        Assert.True(Juego.Siguiente(sim));
        // A miss while a pass is resolving is absorbed. The match panel stays hidden that frame
        // and returns once the pass resolves, the pass still counts, and three seconds later the
        // clock reads 32'.
        sim.LlamarPase(1f);
        sim.Fallar();
        Engine.Step(Juego.Paso);
        Assert.False(sim.panelPartido.activeSelf);
        Engine.Run(1f);

        Assert.True(sim.panelPartido.activeSelf);
        Assert.Equal(1, Juego.Datos.TotalPases);
        Engine.Run(3f);
        Assert.Equal("32'", sim.time.text);
    }

    [Fact]
    public void AVisitorSharingTheHomeKitWearsItsAwayKit() {
        // visitanteTemp 3 gives the away side the home kit in the example save, so its defenders
        // wear green and both of its crests show Escudos/Verde.
        MatchSimulation sim = Juego.Abrir(gm => gm.visitanteTemp = 3);
        Transform defensa = sim.jugadores.defensas[0].transform.FindChild("CuerpoDefensa");

        Assert.Equal("Equipaciones/Verde", defensa.FindChild("polySurface1308").GetComponent<Renderer>().materials[1].mainTexture.name);
        Assert.Equal("Escudos/Verde", sim.visitorSprite.sprite.name);
        Juego.Jugar(sim);
        Assert.Equal("Escudos/Verde", sim.team2Icon.sprite.name);
    }

    [Theory]
    [InlineData(7, 0, new[] { 0, 1, 9, 0, 1, 1 })]
    [InlineData(0, 1, new[] { 7, 0, 9, 0, 1, 1 })]
    [InlineData(9, 0, new[] { 7, 0, 0, 1, 1, 1 })]
    [InlineData(1, 1, new[] { 0, 1, 9, 0, 8, 0 })]
    public void TeammatesGiveUpTheShirtNumberThePlayerWears(int derecha, int izquierda, int[] companeros) {
        // Each row gives the player's right and left digits and the expected digits of the three
        // forward teammates, right at 2*i and left at 2*i+1. A teammate whose default number
        // clashes with the player's gets another, while defenders keep 2, 4, 3 and 5 in every row.
        MatchSimulation sim = Juego.Abrir(gm => { gm.GamePersistentData.DorsalDerecha = derecha; gm.GamePersistentData.DorsalIzquierda = izquierda; });
        GameManager gm = GameManager.Instance;
        for (int i = 0; i < 3; i++) {
            Transform cuerpo = sim.jugadores.companeros[i].transform.FindChild("CuerpoDelantero");
            Assert.Equal(gm.DorsalDerecho(companeros[2 * i]), Juego.Dorsal(cuerpo, 0));
            Assert.Equal(gm.DorsalIzquierdo(companeros[2 * i + 1]), Juego.Dorsal(cuerpo, 1));
        }
        int[] defensas = { 2, 4, 3, 5 };
        for (int i = 0; i < 4; i++) {
            Assert.Equal(gm.DorsalDerecho(defensas[i]), Juego.Dorsal(sim.jugadores.defensas[i].transform.FindChild("CuerpoDefensa"), 0));
        }
    }
}
