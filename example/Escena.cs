/*
 * Builds in code every object the host program drives: a save record, the GameManager and
 * AudioManager, the match scene wired into a MatchSimulation, and the drill scene. Small helpers
 * create named children under a parent. Other components find objects with GameObject.Find,
 * FindChild and GetChild, so the names and nesting here matter. The Crear methods only create
 * objects and fill fields. Program calls CrearGameManager, then CrearPartido, then steps the
 * engine, and later loads the drill scene before calling CrearEntreno.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The engine's and the menus' part: the objects of the scenes with their inspector values.
// Blank placeholder assets stand for the art.
public static class Escena {

    /// <summary>
    /// Kit names, in the same order as GameManager.equipaciones. Each name loads a texture from
    /// Equipaciones/ and a crest sprite from Escudos/, and every team's EquipLocal and
    /// EquipVisitante below is one of these names.
    /// </summary>
    static readonly string[] kits = { "Blanca", "Negra", "Roja", "Azul", "Verde", "Amarilla" };

    // The example's save: team 1, captain, tutorial done, shirt number 7.
    public static GamePersistentData Guardado() {
        // No potion flag is set, so potencia, precision and resistencia are read as given. The
        // shirt digits go through GameManager: DorsalDerecho(7) gives an offset of 7/11, about
        // 0.64, and DorsalIzquierdo(0) uses the blank cell 10/11, so the shirt shows a single 7.
        return new GamePersistentData {
            Team = 1, Jornada = 10, PeloIndex = 3, DorsalDerecha = 7, DorsalIzquierda = 0,
            Capitan = true, Tutorial = true, Edad = 19,
            Liderazgo = 60, XSueldo = 0.2f, Entrenador = 50, Aficion = 50,
            Color = new Color(0.35f, 0.2f, 0.1f, 1), Textura = "Piel2", Botas = "BotasRojas",
            potencia = 90, precision = 81, resistencia = 90,
            Coins = 1000, GainedCoins = 150, TotalPartidos = 12
        };
    }

    // GameManager and AudioManager, kept across scenes; team 1 plays at home against team 2.
    public static GameManager CrearGameManager(GamePersistentData datos) {
        GameObject go = new GameObject("GameManager");
        GameManager gm = go.AddComponent<GameManager>();
        go.AddComponent<AdMobBanner>();
        gm.GamePersistentData = datos;
        // Team n is ligaJugador[n - 1], so the save's Team 1 is Real Villanueva. With localTemp 1
        // and visitanteTemp 2, the match is Real Villanueva at home against Atlético Ribera. Three
        // teams are in division 1 and one is in division 2.
        gm.ligaJugador = new[] {
            Equipo("Real Villanueva", 85, 1, "Blanca", "Negra"),
            Equipo("Atlético Ribera", 80, 1, "Roja", "Azul"),
            Equipo("Deportivo Sierra", 78, 1, "Blanca", "Verde"),
            Equipo("Unión Llano", 70, 2, "Amarilla", "Negra")
        };
        // One Equipacion per kit name, at the same index it has in kits.
        gm.equipaciones = new Equipacion[kits.Length];
        for (int i = 0; i < kits.Length; i++) {
            gm.equipaciones[i] = new Equipacion { name = kits[i], equipacion = Resources.Load<Texture>("Equipaciones/" + kits[i]), iconoEquipacion = Resources.Load<Sprite>("Escudos/" + kits[i]) };
        }
        // Eleven hair objects, Pelo0 to Pelo10, are read back by GameManager.LoadPelo(index), so
        // PeloIndex must stay between 0 and 10. Only Pelo7 and Pelo10 get two material slots; the
        // save's PeloIndex 3 selects Pelo3, which has one.
        gm.pelos = new GameObject[11];
        for (int i = 0; i < gm.pelos.Length; i++) {
            gm.pelos[i] = new GameObject("Pelo" + i);
            Malla("Malla", gm.pelos[i].transform, i == 7 || i == 10 ? 2 : 1);
            Engine.MakePrefab(gm.pelos[i]);
        }
        gm.localTemp = 1;
        gm.visitanteTemp = 2;
        gm.Vfx = true;
        gm.MatchSpeed = 1;
        gm.GameLanguage = SystemLanguage.Spanish;

        // The menu music starts here, and AudioManager.StopMusic later stops this same source.
        GameObject audio = new GameObject("AudioManager");
        AudioManager am = audio.AddComponent<AudioManager>();
        am.musica = audio.AddComponent<AudioSource>();
        am.musica.clip = Resources.Load<AudioClip>("Musica/Menu");
        am.musica.Play();
        return gm;
    }

    // The match scene. MatchSimulation may still be set (debug, for one) before the first frame runs Awake.
    public static MatchSimulation CrearPartido() {
        // MatchSimulation, SFXManager, ActionsHandler, both sound sources and VideoNormalAdColony
        // all sit on this one object.
        GameObject manager = new GameObject("MatchManager");
        MatchSimulation sim = manager.AddComponent<MatchSimulation>();

        // The main camera object must be named Camera. JugadorMover.StartCelebrationTime finds it
        // by that name, disables its camera and activates the celebration camera, which is why
        // that one starts inactive.
        GameObject camara = new GameObject("Camera");
        camara.AddComponent<Camera>();
        GameObject celebracion = new GameObject("CamaraCelebracion");
        Camera camaraCelebracion = celebracion.AddComponent<Camera>();
        celebracion.SetActive(false);

        // Both players share the celebration camera. PlayerNoDebug gets the full body with an
        // Animator, placed 20 units ahead of its root. PlayerDebug gets only an empty
        // posicionCuerpo carrying an Animator.
        GameObject jugador = new GameObject("PlayerNoDebug");
        jugador.AddComponent<JugadorMover>().celebracion = camaraCelebracion;
        Transform posicionCuerpo = Nuevo("posicionCuerpo", jugador.transform).transform;
        posicionCuerpo.localPosition = new Vector3(0, 0, 20);
        GameObject cuerpo = Cuerpo("Cuerpo", posicionCuerpo, 3);
        cuerpo.AddComponent<Animator>();
        GameObject jugadorDebug = new GameObject("PlayerDebug");
        jugadorDebug.AddComponent<JugadorMover>().celebracion = camaraCelebracion;
        Nuevo("posicionCuerpo", jugadorDebug.transform).AddComponent<Animator>();

        // Both versions of the goal net start inactive under one parent.
        GameObject porteria = new GameObject("PorteriaRedPrefab");
        GameObject red = Nuevo("Clothporteria", porteria.transform);
        red.AddComponent<Cloth>().clothSolverFrequency = 120;
        red.SetActive(false);
        Nuevo("RedEstatica", porteria.transform).SetActive(false);

        GameObject portero = new GameObject("Porteraso");
        // The position is set before GoalKeeper is added, so the start pose that its Awake
        // records, and that reset() restores, is (0, 0, 50).
        portero.transform.position = new Vector3(0, 0, 50);
        portero.AddComponent<GoalKeeper>();
        portero.AddComponent<GoalKeeperHorizontalFly>();
        // Three dive speeds, so GoalKeeperLevel.setLevel accepts levels 0 to 2 only.
        portero.AddComponent<GoalKeeperLevel>().velocidades = new[] { 6f, 8f, 10f };
        portero.AddComponent<Rigidbody>();
        portero.AddComponent<Animator>();
        Malla("portero_mesh", portero.transform, 1);
        new GameObject("Ball_intersection").AddComponent<BallTarget>();

        GameObject balon = new GameObject("BallGuapa");
        balon.AddComponent<Rigidbody>();
        Pelota pelota = balon.AddComponent<Pelota>();
        Transform puntos = new GameObject("PuntosBalon").transform;
        // Balon1 to Balon6 lie on the row z = 30 at x = i * 4 - 10, that is -10, -6, -2, 2, 6 and
        // 10. Program names the ball's spot by comparing positions with the children of
        // PuntosBalon, so these positions must stay distinct.
        pelota.posiciones = new Transform[6];
        for (int i = 0; i < 6; i++) {
            pelota.posiciones[i] = Sitio("Balon" + (i + 1), puntos, i * 4 - 10, 30);
        }
        // The set-piece spots share the PuntosBalon parent, so Program's lookup can name them too.
        pelota.corner = Sitio("BalonCorner", puntos, 30, 50);
        pelota.falta = Sitio("BalonFalta", puntos, 0, 25);
        pelota.penalty = Sitio("BalonPenalty", puntos, 0, 39);

        ColocarJugadoresCampo jugadores = new GameObject("Jugadores").AddComponent<ColocarJugadoresCampo>();
        // Teammates come first, then defenders. Colocar reads child i of a spot group for teammate
        // i and child 3 + i for defender i, which is why every Sitios group below has seven
        // children.
        jugadores.companeros = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            jugadores.companeros[i] = Nuevo("Companero" + i, jugadores.transform);
            Cuerpo("CuerpoDelantero", jugadores.companeros[i].transform, 2);
        }
        jugadores.defensas = new GameObject[4];
        for (int i = 0; i < 4; i++) {
            jugadores.defensas[i] = Nuevo("Defensa" + i, jugadores.transform);
            Cuerpo("CuerpoDefensa", jugadores.defensas[i].transform, 2);
        }
        // The barrier meshes start hidden; only a free kick, through ColocarJugadoresFalta, turns
        // them on.
        jugadores.barreraMesh = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            jugadores.barreraMesh[i] = Malla("Barrera" + i, jugadores.transform, 2).gameObject;
            jugadores.barreraMesh[i].SetActive(false);
        }
        // Posiciones1 to Posiciones6 are built with jugada 0 to 5, so their rows sit at z = 20 to
        // 25. Corner, falta and penalty use 6, 7 and 8, giving rows at z = 26, 27 and 28.
        // ColocarJugadores(jugada) takes plays 1 to 6 and reads posiciones[jugada - 1].
        jugadores.posiciones = new Transform[6];
        for (int i = 0; i < 6; i++) {
            jugadores.posiciones[i] = Sitios("Posiciones" + (i + 1), jugadores.transform, i);
        }
        jugadores.corner = Sitios("PosicionesCorner", jugadores.transform, 6);
        jugadores.falta = Sitios("PosicionesFalta", jugadores.transform, 7);
        jugadores.penalty = Sitios("PosicionesPenalty", jugadores.transform, 8);

        GameObject lluvia = new GameObject("Lluvia");
        lluvia.SetActive(false);

        SFXManager sfx = manager.AddComponent<SFXManager>();
        sfx.efectos = manager.AddComponent<AudioSource>();
        sfx.ambiente = manager.AddComponent<AudioSource>();
        sfx.sonidos = new[] { Resources.Load<AudioClip>("Sonidos/Inicio"), Resources.Load<AudioClip>("Sonidos/Final"), Resources.Load<AudioClip>("Sonidos/Silbato") };
        sfx.publico = new AudioClip[3];
        sfx.goles = new AudioClip[3];
        // Publico1 to Publico3 and Gol1 to Gol3 land at indices 0 to 2 of their arrays.
        for (int i = 0; i < 3; i++) {
            sfx.publico[i] = Resources.Load<AudioClip>("Sonidos/Publico" + (i + 1));
            sfx.goles[i] = Resources.Load<AudioClip>("Sonidos/Gol" + (i + 1));
        }

        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        Transform panel = UI("PanelPartido", canvas).transform;
        Transform marcador = UI("Marcador", canvas).transform;
        ActionsHandler acciones = manager.AddComponent<ActionsHandler>();
        // Column 0 is the home team and column 1 the visitor, matching AddAction, which writes
        // team n into columnas[n - 1].
        acciones.columnas = new[] { Texto("ColumnaLocal", canvas), Texto("ColumnaVisitante", canvas) };
        Transform panelFin = UI("PanelFin", canvas).transform;
        panelFin.gameObject.SetActive(false);

        sim.button = UI("BotonEmpezar", canvas);
        sim.panelPartido = panel.gameObject;
        sim.passCelebrationButton = UI("BotonPaseCelebracion", canvas);
        sim.passCelebrationButton.SetActive(false);
        // Only Campo1 is built with the Flashes particle system.
        sim.campo1a = Campo("Campo1", true);
        sim.campo2a = Campo("Campo2", false);
        sim.campo3a = Campo("Campo3", false);
        sim.posCuerpo = posicionCuerpo;
        sim.cuerpo = cuerpo;
        sim.lluvia = lluvia;
        sim.localSprite = Imagen("LocalSprite", panel);
        sim.visitorSprite = Imagen("VisitorSprite", panel);
        sim.localSpriteMarcador = Imagen("LocalSpriteMarcador", marcador);
        sim.visitorSpriteMarcador = Imagen("VisitorSpriteMarcador", marcador);
        sim.team1Name = Texto("Team1Name", panel);
        sim.team2Name = Texto("Team2Name", panel);
        sim.time = Texto("Tiempo", panel);
        sim.resultado = Texto("Resultado", panel);
        sim.team1Info = Texto("Team1Info", panel);
        sim.team2Info = Texto("Team2Info", panel);
        sim.speedShow = Texto("Velocidad", panel);
        // UI creates every object with a RectTransform, so these as casts return that component
        // rather than null.
        sim.barra = UI("Barra", panel).transform as RectTransform;
        sim.balon = UI("BalonPosesion", panel).transform as RectTransform;
        sim.marcadorInGameLocal = Texto("MarcadorLocal", marcador);
        sim.marcadorInGameVisit = Texto("MarcadorVisitante", marcador);
        sim.barraResistencia = UI("BarraResistencia", marcador).transform as RectTransform;

        sim.nombreTeam1 = Texto("NombreTeam1", panelFin);
        sim.nombreTeam2 = Texto("NombreTeam2", panelFin);
        sim.team1Icon = Imagen("Team1Icon", panelFin);
        sim.team2Icon = Imagen("Team2Icon", panelFin);
        sim.mensajeFin = Texto("MensajeFin", panelFin);
        sim.resultadoFinLocal = Texto("ResultadoFinLocal", panelFin);
        sim.resultadoFinVisit = Texto("ResultadoFinVisit", panelFin);
        sim.valEntrenador = Texto("ValEntrenador", panelFin);
        sim.valEntrenaInt = Texto("ValEntrenaInt", panelFin);
        sim.afinidadGanadaEntrenador = Texto("AfinidadEntrenador", panelFin);
        sim.valAficionados = Texto("ValAficionados", panelFin);
        sim.valAficionInt = Texto("ValAficionInt", panelFin);
        sim.afinidadGanadaAficion = Texto("AfinidadAficion", panelFin);
        sim.intTotalParticipaciones = Texto("IntParticipaciones", panelFin);
        sim.intPasesBuenos = Texto("IntPases", panelFin);
        sim.intAsistencias = Texto("IntAsistencias", panelFin);
        sim.intGoles = Texto("IntGoles", panelFin);
        sim.sueldo = Texto("Sueldo", panelFin);
        // The salary text gets an image as its child.
        Imagen("Image", sim.sueldo.transform);
        sim.globoPases = UI("GloboPases", panelFin);
        sim.globoGoles = UI("GloboGoles", panelFin);
        sim.globoAsistencias = UI("GloboAsistencias", panelFin);
        sim.globoParticipaciones = UI("GloboParticipaciones", panelFin);
        sim.botonParaFin = UI("BotonParaFin", panelFin);
        // Hidden at start. Program keeps stepping frames until this exit button becomes active,
        // and takes that as the end of the match.
        sim.botonParaFin.SetActive(false);
        sim.PanelValEntrenador = PanelValoracion("PanelValEntrenador", panelFin);
        sim.PanelValAficion = PanelValoracion("PanelValAficion", panelFin);
        sim.panelFin = panelFin.gameObject;

        sim.mensaje = Texto("Mensaje", canvas);
        sim.mensaje.gameObject.AddComponent<ShakeUI>();
        sim.mensaje.gameObject.SetActive(false);
        sim.animGlobos = Curva(0, 0, 1, 1);
        // Curva reads time and value pairs. This one gives keys (0, 0), (0.7, 1.1) and (1, 1),
        // rising past 1 before settling at 1.
        sim.animCuadrosVal = Curva(0, 0, 0.7f, 1.1f, 1, 1);
        sim.speedAnimGlobos = 2;
        sim.tiempoEsperaAnimaciones = 1.5f;
        sim.animacionTexto = Curva(0, 3, 1, 1);
        sim.animacionTextoRot = Curva(0, 0, 1, 1);
        sim.animationSpeed = 1;
        sim.matchSpeed = 0.3f;
        sim.opcionesDeJugar = 4;
        sim.cantidadDeEventos = 20;

        sim.jugadores = jugadores;
        // The tutorial panel starts hidden.
        sim.tuto = UI("PanelTutorial", canvas).AddComponent<Tutorial>();
        sim.tuto.gameObject.SetActive(false);
        sim.publi = manager.AddComponent<VideoNormalAdColony>();
        sim.uiShot = UI("IndicadorTiro", canvas).AddComponent<UIShotIndicator>();
        sim.matchActions = acciones;
        sim.panelFlechasStart = UI("PanelFlechasStart", canvas);
        sim.flecha1 = Imagen("Flecha1", sim.panelFlechasStart.transform);
        sim.flecha2 = Imagen("Flecha2", sim.panelFlechasStart.transform);
        // The arrows move from 0 to 30 over one time unit, fade from 1 to 0 and grow from 1 to
        // 1.3.
        sim.animMov = Curva(0, 0, 1, 30);
        sim.animColor = Curva(0, 1, 1, 0);
        sim.animScale = Curva(0, 1, 1, 1.3f);
        sim.speedMov = 1.5f;
        sim.diferenciaFlechas = 0.3f;

        // Private [SerializeField] fields, set the way the scene loader sets them.
        Serializado(sim, "jugadorDebug", jugadorDebug);
        Serializado(sim, "jugadorBueno", jugador);
        // huesoPelo is the head bone that Cuerpo built under the body. Each FindChild step follows
        // the Hips, Spine, Spine1, Spine2, Head chain, so renaming any bone in Cuerpo makes a step
        // return null and the next call throw.
        Serializado(sim, "huesoPelo", cuerpo.transform.FindChild("mixamorig:Hips").FindChild("mixamorig:Spine").FindChild("mixamorig:Spine1").FindChild("mixamorig:Spine2").FindChild("mixamorig:Head"));
        return sim;
    }

    // The drill scene: the player runs to the finish, and the object with EntrenoDetection is returned.
    public static EntrenoDetection CrearEntreno() {
        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        // The drill manager's object is also named MatchManager; Program finds EntrenosManager
        // through that name after the scene loads.
        EntrenosManager manager = new GameObject("MatchManager").AddComponent<EntrenosManager>();
        manager.botonTapTap = UI("BotonTapTap", canvas);
        manager.textoGoles = Texto("Goles", canvas);
        // The goal counter shows 0 at start, and each EntrenosManager.Gol call rewrites it from
        // its own count.
        manager.textoGoles.text = "0";
        manager.fin = UI("PanelFinEntreno", canvas).AddComponent<FinEntreno>();
        // The result panel stays hidden until FinEntreno.Show activates it.
        manager.fin.gameObject.SetActive(false);
        manager.start = true;

        GameObject jugador = new GameObject("PlayerNoDebug");
        jugador.tag = "Player";
        // The player, tagged Player, moves forward at 6 units per second along z, and its run
        // animation plays at 1.5 times normal speed.
        jugador.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 6);
        jugador.AddComponent<Collider>();
        Animator anim = Nuevo("Cuerpo", Nuevo("posicionCuerpo", jugador.transform).transform).AddComponent<Animator>();
        anim.SetBool("correrEntreno", true);
        anim.speed = 1.5f;

        GameObject bola = new GameObject("GhostBall");
        // Program finds this object by the name GhostBall when it builds the collision it sends to
        // the finish.
        bola.tag = "GhostBall";
        bola.AddComponent<Collider>();
        return new GameObject("Meta").AddComponent<EntrenoDetection>();
    }

    static Equipo Equipo(string nombre, int valor, int division, string local, string visitante) {
        return new Equipo { Name = nombre, TeamValue = valor, Division = division, EquipLocal = local, EquipVisitante = visitante };
    }

    static GameObject Nuevo(string nombre, Transform padre) {
        GameObject go = new GameObject(nombre);
        go.transform.parent = padre;
        return go;
    }

    static GameObject UI(string nombre, Transform padre) {
        GameObject go = new GameObject(nombre, typeof(RectTransform));
        go.transform.parent = padre;
        return go;
    }

    static Text Texto(string nombre, Transform padre) {
        return UI(nombre, padre).AddComponent<Text>();
    }

    static Image Imagen(string nombre, Transform padre) {
        return UI(nombre, padre).AddComponent<Image>();
    }

    static Renderer Malla(string nombre, Transform padre, int materiales) {
        Renderer r = Nuevo(nombre, padre).AddComponent<Renderer>();
        // materiales sets how many material slots the renderer gets, and each slot is filled with
        // a new material.
        r.materials = new Material[materiales];
        for (int i = 0; i < materiales; i++) r.materials[i] = new Material();
        return r;
    }

    static Transform Sitio(string nombre, Transform padre, float x, float z) {
        Transform t = Nuevo(nombre, padre).transform;
        // The world position is set after parenting, so x and z are scene coordinates whatever the
        // parent's position.
        t.position = new Vector3(x, 0, z);
        return t;
    }

    // Seven spots, teammates first, then defenders.
    static Transform Sitios(string nombre, Transform padre, int jugada) {
        Transform t = Nuevo(nombre, padre).transform;
        // Spot i sits at x = i * 3 - 9, from -9 to 9, on the row z = 20 + jugada.
        for (int i = 0; i < 7; i++) Sitio("Sitio" + i, t, i * 3 - 9, 20 + jugada);
        return t;
    }

    // A player's body: the mesh with its materials and the bones down to the shirt number and the head.
    static GameObject Cuerpo(string nombre, Transform padre, int materiales) {
        GameObject cuerpo = Nuevo(nombre, padre);
        Malla("polySurface1308", cuerpo.transform, materiales);
        Transform hueso = cuerpo.transform;
        // Each bone is created under the previous one, so hueso ends at Spine2. The shirt-number
        // mesh, with two materials, and the Head are both children of Spine2.
        foreach (string nombreHueso in new[] { "mixamorig:Hips", "mixamorig:Spine", "mixamorig:Spine1", "mixamorig:Spine2" }) {
            hueso = Nuevo(nombreHueso, hueso).transform;
        }
        Malla("2NumDorsal", hueso, 2);
        Nuevo("mixamorig:Head", hueso);
        return cuerpo;
    }

    // A field prefab with its stands, goal effect and, in division 1, the camera flashes.
    static GameObject Campo(string nombre, bool flashes) {
        GameObject campo = new GameObject(nombre);
        GameObject grada = Nuevo("Grada", campo.transform);
        // Four crowd spots on the stand at x = 0, 10, 20 and 30, with z = 60.
        for (int i = 0; i < 4; i++) Sitio("Publico" + i, grada.transform, i * 10, 60);
        Nuevo("VFX", campo.transform).AddComponent<ParticleSystem>();
        if (flashes) Nuevo("Flashes", campo.transform).AddComponent<ParticleSystem>();
        Engine.MakePrefab(campo);
        return campo;
    }

    static GameObject PanelValoracion(string nombre, Transform padre) {
        GameObject panel = UI(nombre, padre);
        // The panel's fixed hierarchy reuses names such as Panel, Image and Text under different
        // parents, and both rating panels get the same layout.
        Image fondo = Imagen("Panel", panel.transform);
        Texto("Text", fondo.transform);
        Imagen("Image", fondo.transform);
        Image foto = Imagen("Panel (1)", panel.transform);
        Imagen("Image", foto.transform);
        Imagen("Image (1)", foto.transform);
        Image valYNota = Imagen("Panel (2)", panel.transform);
        Image afinidad = Imagen("Panel", valYNota.transform);
        Texto("Text (2)", afinidad.transform);
        Texto("Text", afinidad.transform);
        Image nota = Imagen("Panel (1)", valYNota.transform);
        Texto("Text (2)", nota.transform);
        Texto("Text (1)", nota.transform);
        Imagen("Image", nota.transform);
        Imagen("Image (1)", nota.transform);
        return panel;
    }

    // Pairs of time and value.
    static AnimationCurve Curva(params float[] tv) {
        // Integer division drops an unpaired last value: five numbers give two keyframes and the
        // fifth is ignored.
        var keys = new Keyframe[tv.Length / 2];
        for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(tv[2 * i], tv[2 * i + 1]);
        return new AnimationCurve(keys);
    }

    static void Serializado(object objeto, string campo, object valor) {
        // Looks up a non-public instance field on the object's runtime type. If no field has that
        // name, GetField returns null and SetValue throws a NullReferenceException.
        objeto.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(objeto, valor);
    }
}
