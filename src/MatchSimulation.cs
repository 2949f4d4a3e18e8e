/*
 * Runs one league match as a minute-by-minute dice simulation that pauses whenever the user's
 * footballer gets a play. Awake and Start build the stadium, kits, shirt numbers, audio and ads
 * from GameManager data. EmpezarPartido loads the player's stats and starts SimulateMatch, which
 * advances the clock and calls EjecutarJugada to roll an event or hand a play over through
 * JuegaJugador. Gol, Asistencia and Pase, or a miss in Fallar, call StopAllCoroutines and then
 * restart SimulateMatch, so only one clock runs. FinalPartido scores the performance and plays the
 * result animations, and ResetPartido pays the salary and returns to the menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Most UI references are wired in the inspector, but the goalkeeper, ball, target, net, stand,
/// flashes and player rigs are found by scene object name in Awake and Start. Renaming any of those
/// scene objects breaks the lookups.
/// </summary>
public class MatchSimulation : MonoBehaviour {

    /// <summary>
    /// Start button, hidden by EmpezarPartido once the match begins.
    /// </summary>
    public GameObject button;
    /// <summary>
    /// Club strengths read in Start, or 85 each in debug. CalcularPosesion turns them into the
    /// possession shares that decide which side the events favour.
    /// </summary>
    int team1Value;
    int team2Value;
    /// <summary>
    /// Compared each minute with a roll of 1 to 99 in EjecutarJugada. With 30, rolls 1 to 30 pass,
    /// so about 30 percent of eligible minutes go on to the opcionesDeJugar roll.
    /// </summary>
    public float liderazgo;
    /// <summary>
    /// Hidden when a play begins in JuegaJugador and shown again by whichever handler resolves the
    /// play.
    /// </summary>
    public GameObject panelPartido; // miramos si ha finalizado la jugada
    public GameObject passCelebrationButton;
    public GameObject campo1a;
	public GameObject campo2a;
	public GameObject campo3a;
    /// <summary>
    /// Set true by EmpezarPartido and false by FinalPartido. Goal only credits a goal or assist
    /// while it is true, so a celebration that outlasts the final whistle changes nothing.
    /// </summary>
    bool jugando = false; // comprobacion para que acabe el partido y no siga generando marcadores

    /// <summary>
    /// Cleared whenever a play is resolved by Gol, Asistencia, Pase or a miss in Fallar.
    /// </summary>
    public bool chutado; // hemos chutado?
    /// <summary>
    /// Set by PaseAsis. Goal reads it to choose between crediting an assist and a goal, and a miss
    /// in Fallar clears it.
    /// </summary>
    public bool asistencia; // hemos pasado?

    public Transform posCabeza;
    public Transform posCuerpo;
    public Transform posPelo;
    GameObject pelo;
    GameObject cabeza;
    public GameObject cuerpo;
    Animator jugadorAnim;
    public GameObject lluvia;
    /// <summary>
    /// Replaced in Awake by the component on PlayerDebug or PlayerNoDebug, so any inspector value
    /// is overwritten.
    /// </summary>
    public JugadorMover jugadorMover;
    public Image localSprite;
    public Image visitorSprite;
    public Image localSpriteMarcador;
    public Image visitorSpriteMarcador;

    public Text team1Name; // nombre del equipo 1
    public Text team2Name; // nombre del equipo 2
    public Text time; // tiempo del partido
    public Text resultado; // resultado del partido
    public Text team1Info; // porcentaje de posesion
    public Text team2Info; // porcentaje de posesion
    public Text speedShow;
    public Text nombreTeam1;
    public Text nombreTeam2;
    public Image team1Icon;  // escudo equipo local
    public Image team2Icon; // escudo equipo visitante

    public Text mensajeFin; // mensaje final
    public Text resultadoFinLocal; // resultado final
    public Text resultadoFinVisit; // resultado final 

    public Text valEntrenador;
    public Text valEntrenaInt;
    public Text afinidadGanadaEntrenador;

    public Text valAficionados;
    public Text valAficionInt;
    public Text afinidadGanadaAficion;


    public Text intTotalParticipaciones;
    public Text intPasesBuenos;
    public Text intAsistencias;
    public Text intGoles;

    public Text sueldo;

    /// <summary>
    /// The four result bubbles grow along their x axis in the end-of-match sequence, each together
    /// with its number text.
    /// </summary>
    public GameObject globoPases;
    public AnimationCurve animGlobos;
    public AnimationCurve animCuadrosVal;

    /// <summary>
    /// Multiplier on Time.deltaTime for the result bubbles and panels. At 2, curve time goes from 0
    /// to 1 in half a second.
    /// </summary>
    public float speedAnimGlobos;
    /// <summary>
    /// Gap in seconds between the staggered steps of StartAnimaciones.
    /// </summary>
    public float tiempoEsperaAnimaciones;
    public GameObject globoGoles;
    public GameObject globoAsistencias;
    public GameObject globoParticipaciones;

    public GameObject botonParaFin;
    public GameObject PanelValEntrenador;
    public GameObject PanelValAficion;

    public Text mensaje;

    /// <summary>
    /// Rewritten every frame by Update from team1Gol and team2Gol.
    /// </summary>
    public Text marcadorInGameLocal;
    public Text marcadorInGameVisit;
    public GameObject panelFin;

    public AnimationCurve animacionTexto;
    public AnimationCurve animacionTextoRot;

    public float animationSpeed;

    
    /// <summary>
    /// Its x scale is the remaining stamina ratio, set each frame in Update.
    /// </summary>
    public RectTransform barraResistencia;
    public RectTransform barra; // barra encima equipos
    public RectTransform balon;

    /// <summary>
    /// Every scoring path in this class raises one of these and rewrites resultado with five spaces
    /// between the two scores.
    /// </summary>
    public int team1Gol; // goles del equipo 1
    /// <summary>
    /// Recomputed from the club strengths each minute, then shifted by up to 10 points.
    /// ActualizarBarraPos reads it to place the marker, and EjecutarJugada reads it to pick the
    /// favoured side.
    /// </summary>
    float team1Por; // posesion del equipo 1
	public int team2Gol; // goles del equipo 2
    float team2Por; // posesion del equipo 2
    	
    /// <summary>
    /// Match minute. SimulateMatch raises it once per step, and it is the minute recorded with
    /// every logged action.
    /// </summary>
    int tiempo; // tiempo en segundos del partido
    /// <summary>
    /// Seconds between simulated minutes: 0.3, 0.2 or 0.1 for speeds X1 to X3.
    /// </summary>
    public float matchSpeed; // velocidad
    /// <summary>
    /// Exclusive upper bound of the roll that grants the user a play. With 5 the roll is 1 to 4,
    /// and only 1 starts a play.
    /// </summary>
    public int opcionesDeJugar;
    /// <summary>
    /// Exclusive upper bound of the event roll. Results 1, 2 and 3 give a goal, a surprise-goal
    /// chance and a card, and anything else is a quiet minute. With 20, each of the three has a 1
    /// in 19 chance.
    /// </summary>
    public int cantidadDeEventos;
    /// <summary>
    /// Per-match tallies shown on the result panel. aciertos counts goals and completed passes and
    /// feeds the ratings in FinalPartido.
    /// </summary>
    private int numParticipaciones;
    private int aciertos;
    private int pasesJugador;
    private int golesJugador;
    private int asistenciasJugador;
    /// <summary>
    /// Simulated minutes without a user play. Once it exceeds 20, the next EjecutarJugada call
    /// forces a play unless the player is on the bench.
    /// </summary>
    private int minSinJugar;
    

    /// <summary>
    /// Stamina measured in plays. Each play costs 1, and at 0 the next play becomes a substitution
    /// instead. Start uses 9 until EmpezarPartido loads the saved stat.
    /// </summary>
    float resistencia; // resistencia general del jugador
    float resistenciaMax;

    Texture localTexture;
    Texture visitorTexture;
    /// <summary>
    /// True when the user's club is the home side. It decides whether the user's goals go to
    /// team1Gol or team2Gol and which side, 1 or 2, is logged for the user's club.
    /// </summary>
    public bool jugadorLocal;
    /// <summary>
    /// Local copy of the saved bench flag. Substitution in JuegaJugador sets only this copy, while
    /// coming on in EjecutarJugada clears both.
    /// </summary>
    bool suplente;
    bool capitan;
    /// <summary>
    /// Set true by Pasar before its delay, so a Fallar call arriving meanwhile does not count a
    /// miss.
    /// </summary>
    bool pase;
    /// <summary>
    /// Set true by Goal as soon as it starts. Fallar treats it like pase.
    /// </summary>
    public bool goal;
    /// <summary>
    /// Ball script found on BallGuapa in Start. EmpezarPartido sets its power and precision range.
    /// </summary>
    Pelota disparo;

    /// <summary>
    /// Places teammates, defenders and the wall for each set-up. Start also reads their meshes to
    /// apply kits and shirt numbers.
    /// </summary>
    public ColocarJugadoresCampo jugadores;
    GoalKeeper portero;
    GoalKeeperHorizontalFly vueloPortero;
    GoalKeeperLevel levelPortero;
    BallTarget ballTarget;
    public Tutorial tuto;
    /// <summary>
    /// Video ad component, prepared in Awake and played from ResetPartido.
    /// </summary>
    public VideoNormalAdColony publi;
    public bool debug;
    [SerializeField]
    GameObject jugadorDebug;
    [SerializeField]
    GameObject jugadorBueno;
    [SerializeField]
    Transform huesoPelo;

	public UIShotIndicator uiShot;
	/// <summary>
	/// True from JuegaJugador until the play is resolved.
	/// </summary>
	public bool jugadaActiva;
    public bool animateCrowd;

    /// <summary>
    /// Only looked up for a division 1 stadium, and nulled in Start when visual effects are off.
    /// Each use checks it through the Unity object-to-bool conversion first.
    /// </summary>
    ParticleSystem flashes;
    ParticleSystem goalVfx;
    /// <summary>
    /// 1 to 3 from the club's division, or 1 in debug. It is passed to the crowd and goal sounds.
    /// </summary>
    int division;

    public bool animateCloth = true;
    /// <summary>
    /// Only assigned when animateCloth is true, so ActivateCloth and DeactivateCloth depend on that
    /// setting.
    /// </summary>
    Cloth net;
    /// <summary>
    /// Match event log. AddAction takes the side (1 home, 2 visitor), the event type and the
    /// minute.
    /// </summary>
    public ActionsHandler matchActions;
    public GameObject panelFlechasStart;
    public Image flecha1;
    public Image flecha2;
    public AnimationCurve animMov;
    public AnimationCurve animColor;
    public AnimationCurve animScale;

    /// <summary>
    /// Curve-time speed of the start arrows. At 0.5, one cycle lasts 2 seconds.
    /// </summary>
    public float speedMov;
    /// <summary>
    /// Delay in seconds before the second start arrow begins.
    /// </summary>
    public float diferenciaFlechas;

    private void Awake () {

        // Ad-free saves skip all ad setup. The video component is only prepared once cuentaPubli
        // has reached 2, the same threshold at which ResetPartido plays a video instead of an
        // interstitial.
        if(!GameManager.Instance.GamePersistentData.AddFree) {
            UM_AdManager.Init();
            if(GameManager.Instance.cuentaPubli >= 2) {
                publi.Initialize();
            }
            GameManager.Instance.gameObject.GetComponent<AdMobBanner>().ShowBanner();
        }

        // The two player rigs are found by scene name, so both objects must exist under those
        // names.
        if(debug) {
            jugadorMover = GameObject.Find("PlayerDebug").GetComponent<JugadorMover>();
        } else {
            jugadorMover = GameObject.Find("PlayerNoDebug").GetComponent<JugadorMover>();
        }

        // Rain is only possible from round 6 to 24 with effects on. The roll lies between 0.01 and
        // 1, so a value below 0.25 comes up about 24 percent of the time.
        if(GameManager.Instance.GamePersistentData.Jornada > 5 && GameManager.Instance.GamePersistentData.Jornada < 25 && GameManager.Instance.Vfx) {
            float lluviaAzar = Random.Range (0.01f, 1f);
            if (lluviaAzar < 0.25f) {
                lluvia.SetActive (true);
            }
        }

        // One setting drives both the net cloth and the crowd animation. Start turns both off
        // again when effects are disabled.
        animateCloth = animateCrowd = GameManager.Instance.Vfx;
        // Child 0 of the goal prefab is enabled when the net is animated and child 1 otherwise.
        // The found Cloth starts at the low solver rate until ActivateCloth raises it.
        if(animateCloth) {
            GameObject.Find("PorteriaRedPrefab").transform.GetChild(0).gameObject.SetActive(true);
            net = GameObject.Find("Clothporteria").GetComponent<Cloth>();
            DeactivateCloth();
        } else {
            GameObject.Find("PorteriaRedPrefab").transform.GetChild(1).gameObject.SetActive(true);
        }

		// instancia el campo segun la division del equipo, 1, 2 o 3
		if(!debug) {
	        // Club numbers are 1-based, hence Team - 1. Only the division 1 stadium gets its
	        // Flashes object looked up, and a division outside 1 to 3 creates no stadium.
	        switch (GameManager.Instance.ligaJugador[GameManager.Instance.GamePersistentData.Team - 1].Division) {
					case 1:
						Instantiate(campo1a);
                        flashes = GameObject.Find("Flashes").GetComponent<ParticleSystem>();
						break;
					case 2:
						Instantiate(campo2a);
						break;
					case 3:
						Instantiate(campo3a);
						break;
				}
		} else {
			Instantiate(campo3a);
		}

        // The crowd animation component is added at runtime to the Grada object, together with the
        // goal particle system.
        if(animateCrowd) {
            GameObject.Find("Grada").AddComponent<CrowdAnimation>();
            goalVfx = GameObject.Find("VFX").GetComponent<ParticleSystem>();
        }
    }

	void Start () {
		
        // Clearing these makes the later checks on flashes and goalVfx skip the effects.
        if(!GameManager.Instance.Vfx) {
            goalVfx = null;
            flashes = null;
            animateCloth = false;
            animateCrowd = false;
        }

        // Default stamina of 9 plays, also used for the bar until EmpezarPartido replaces it with
        // the saved stat.
        resistencia = 9;
        resistenciaMax = resistencia;
        // Saved speed 1, 2 or 3 maps to 0.3, 0.2 or 0.1 seconds per minute, so at X1 the 90
        // minutes take about 27 seconds of simulation plus play time. Any other saved value leaves
        // matchSpeed at its inspector value.
        switch (GameManager.Instance.MatchSpeed) {
            case 1:
                speedShow.text = "X1";
                matchSpeed = 0.3f;
                con.sim.animationSpeed = 1;
                break;
            case 2:
                speedShow.text = "X2";
                matchSpeed = 0.2f;
                con.sim.animationSpeed = 2;
                break;
            case 3:
                speedShow.text = "X3";
                matchSpeed = 0.1f;
                con.sim.animationSpeed = 3;
                break;
        }

        AudioManager.Instance.StopMusic();

        // asignanos los scripts a sus respectivos objetos
        levelPortero = GameObject.Find("Porteraso").GetComponent<GoalKeeperLevel>();
        // All three goalkeeper scripts live on the Porteraso object.
        portero = GameObject.Find("Porteraso").GetComponent<GoalKeeper>();
        vueloPortero = GameObject.Find ("Porteraso").GetComponent<GoalKeeperHorizontalFly> ();
		ballTarget = GameObject.Find ("Ball_intersection").GetComponent<BallTarget> ();
		disparo = GameObject.Find ("BallGuapa").GetComponent<Pelota>();
		
        // seteamos por primera vez todas las variables
        tiempo = 0;
        // Match counters start at zero here, and nothing else resets them during the match.
        team1Gol = 0;
        team2Gol = 0;
        numParticipaciones = 0;
        aciertos = 0;
        golesJugador = 0;
        pasesJugador = 0;
        asistenciasJugador = 0;
        minSinJugar = 0;
        // Each start arrow restarts itself when it finishes, so they keep looping until a
        // StopAllCoroutines call in this component ends them.
        StartCoroutine(animacionFlechasStart());
        // An interstitial is preloaded only while cuentaPubli is below 2, matching ResetPartido,
        // which shows an interstitial in that case and a video otherwise.
        if(!GameManager.Instance.GamePersistentData.AddFree) {
            if(GameManager.Instance.cuentaPubli < 2) {
                UM_AdManager.LoadInterstitialAd();
            }
        }

        // If the club's division is not 1, 2 or 3, division stays 0 and no crowd sound starts.
        if(debug) {
            division = 1;
            con.sfx.PlayBackgroundCrowd(division);
        } else {
            if(GameManager.Instance.ligaJugador[GameManager.Instance.GamePersistentData.Team - 1].Division == 1) {
                division = 1;
                con.sfx.PlayBackgroundCrowd(division);
            }
            if(GameManager.Instance.ligaJugador[GameManager.Instance.GamePersistentData.Team - 1].Division == 2) {
                division = 2;
                con.sfx.PlayBackgroundCrowd(division);
            }
            if(GameManager.Instance.ligaJugador[GameManager.Instance.GamePersistentData.Team - 1].Division == 3) {
                division = 3;
                con.sfx.PlayBackgroundCrowd(division);
            }
        }
        

        // The debug and normal player rigs are separate objects, and the animator comes from
        // whichever one is in use.
        if(debug) {
            jugadorAnim = jugadorDebug.GetComponentInChildren<Animator>();
        } else {
            jugadorAnim = jugadorBueno.GetComponentInChildren<Animator>();
        }

        // instanciamos el pelo
        if(!debug) {
            // The hair prefab is spawned at the body position and then reparented to the hair
            // bone, so it follows the animated head.
            pelo = Instantiate(GameManager.Instance.LoadPelo(GameManager.Instance.GamePersistentData.PeloIndex), posCuerpo.position, posCuerpo.rotation, posCuerpo);
            pelo.transform.parent = huesoPelo;
            // The clone name decides which material slots take the saved hair colour: slot 1 for
            // Pelo7, slots 0 and 1 for Pelo10, and the main material for all others.
            if (pelo.name == "Pelo7(Clone)") {
			    pelo.GetComponentInChildren<Renderer>().materials[1].color = GameManager.Instance.GamePersistentData.Color;
            } else if (pelo.name == "Pelo10(Clone)") {
                pelo.GetComponentInChildren<Renderer>().materials[0].color = GameManager.Instance.GamePersistentData.Color;
                pelo.GetComponentInChildren<Renderer>().materials[1].color = GameManager.Instance.GamePersistentData.Color;
            } else {
                pelo.GetComponentInChildren<Renderer>().material.color = GameManager.Instance.GamePersistentData.Color;
            }

		    // Instanciamos la piel y las botas del jugador
	        cuerpo.transform.FindChild("polySurface1308").GetComponent<Renderer>().materials[2].mainTexture = Resources.Load<Texture>("Pieles/" + GameManager.Instance.GamePersistentData.Textura);
		    // Slot 2 of the body mesh holds the skin and slot 0 the boots. Slot 1, the shirt, is
		    // set further down once the kits are known.
		    cuerpo.transform.FindChild("polySurface1308").GetComponent<Renderer>().materials[0].mainTexture = Resources.Load<Texture>("Botas/" + GameManager.Instance.GamePersistentData.Botas);

            // le pasamos el liderazgo al script para saber cuando sera delantero
            liderazgo = GameManager.Instance.GamePersistentData.Liderazgo;

            // When the opening action is logged below, bench status wins over captaincy.
            suplente = GameManager.Instance.GamePersistentData.Suplente;
            capitan = GameManager.Instance.GamePersistentData.Capitan;

            // guardaremos el nombre y puntuacion de los equipos local y visitante
            team1Name.text = GameManager.Instance.ligaJugador[GameManager.Instance.localTemp - 1].Name.ToUpper();
            // localTemp and visitanteTemp are 1-based club numbers for this fixture.
            team2Name.text = GameManager.Instance.ligaJugador[GameManager.Instance.visitanteTemp - 1].Name.ToUpper();
            team1Value = GameManager.Instance.ligaJugador[GameManager.Instance.localTemp - 1].TeamValue;
            team2Value = GameManager.Instance.ligaJugador[GameManager.Instance.visitanteTemp - 1].TeamValue;

            
            // When both clubs' home kits have the same name, the visitor wears its away kit;
            // otherwise each side wears its home kit. The loops scan every kit and keep the last
            // match, and a kit that is not found leaves that side's texture and sprites as they
            // were.
            if (GameManager.Instance.ligaJugador[GameManager.Instance.localTemp - 1].EquipLocal == GameManager.Instance.ligaJugador[GameManager.Instance.visitanteTemp - 1].EquipLocal) {
                for (int i = 0; i < GameManager.Instance.equipaciones.Length; i++) {
                    if (GameManager.Instance.equipaciones[i].name == GameManager.Instance.ligaJugador[GameManager.Instance.localTemp - 1].EquipLocal) {
                        localTexture = GameManager.Instance.equipaciones[i].equipacion;
                        localSprite.sprite = GameManager.Instance.equipaciones[i].iconoEquipacion;
                        localSpriteMarcador.sprite = GameManager.Instance.equipaciones[i].iconoEquipacion;
                    }
                    if (GameManager.Instance.equipaciones[i].name == GameManager.Instance.ligaJugador[GameManager.Instance.visitanteTemp - 1].EquipVisitante) {
                        visitorTexture = GameManager.Instance.equipaciones[i].equipacion;
                        visitorSprite.sprite = GameManager.Instance.equipaciones[i].iconoEquipacion;
                        visitorSpriteMarcador.sprite = GameManager.Instance.equipaciones[i].iconoEquipacion;
                    }
                }
            } else {
                for (int i = 0; i < GameManager.Instance.equipaciones.Length; i++) {
                    if (GameManager.Instance.equipaciones[i].name == GameManager.Instance.ligaJugador[GameManager.Instance.localTemp - 1].EquipLocal) {
                        localTexture = GameManager.Instance.equipaciones[i].equipacion;
                        localSprite.sprite = GameManager.Instance.equipaciones[i].iconoEquipacion;
                        localSpriteMarcador.sprite = GameManager.Instance.equipaciones[i].iconoEquipacion;
                    }
                    if (GameManager.Instance.equipaciones[i].name == GameManager.Instance.ligaJugador[GameManager.Instance.visitanteTemp - 1].EquipLocal) {
                        visitorTexture = GameManager.Instance.equipaciones[i].equipacion;
                        visitorSprite.sprite = GameManager.Instance.equipaciones[i].iconoEquipacion;
                        visitorSpriteMarcador.sprite = GameManager.Instance.equipaciones[i].iconoEquipacion;
                    }
                }
            }

            // dorsales
            cuerpo.transform.FindChild("mixamorig:Hips").FindChild("mixamorig:Spine").FindChild("mixamorig:Spine1").FindChild("mixamorig:Spine2").FindChild("2NumDorsal").GetComponentInChildren<Renderer>().materials[0].mainTextureOffset = GameManager.Instance.DorsalDerecho(GameManager.Instance.GamePersistentData.DorsalDerecha);
            // Material 0 of the 2NumDorsal mesh takes the offset for the saved DorsalDerecha
            // value, and material 1 the offset for DorsalIzquierda.
            cuerpo.transform.FindChild("mixamorig:Hips").FindChild("mixamorig:Spine").FindChild("mixamorig:Spine1").FindChild("mixamorig:Spine2").FindChild("2NumDorsal").GetComponentInChildren<Renderer>().materials[1].mainTextureOffset = GameManager.Instance.DorsalIzquierdo(GameManager.Instance.GamePersistentData.DorsalIzquierda);
        } else {
            // Debug uses equal strengths of 85, so possession starts at 50 to 50.
            jugadorDebug.transform.position = posCuerpo.position;
            jugadorDebug.transform.rotation = posCuerpo.rotation;

            team1Value = 85;
            team2Value = 85;
        }

        // seteamos la camiseta del jugador
        if (GameManager.Instance.GamePersistentData.Team == GameManager.Instance.localTemp) {
            // The user is at home: the player and teammates wear the home kit, while the defenders
            // and the wall wear the visitor's kit. The else branch swaps the two.
            jugadorLocal = true;
            if(!debug) {
                cuerpo.transform.FindChild("polySurface1308").GetComponent<Renderer>().materials[1].mainTexture = localTexture;
				for(int i = 0;i < jugadores.companeros.Length;i++) {
					jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("polySurface1308").GetComponent<Renderer> ().materials [1].mainTexture = localTexture;
				}
				for(int i = 0;i < jugadores.defensas.Length;i++) {
					jugadores.defensas [i].transform.FindChild ("CuerpoDefensa").transform.FindChild ("polySurface1308").GetComponent<Renderer> ().materials [1].mainTexture = visitorTexture;
				}
				for(int i = 0;i < jugadores.barreraMesh.Length;i++) {
					jugadores.barreraMesh [i].GetComponent <Renderer> ().materials [1].mainTexture = visitorTexture;
				}
                // The integer overload of Random.Range excludes its upper bound, so numpor is 0 to
                // 3 and each of the four goalkeeper textures is equally likely. This only happens
                // when the user is at home.
                int numpor = Random.Range(0, 4);
                Renderer texPor = GameObject.Find("portero_mesh").GetComponent<Renderer>();
                switch (numpor) {
                    case 0:
                        texPor.material.mainTexture = Resources.Load<Texture>("TexturasPortero/portero_azuloscuro1");
                        break;
                    case 1:
                        texPor.material.mainTexture = Resources.Load<Texture>("TexturasPortero/portero_gris1");
                        break;
                    case 2:
                        texPor.material.mainTexture = Resources.Load<Texture>("TexturasPortero/portero_rojoynegro1");
                        break;
                    case 3:
                        texPor.material.mainTexture = Resources.Load<Texture>("TexturasPortero/portero_rosa1");
                        break;
                }
			}
        } else {
            jugadorLocal = false;

            if(!debug) {
                cuerpo.transform.FindChild("polySurface1308").GetComponent<Renderer>().materials[1].mainTexture = visitorTexture;
				for(int i = 0;i < jugadores.companeros.Length;i++) {
					jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("polySurface1308").GetComponent<Renderer> ().materials [1].mainTexture = visitorTexture;
				}
				for(int i = 0;i < jugadores.defensas.Length;i++) {
					jugadores.defensas [i].transform.FindChild ("CuerpoDefensa").transform.FindChild ("polySurface1308").GetComponent<Renderer> ().materials [1].mainTexture = localTexture;
				}
				for(int i = 0;i < jugadores.barreraMesh.Length;i++) {
					jugadores.barreraMesh [i].GetComponent <Renderer> ().materials [1].mainTexture = localTexture;
				}
            }
        }

        //dorsal jugadores
        if (!debug) {
			// Teammates get fixed number pairs (right and left offsets): index 0 gets 0 and 1,
			// index 1 gets 9 and 0, and index 2 gets 1 and 1. When the user's saved pair equals
			// one of these, that teammate gets a different pair.
			for(int i = 0;i < jugadores.companeros.Length;i++) {
				if (i == 0) {
					// If the user's pair is 0 and 1, teammate 0 takes 7 and 0 instead.
					if (GameManager.Instance.GamePersistentData.DorsalDerecha == 0 && GameManager.Instance.GamePersistentData.DorsalIzquierda == 1) {
						jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [0].mainTextureOffset = GameManager.Instance.DorsalDerecho (7);
						jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [1].mainTextureOffset = GameManager.Instance.DorsalIzquierdo (0);
					} else {
						jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [0].mainTextureOffset = GameManager.Instance.DorsalDerecho (0);
						jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [1].mainTextureOffset = GameManager.Instance.DorsalIzquierdo (1);
					}	
				}
				if (i == 1) {
					// If the user's pair is 9 and 0, teammate 1 takes 0 and 1, and teammate 0 is
					// rewritten to 7 and 0 so the two teammates do not share a pair.
					if (GameManager.Instance.GamePersistentData.DorsalDerecha == 9 && GameManager.Instance.GamePersistentData.DorsalIzquierda == 0) {
						jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [0].mainTextureOffset = GameManager.Instance.DorsalDerecho (0);
						jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [1].mainTextureOffset = GameManager.Instance.DorsalIzquierdo (1);
						jugadores.companeros [i-1].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [0].mainTextureOffset = GameManager.Instance.DorsalDerecho (7);
						jugadores.companeros [i-1].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [1].mainTextureOffset = GameManager.Instance.DorsalIzquierdo (0);
					} else {
						jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [0].mainTextureOffset = GameManager.Instance.DorsalDerecho (9);
						jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [1].mainTextureOffset = GameManager.Instance.DorsalIzquierdo (0);
					}
				}
				if (i == 2) {
					// If the user's pair is 1 and 1, teammate 2 takes 8 and 0 instead.
					if (GameManager.Instance.GamePersistentData.DorsalDerecha == 1 && GameManager.Instance.GamePersistentData.DorsalIzquierda == 1) {
						jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [0].mainTextureOffset = GameManager.Instance.DorsalDerecho (8);
						jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [1].mainTextureOffset = GameManager.Instance.DorsalIzquierdo (0);
					} else {
						jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [0].mainTextureOffset = GameManager.Instance.DorsalDerecho (1);
						jugadores.companeros [i].transform.FindChild ("CuerpoDelantero").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [1].mainTextureOffset = GameManager.Instance.DorsalIzquierdo (1);
					}
				}
			 }
			// Defenders 0 to 3 get right offsets 2, 4, 3 and 5 with left offset 0. Any further
			// defenders keep their current numbers.
			for(int i = 0;i < jugadores.defensas.Length;i++) {
				if (i == 0) {
					jugadores.defensas [i].transform.FindChild ("CuerpoDefensa").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [0].mainTextureOffset = GameManager.Instance.DorsalDerecho (2);
					jugadores.defensas [i].transform.FindChild ("CuerpoDefensa").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [1].mainTextureOffset = GameManager.Instance.DorsalIzquierdo (0);
				}
				if (i == 1) {
					jugadores.defensas [i].transform.FindChild ("CuerpoDefensa").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [0].mainTextureOffset = GameManager.Instance.DorsalDerecho (4);
					jugadores.defensas [i].transform.FindChild ("CuerpoDefensa").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [1].mainTextureOffset = GameManager.Instance.DorsalIzquierdo (0);
				}
				if (i == 2) {
					jugadores.defensas [i].transform.FindChild ("CuerpoDefensa").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [0].mainTextureOffset = GameManager.Instance.DorsalDerecho (3);
					jugadores.defensas [i].transform.FindChild ("CuerpoDefensa").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [1].mainTextureOffset = GameManager.Instance.DorsalIzquierdo (0);
				}
				if (i == 3) {
					jugadores.defensas [i].transform.FindChild ("CuerpoDefensa").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [0].mainTextureOffset = GameManager.Instance.DorsalDerecho (5);
					jugadores.defensas [i].transform.FindChild ("CuerpoDefensa").transform.FindChild ("mixamorig:Hips").FindChild ("mixamorig:Spine").FindChild ("mixamorig:Spine1").FindChild ("mixamorig:Spine2").FindChild ("2NumDorsal").GetComponentInChildren<Renderer> ().materials [1].mainTextureOffset = GameManager.Instance.DorsalIzquierdo (0);
				}
			}
		}
        // Opening event at minute 0. Side 1 is the home club and side 2 the visitor, as in every
        // AddAction call in this class.
        if (!debug) {
            if (suplente) {
                if (jugadorLocal) {
                    matchActions.AddAction(1, ActionsHandler.ActionTypes.BENCH, 0);
                } else {
                    matchActions.AddAction(2, ActionsHandler.ActionTypes.BENCH, 0);
                }
            } else if (capitan) {
                if (jugadorLocal) {
                    matchActions.AddAction(1, ActionsHandler.ActionTypes.CAPTAIN, 0);
                } else {
                    matchActions.AddAction(2, ActionsHandler.ActionTypes.CAPTAIN, 0);
                }
            }
        }

        if(!debug) {
            // Sound effects follow the saved mute setting.
            con.sfx.playSfx = !AudioManager.Instance.EffectSoundMuted;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // The scoreboard is refreshed from the goal counters every frame, so any path that changes
        // them shows up without further calls.
        marcadorInGameLocal.text = team1Gol.ToString();
        marcadorInGameVisit.text = team2Gol.ToString();


        // Stamina as a percentage, then scaled back to 0 to 1. For example, 6 of 9 gives 66.7 and
        // an x scale of 0.667.
        float barraReso = resistencia * 100f / resistenciaMax;

        barraResistencia.localScale = new Vector3(barraReso / 100f, 1f, 1f);

        // Pressing U starts the end-of-match animation sequence on demand.
        if (Input.GetKeyDown(KeyCode.U)) {
            StartCoroutine(StartAnimaciones());
        }
    }

    /// <summary>
    /// Integer division truncates, so the two shares can add up to less than 100. Strengths 80 and
    /// 90 give 8000/170 = 47 and 9000/170 = 52. The two strengths must not add up to zero.
    /// </summary>
    void CalcularPosesion(){
		team1Por = (team1Value * 100) / (team1Value + team2Value);
		team2Por = (team2Value * 100) / (team1Value + team2Value);
    }

    void ActualizarBarraPos() {
        // Lerp clamps its factor to 0..1, so the marker stays between x -242 and 300. A 50 percent
        // home share puts it at -242 + 0.5 × 542 = 29.
        float posBalon = Mathf.Lerp(-242f, 300f, team1Por / 100f);
        balon.localPosition = new Vector3(posBalon, Random.Range(174, -13), 0);
    }
	
    /// <summary>
    /// Decides what happens this minute. Every path either starts SimulateMatch for the next minute
    /// or hands the play to the user through JuegaJugador. The side with the higher share scores on
    /// roll 1, the other side scores on roll 2 only after a second small roll, and roll 3 books the
    /// side whose share is not higher.
    /// </summary>
    void EjecutarJugada() {
        // The ball is made kinematic every simulated minute, so it stays put while no play is
        // active.
        disparo.PelotaKinematic();
        // On the bench the user gets no plays. From minute 66 on, each minute has a 1 in 5 chance
        // of bringing the player on, which clears both flags and logs the entry. The minute's
        // event is rolled either way. A player taken off in JuegaJugador has the saved flag false,
        // so this chance never comes.
        if (suplente) {
            if (suplente) {
                if (GameManager.Instance.GamePersistentData.Suplente) {
                    if (tiempo > 65) {
						int entre = Random.Range (1, 6);
						if (entre == 1) {
							suplente = false;
							GameManager.Instance.GamePersistentData.Suplente = false;
                            if (jugadorLocal) {
                                matchActions.AddAction(1, ActionsHandler.ActionTypes.ENTER_FIELD, tiempo);
                            } else {
                                matchActions.AddAction(2, ActionsHandler.ActionTypes.ENTER_FIELD, tiempo);
                            }
						} 
                    }
                }
            }
                // Bench event table. Roll 1 scores for the side whose share is higher or equal,
                // roll 2 gives the other side a 1 in 9 goal, and roll 3 books the other side with
                // a 1 in 4 chance of red. Only the quiet default raises minSinJugar here.
                int partidoVar = Random.Range (1, cantidadDeEventos);
                switch (partidoVar) {
                    case 1:
                        if (team1Por >= team2Por) {
                            team1Gol++;
                            matchActions.AddAction(1, ActionsHandler.ActionTypes.GOAL, tiempo);
                            resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
                            StartCoroutine(SimulateMatch());
                        } else {
                            team2Gol++;
                            matchActions.AddAction(2, ActionsHandler.ActionTypes.GOAL, tiempo);
                            resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
                            StartCoroutine(SimulateMatch());
                        }
                        break;
                    case 2:
                        if (team1Por >= team2Por) {
                            int golSorpresa = Random.Range(1, 10);
                            if (golSorpresa == 1) {
                                team2Gol++;
                                matchActions.AddAction(2, ActionsHandler.ActionTypes.GOAL, tiempo);
                                resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
                                StartCoroutine(SimulateMatch());
                            } else {
                                StartCoroutine(SimulateMatch());
                            }
                        } else {
                            int golSorpresa = Random.Range(1, 10);
                            if (golSorpresa == 1) {
                                team1Gol++;
                                matchActions.AddAction(1, ActionsHandler.ActionTypes.GOAL, tiempo);
                                resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
                                StartCoroutine(SimulateMatch());
                            } else {
                                StartCoroutine(SimulateMatch());
                            }
                        }
                        break;
                    case 3:
                        if (team1Por >= team2Por) {
                            int tarjeta = Random.Range(1, 5);
                            if (tarjeta == 1) {
                                matchActions.AddAction(2, ActionsHandler.ActionTypes.RED_CARD, tiempo);
                                StartCoroutine(SimulateMatch());
                            } else {
                                matchActions.AddAction(2, ActionsHandler.ActionTypes.YELLOW_CARD, tiempo);
                                StartCoroutine(SimulateMatch());
                            }
                        } else {
                            int tarjeta = Random.Range(1, 5);
                            if (tarjeta == 1) {
                                matchActions.AddAction(1, ActionsHandler.ActionTypes.RED_CARD, tiempo);
                                StartCoroutine(SimulateMatch());
                            } else {
                                matchActions.AddAction(1, ActionsHandler.ActionTypes.YELLOW_CARD, tiempo);
                                StartCoroutine(SimulateMatch());
                            }
                        }
                        break;
                    default:
                        minSinJugar++;
                        StartCoroutine(SimulateMatch());
                        break;
                }
        } else if (minSinJugar > 20) {
            JuegaJugador();
            minSinJugar = 0;
        } else if (jugadorLocal) {
            if(team1Por > team2Por) {
                int opcion = Random.Range(1, 100);
                if(liderazgo >= opcion) {
                    int tiro = Random.Range(1, opcionesDeJugar);
                    if(tiro == 1) {
                        JuegaJugador();
                    } else {
                        StartCoroutine(SimulateMatch());
                        minSinJugar++;
                    }
                } else {
                    // Minutes that fail the leadership roll use the favoured-side table. Here the
                    // unfavoured side's surprise goal is 1 in 4, compared with the bench table's 1
                    // in 9.
                    int partidoVar = Random.Range(1, cantidadDeEventos);
                    switch (partidoVar) {
                        case 1:
                            team1Gol++;
                            resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
                            matchActions.AddAction(1, ActionsHandler.ActionTypes.GOAL, tiempo);
                            minSinJugar++;
                            StartCoroutine(SimulateMatch());
                            break;
                        case 2:
                            int golSorpresa = Random.Range(1, 5);
                            if(golSorpresa == 1) {
                                team2Gol++;
                                resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
                                matchActions.AddAction(2, ActionsHandler.ActionTypes.GOAL, tiempo);
                                minSinJugar++;
                                StartCoroutine(SimulateMatch());
                            } else {
                                minSinJugar++;
							    StartCoroutine(SimulateMatch());
                            }
                            break;
                        case 3:
                            int tarjeta = Random.Range(1, 5);
                            if (tarjeta == 1) {
                                matchActions.AddAction(2, ActionsHandler.ActionTypes.RED_CARD, tiempo);
                            } else {
                                matchActions.AddAction(2, ActionsHandler.ActionTypes.YELLOW_CARD, tiempo);
                            }
                            minSinJugar++;
                            StartCoroutine(SimulateMatch());
                            break;
                        default:
                            minSinJugar++;
                            StartCoroutine(SimulateMatch());
                            break;
                    }
                }
            } else {
                // The home share is not higher, so the visitor is favoured. The user gets no play
                // here except through the minSinJugar rule, and on a tie the visiting opponent is
                // favoured.
                int partidoVar = Random.Range(1, cantidadDeEventos);
                switch (partidoVar) {
                    case 1:
                        team2Gol++;
                        matchActions.AddAction(2, ActionsHandler.ActionTypes.GOAL, tiempo);
                        resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
                        minSinJugar++;
						StartCoroutine(SimulateMatch());
                        break;
                    case 2:
                        int golSorpresa = Random.Range(1, 5);
                        if(golSorpresa == 1) {
                            team1Gol++;
                            matchActions.AddAction(1, ActionsHandler.ActionTypes.GOAL, tiempo);
                            resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
                            minSinJugar++;
                            StartCoroutine(SimulateMatch());
                        } else {
                            minSinJugar++;
							StartCoroutine(SimulateMatch());
                        }
                        break;
                    case 3:
                        int tarjeta = Random.Range(1, 5);
                        if (tarjeta == 1) {
                            matchActions.AddAction(1, ActionsHandler.ActionTypes.RED_CARD, tiempo);
                        } else {
                            matchActions.AddAction(1, ActionsHandler.ActionTypes.YELLOW_CARD, tiempo);
                        }
                        minSinJugar++;
                        StartCoroutine(SimulateMatch());
                        break;
                    default:
                        minSinJugar++;
                        StartCoroutine(SimulateMatch());
                        break;
                }
            }
        }
        else
        {
            // Visiting user: mirrors the home case, and plays are only offered while the visitor's
            // share is strictly higher.
            if(team1Por < team2Por)
            {
                int opcion = Random.Range(1, 100);
                if(liderazgo >= opcion)
                {
                    int tiro = Random.Range(1, opcionesDeJugar);
                    if (tiro == 1)
                    {
                        JuegaJugador();
                    }
                    else
                    {
                        StartCoroutine(SimulateMatch());
                        minSinJugar++;
                    }
                }
                else
                {
                    int partidoVar = Random.Range(1, cantidadDeEventos);
                    switch (partidoVar)
                    {
						case 1:
                            team2Gol++;
                            matchActions.AddAction(2, ActionsHandler.ActionTypes.GOAL, tiempo);
                            resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
                            minSinJugar++;
                            StartCoroutine(SimulateMatch());
                            break;
                        case 2:
                            int golSorpresa = Random.Range(1, 5);
                            if(golSorpresa == 1)
                            {
                                team1Gol++;
                                matchActions.AddAction(1, ActionsHandler.ActionTypes.GOAL, tiempo);
                                resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
                                minSinJugar++;
                                StartCoroutine(SimulateMatch());
                            }
                            else
                            {
                                minSinJugar++;
								StartCoroutine(SimulateMatch());
                            }
                            break;
                        case 3:
                            int tarjeta = Random.Range(1, 5);
                            if (tarjeta == 1) {
                                matchActions.AddAction(1, ActionsHandler.ActionTypes.RED_CARD, tiempo);
                                minSinJugar++;
                                StartCoroutine(SimulateMatch());
                            } else {
                                matchActions.AddAction(1, ActionsHandler.ActionTypes.YELLOW_CARD, tiempo);
                                minSinJugar++;
                                StartCoroutine(SimulateMatch());
                            }
                            break;
                        default:
                            minSinJugar++;
                            StartCoroutine(SimulateMatch());
                            break;
                    }
                }

            }
            else
            {

                // The home share is higher or equal while the user is away, so the home side is
                // favoured, including on a tie.
                int partidoVar = Random.Range(1, cantidadDeEventos);
                switch (partidoVar)
                {
                    case 1:
                            team1Gol++;
                        matchActions.AddAction(1, ActionsHandler.ActionTypes.GOAL, tiempo);
                        resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
                        minSinJugar++;
                        StartCoroutine(SimulateMatch());
                        break;
                    case 2:
                        int golSorpresa = Random.Range(1, 5);
                        if(golSorpresa == 1)
                        {
                            team2Gol++;
                            matchActions.AddAction(2, ActionsHandler.ActionTypes.GOAL, tiempo);
                            resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
                            minSinJugar++;
                            StartCoroutine(SimulateMatch());
                        }
                        else
                        {
                            minSinJugar++;
							StartCoroutine(SimulateMatch());
                        }
                        break;
                    case 3:
                        int tarjeta = Random.Range(1, 5);
                            if (tarjeta == 1) {
                                matchActions.AddAction(2, ActionsHandler.ActionTypes.RED_CARD, tiempo);
                                minSinJugar++;
                                StartCoroutine(SimulateMatch());
                            } else {
                                matchActions.AddAction(2, ActionsHandler.ActionTypes.YELLOW_CARD, tiempo);
                                minSinJugar++;
                                StartCoroutine(SimulateMatch());
                            }
                            break;
                    default:
                        minSinJugar++;
                        StartCoroutine(SimulateMatch());
                        break;


                }
            }
        }

    }

    /// <summary>
    /// Ends the match. It stops every coroutine including the clock, fills the result panel,
    /// updates career totals, rates the user and removes the one-match potion effects. It is called
    /// from SimulateMatch when the clock runs out.
    /// </summary>
    void FinalPartido() {
        if(!GameManager.Instance.GamePersistentData.AddFree) {
            GameManager.Instance.gameObject.GetComponent<AdMobBanner>().HideBanner();
        }
        con.sfx.PlaySFX(SFXManager.SoundType.END_MATCH);
        // Clearing jugando keeps Goal from crediting a goal or assist after the final whistle.
        jugando = false;
        StopAllCoroutines();
        panelFin.SetActive(true);

        nombreTeam1.text = GameManager.Instance.ligaJugador[GameManager.Instance.localTemp - 1].Name.ToUpper();
        nombreTeam2.text = GameManager.Instance.ligaJugador[GameManager.Instance.visitanteTemp - 1].Name.ToUpper();

        // Same kit rule as in Start: when both home kits share a name, the visitor shows its away
        // kit icon.
        if (GameManager.Instance.ligaJugador[GameManager.Instance.localTemp - 1].EquipLocal == GameManager.Instance.ligaJugador[GameManager.Instance.visitanteTemp - 1].EquipLocal) {
            for (int i = 0; i < GameManager.Instance.equipaciones.Length; i++) {
                if (GameManager.Instance.equipaciones[i].name == GameManager.Instance.ligaJugador[GameManager.Instance.localTemp - 1].EquipLocal) {
                    team1Icon.sprite = GameManager.Instance.equipaciones[i].iconoEquipacion;
                }
                if (GameManager.Instance.equipaciones[i].name == GameManager.Instance.ligaJugador[GameManager.Instance.visitanteTemp - 1].EquipVisitante) {
                    team2Icon.sprite = GameManager.Instance.equipaciones[i].iconoEquipacion;
                }
            }
        } else {
            for (int i = 0; i < GameManager.Instance.equipaciones.Length; i++) {
                if (GameManager.Instance.equipaciones[i].name == GameManager.Instance.ligaJugador[GameManager.Instance.localTemp - 1].EquipLocal) {
                    team1Icon.sprite = GameManager.Instance.equipaciones[i].iconoEquipacion;
                }
                if (GameManager.Instance.equipaciones[i].name == GameManager.Instance.ligaJugador[GameManager.Instance.visitanteTemp - 1].EquipLocal) {
                    team2Icon.sprite = GameManager.Instance.equipaciones[i].iconoEquipacion;
                }
            }
        }
        resultadoFinLocal.text = team1Gol.ToString();
        resultadoFinVisit.text = team2Gol.ToString();

        

        // Only a win for the user's side raises TotalGanados. Draws and losses only set the
        // message.
        if (team1Gol > team2Gol) {
            if (jugadorLocal)
            {
                GameManager.Instance.GamePersistentData.TotalGanados += 1;
                mensajeFin.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Win").ToUpper();
            } else {
                mensajeFin.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Loose").ToUpper();
            }
           
        }
        if (team1Gol < team2Gol) {
            if (jugadorLocal) {
                mensajeFin.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Loose").ToUpper();
            }
            else
            {
                GameManager.Instance.GamePersistentData.TotalGanados += 1;
                mensajeFin.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Win").ToUpper();

            }
            
        }
        if (team1Gol == team2Gol) {
            mensajeFin.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Draw").ToUpper();
        }

        intTotalParticipaciones.text = numParticipaciones.ToString();
        intPasesBuenos.text = pasesJugador.ToString();
        intAsistencias.text = asistenciasJugador.ToString();
        intGoles.text = golesJugador.ToString();


        StartCoroutine(StartAnimaciones());
        GameManager.Instance.gollocal = team1Gol;
        GameManager.Instance.golvisit = team2Gol;

        // Coach and fan ratings out of 10. The success part uses integer math: the percentage of
        // successful participations divided by 10 and truncated, or 0 with no participations. The
        // coach adds 0.5 per goal and 1 per assist, the fans 1 per goal and 0.5 per assist.
        // Example: 3 successes in 4 gives 300/4 = 75, then 7, and one goal makes the coach 7.5 and
        // the fans 8.
        float entrenadorCuenta = (numParticipaciones > 0 ? ((aciertos * 100) / numParticipaciones) / 10 : 0) + (golesJugador * 0.5f) + (asistenciasJugador * 1);
        float aficionCuenta = (numParticipaciones > 0 ? ((aciertos * 100) / numParticipaciones) / 10 : 0) + (golesJugador * 1f) + (asistenciasJugador * 0.5f);

        // From the second goal on, each extra goal adds another 0.5 to both ratings, so three
        // goals add 1.
        if(golesJugador >= 2) {
            entrenadorCuenta += (golesJugador - 1) * 0.5f;
            aficionCuenta += (golesJugador - 1) * 0.5f;
        }

        // Ratings are capped at 10, and the affinity change is the rating minus 5, ranging from -5
        // at 0 to +5 at 10. Example: a coach rating of 6 adds 1 to Entrenador and shows +1.
        if (entrenadorCuenta > 10) entrenadorCuenta = 10;
        float entrenaInt = 5 - (10 - entrenadorCuenta);
        GameManager.Instance.GamePersistentData.Entrenador += entrenaInt;
        // The format already puts a minus sign on negative changes, so only zero or positive ones
        // get an explicit plus.
        if(entrenaInt < 0) {
            valEntrenaInt.text = entrenadorCuenta.ToString("#0.00");
            afinidadGanadaEntrenador.text = entrenaInt.ToString("#0");
        } else {
            valEntrenaInt.text = entrenadorCuenta.ToString("#0.00");
            afinidadGanadaEntrenador.text = "+"+entrenaInt.ToString("#0");            
        }


        // Text bands: below 2.5, 2.5 up to 5, 5 to 7.5 inclusive, and above 7.5.
        if(entrenadorCuenta < 2.5f) {
            valEntrenador.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Entrenador.1").ToUpper();
        }
        if(entrenadorCuenta >= 2.5f && entrenadorCuenta < 5f) {
            valEntrenador.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Entrenador.2").ToUpper();
        }
        if(entrenadorCuenta >= 5f && entrenadorCuenta <= 7.5f) {
            valEntrenador.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Entrenador.3").ToUpper();
        }
        if(entrenadorCuenta > 7.5f) {
            valEntrenador.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Entrenador.4").ToUpper();
        }
        if (aficionCuenta > 10) aficionCuenta = 10;
        float aficionInt = 5 - (10 - aficionCuenta);
        GameManager.Instance.GamePersistentData.Aficion += aficionInt;
        if (aficionInt < 0) {
            valAficionInt.text = aficionCuenta.ToString("#0.00");
            afinidadGanadaAficion.text = aficionInt.ToString("#0");
        } else {
            valAficionInt.text = aficionCuenta.ToString("#0.00");
            afinidadGanadaAficion.text = "+" + aficionInt.ToString("#0");
        }
        if (aficionCuenta < 2.5f) {
            valAficionados.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Aficion.1").ToUpper();
        }
        if (aficionCuenta >= 2.5f && aficionCuenta < 5f) {
            valAficionados.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Aficion.2").ToUpper();
        }
        // The third fan band picks its text by age, with a separate key from 20 years on.
        if (aficionCuenta >= 5f && aficionCuenta <= 7.5) {
            if(GameManager.Instance.GamePersistentData.Edad < 20) {
                valAficionados.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Aficion.3").ToUpper();
            } else {
                valAficionados.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Aficion.3.2").ToUpper();
            }
        }
        if (aficionCuenta > 7.5) {
            valAficionados.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Aficion.4").ToUpper();
        }

        
       

        // The average of both ratings and the match tallies are left on GameManager for the
        // screens after the match.
        GameManager.Instance.tempValoracion = (entrenadorCuenta + aficionCuenta) / 2;
        GameManager.Instance.tempAsis = asistenciasJugador;
        GameManager.Instance.tempGoles = golesJugador;
        GameManager.Instance.tempParticipaciones = numParticipaciones;

        // When maletin is set, an average rating of 2.5 or more sets maletinFail, and maletin is
        // cleared either way.
        if(GameManager.Instance.maletin) {
            if(((aficionCuenta + entrenadorCuenta) / 2) >= 2.5f) {
                GameManager.Instance.maletinFail = true;
            }
            GameManager.Instance.maletin = false;
        }

        // Potions last one match. Each flag is cleared, and the three stat potions each subtract
        // 20 from their stat.
        if(GameManager.Instance.GamePersistentData.PocionEnergia) {
            GameManager.Instance.GamePersistentData.PocionEnergia = false;
        }
        if(GameManager.Instance.GamePersistentData.PocionPotencia) {
            GameManager.Instance.GamePersistentData.potencia -= 20;
            GameManager.Instance.GamePersistentData.PocionPotencia = false;
        }
        if(GameManager.Instance.GamePersistentData.PocionPrecision) {
            GameManager.Instance.GamePersistentData.precision -= 20;
            GameManager.Instance.GamePersistentData.PocionPrecision = false;
        }
        if(GameManager.Instance.GamePersistentData.PocionResistencia) {
            GameManager.Instance.GamePersistentData.resistencia -= 20;
            GameManager.Instance.GamePersistentData.PocionResistencia = false;
        }



    }

    /// <summary>
    /// Staggers the result animations tiempoEsperaAnimaciones apart: passes, goals, assists,
    /// participations, salary, coach panel, then fan panel. Each step is its own coroutine, so they
    /// overlap. After seven waits the finish button appears, so with 0.5 seconds it shows after 3.5
    /// seconds.
    /// </summary>
    IEnumerator StartAnimaciones() {
        
        StartCoroutine(AnimacionGloboPases());
        yield return new WaitForSeconds(tiempoEsperaAnimaciones);
        //paso por goles
        StartCoroutine(AnimacionGloboGoles());
        yield return new WaitForSeconds(tiempoEsperaAnimaciones);
        StartCoroutine(AnimacionGloboAsistencias());
        yield return new WaitForSeconds(tiempoEsperaAnimaciones);
        StartCoroutine(AnimacionGloboParticipacion());
        yield return new WaitForSeconds(tiempoEsperaAnimaciones);
        // paso por sueldo
        StartCoroutine(AnimacionSueldo());

        yield return new WaitForSeconds(tiempoEsperaAnimaciones);
        StartCoroutine(AnimacionPanelEntrenador());
        
        yield return new WaitForSeconds(tiempoEsperaAnimaciones);
        StartCoroutine(AnimacionPanelAficion());
        yield return new WaitForSeconds(tiempoEsperaAnimaciones);
        botonParaFin.SetActive(true);
        
    }

    /// <summary>
    /// Fades the salary line and its Image child in along animGlobos at 1.5 times real time, then
    /// starts the count-up. The loop ends only once the curve reaches 1.
    /// </summary>
    IEnumerator AnimacionSueldo() {

        // The label reads +00 until EmpiezaCuenta takes over.
        sueldo.text = Localization.GetString(GameManager.Instance.GameLanguage, "Fichar.Sueldo").ToUpper() + ": +" + "00";
        Image billete = sueldo.transform.FindChild("Image").GetComponent<Image>();

        float currentTime = 0f;

        float curveAmount = animGlobos.Evaluate(currentTime);
        Color blanco = sueldo.color;
        blanco.a = curveAmount;
        while (curveAmount < 1) {
            currentTime += Time.deltaTime * 1.5f;
            curveAmount = animGlobos.Evaluate(currentTime);
            blanco.a = curveAmount;

            sueldo.color = blanco;
            billete.color = blanco;
            yield return null;
        }
        StartCoroutine(EmpiezaCuenta());

    }
    /// <summary>
    /// Counts up by 1 every 0.02 s, so a target of 180 takes about 3.6 s. It stops at the salary
    /// that ResetPartido awards, GainedCoins × (1 + XSueldo) rounded, and "##00" keeps at least two
    /// digits.
    /// </summary>
    IEnumerator EmpiezaCuenta() {
        int intSueldo = 0;
        sueldo.text = Localization.GetString(GameManager.Instance.GameLanguage, "Fichar.Sueldo").ToUpper() + ": +" + intSueldo.ToString("00");
        while (intSueldo < Mathf.RoundToInt(GameManager.Instance.GamePersistentData.GainedCoins*(1+GameManager.Instance.GamePersistentData.XSueldo))) {
            intSueldo++;
            sueldo.text = Localization.GetString(GameManager.Instance.GameLanguage, "Fichar.Sueldo").ToUpper() + ": +" + intSueldo.ToString("##00");
            yield return new WaitForSeconds(0.02f);
        }
    }

    /// <summary>
    /// Grows the passes bubble and its number along x with animGlobos, stopping once the curve
    /// reaches 1. The goals, assists and participation versions below do the same for their own
    /// objects.
    /// </summary>
    IEnumerator AnimacionGloboPases() {

        float currentTime = 0f;

        float curveAmount = animGlobos.Evaluate(currentTime);
        while (curveAmount < 1) {
            currentTime += Time.deltaTime * speedAnimGlobos;
            curveAmount = animGlobos.Evaluate(currentTime);
            
            globoPases.transform.localScale = new Vector3(curveAmount, 1 , 1);
            intPasesBuenos.transform.localScale = new Vector3(curveAmount, 1, 1);
            yield return null;
               
        }


        
    }

    IEnumerator AnimacionGloboGoles() {

        float currentTime = 0f;

        float curveAmount = animGlobos.Evaluate(currentTime);
        while (curveAmount < 1) {
            currentTime += Time.deltaTime * speedAnimGlobos;
            curveAmount = animGlobos.Evaluate(currentTime);

            globoGoles.transform.localScale = new Vector3(curveAmount, 1, 1);
            intGoles.transform.localScale = new Vector3(curveAmount, 1, 1);
            yield return null;

        }
    }
    IEnumerator AnimacionGloboAsistencias() {
        float currentTime = 0f;

        float curveAmount = animGlobos.Evaluate(currentTime);
        while (curveAmount < 1) {
            currentTime += Time.deltaTime * speedAnimGlobos;
            curveAmount = animGlobos.Evaluate(currentTime);

            globoAsistencias.transform.localScale = new Vector3(curveAmount, 1, 1);
            intAsistencias.transform.localScale = new Vector3(curveAmount, 1, 1);
            yield return null;

        }
    }

    IEnumerator AnimacionGloboParticipacion() {
        float currentTime = 0f;

        float curveAmount = animGlobos.Evaluate(currentTime);
        while (curveAmount < 1) {
            currentTime += Time.deltaTime * speedAnimGlobos;
            curveAmount = animGlobos.Evaluate(currentTime);

            globoParticipaciones.transform.localScale = new Vector3(curveAmount, 1, 1);
            intTotalParticipaciones.transform.localScale = new Vector3(curveAmount * -1f, 1, 1); // reseteamos el giro del texto para que se vea bien 
            yield return null;

        }
    }

    /// <summary>
    /// Fades every part of the coach panel in together while AnimScalaPanelEntrenador scales it.
    /// Four base colours are read once from the panel's own elements, so each element keeps its
    /// colour and only the alpha follows the curve.
    /// </summary>
    IEnumerator AnimacionPanelEntrenador() {
        float currentTime = 0f;
        float curveAmount = animGlobos.Evaluate(currentTime);

        Image panelFondo = PanelValEntrenador.transform.FindChild("Panel").GetComponent<Image>();
        Text textVal = panelFondo.transform.FindChild("Text").GetComponent<Text>();
        Image balonFondo = panelFondo.transform.FindChild("Image").GetComponent<Image>();

        //Foto
        Image panelFoto = PanelValEntrenador.transform.FindChild("Panel (1)").GetComponent<Image>();
        Image fondoFoto = panelFoto.transform.FindChild("Image").GetComponent<Image>();
        Image foto = panelFoto.transform.FindChild("Image (1)").GetComponent<Image>();

        //panel valoracion y nota
        Image panelValYNota = PanelValEntrenador.transform.FindChild("Panel (2)").GetComponent<Image>();

        Image panelAfinidad = panelValYNota.transform.FindChild("Panel").GetComponent<Image>();
        Text textAfinidad = panelAfinidad.transform.FindChild("Text (2)").GetComponent<Text>();
        Text textIntAfinity = panelAfinidad.transform.FindChild("Text").GetComponent<Text>();

        Image panelNota = panelValYNota.transform.FindChild("Panel (1)").GetComponent<Image>();
        Text textNota = panelNota.transform.FindChild("Text (2)").GetComponent<Text>();
        Text textIntNota = panelNota.transform.FindChild("Text (1)").GetComponent<Text>();
        Image laurel1 = panelNota.transform.FindChild("Image").GetComponent<Image>();
        Image laurel2 = panelNota.transform.FindChild("Image (1)").GetComponent<Image>();


        // Color is a struct, so these are copies, and writing them back each frame is what changes
        // the UI.
        Color blanco = textVal.color;
        Color Azul = fondoFoto.color;
        Color Negro = panelNota.color;
        Color Gris = panelFondo.color;
        Gris.a = curveAmount;
        blanco.a = curveAmount;
        Azul.a = curveAmount;
        Negro.a = curveAmount;

        StartCoroutine(AnimScalaPanelEntrenador());
        while (curveAmount < 1) {
            currentTime += Time.deltaTime * speedAnimGlobos;
            curveAmount = animGlobos.Evaluate(currentTime);

            Gris.a = curveAmount;
            blanco.a = curveAmount;
            Azul.a = curveAmount;
            Negro.a = curveAmount;


            panelFondo.color = Gris;
            textVal.color = blanco;
            balonFondo.color = blanco;

            panelFoto.color = blanco;
            fondoFoto.color = Azul;
            foto.color = blanco;

            panelValYNota.color = blanco;
            panelAfinidad.color = Azul;
            textAfinidad.color = blanco;
            textIntAfinity.color = blanco;

            panelNota.color = Negro;
            textNota.color = blanco;
            textIntNota.color = blanco;
            laurel1.color = blanco;
            laurel2.color = blanco;
            
            yield return null;

        }
    }

    /// <summary>
    /// Scales the whole panel with animCuadrosVal. Unlike the fades, it stops when curve time
    /// reaches 1, not when the curve value does, so the curve can go above 1 along the way.
    /// </summary>
    IEnumerator AnimScalaPanelEntrenador() {
        float currentTime = 0f;
        float curveAmount = animCuadrosVal.Evaluate(currentTime);
        while (currentTime < 1) {
            currentTime += Time.deltaTime * speedAnimGlobos;
            curveAmount = animCuadrosVal.Evaluate(currentTime);
            PanelValEntrenador.transform.localScale = new Vector3(curveAmount, curveAmount, curveAmount);
            yield return null;
        }
    }
    IEnumerator AnimScalaPanelAficion() {
        float currentTime = 0f;
        float curveAmount = animCuadrosVal.Evaluate(currentTime);
        while (currentTime < 1) {
            currentTime += Time.deltaTime * speedAnimGlobos;
            curveAmount = animCuadrosVal.Evaluate(currentTime);
            PanelValAficion.transform.localScale = new Vector3(curveAmount, curveAmount, curveAmount);
            yield return null;
        }
    }

    /// <summary>
    /// Same fade as the coach panel, applied to the fan panel with its own scale coroutine.
    /// </summary>
    IEnumerator AnimacionPanelAficion() {
        float currentTime = 0f;
        float curveAmount = animGlobos.Evaluate(currentTime);

        Image panelFondo = PanelValAficion.transform.FindChild("Panel").GetComponent<Image>();
        Text textVal = panelFondo.transform.FindChild("Text").GetComponent<Text>();
        Image balonFondo = panelFondo.transform.FindChild("Image").GetComponent<Image>();

        //Foto
        Image panelFoto = PanelValAficion.transform.FindChild("Panel (1)").GetComponent<Image>();
        Image fondoFoto = panelFoto.transform.FindChild("Image").GetComponent<Image>();
        Image foto = panelFoto.transform.FindChild("Image (1)").GetComponent<Image>();

        //panel valoracion y nota
        Image panelValYNota = PanelValAficion.transform.FindChild("Panel (2)").GetComponent<Image>();

        Image panelAfinidad = panelValYNota.transform.FindChild("Panel").GetComponent<Image>();
        Text textAfinidad = panelAfinidad.transform.FindChild("Text (2)").GetComponent<Text>();
        Text textIntAfinity = panelAfinidad.transform.FindChild("Text").GetComponent<Text>();

        Image panelNota = panelValYNota.transform.FindChild("Panel (1)").GetComponent<Image>();
        Text textNota = panelNota.transform.FindChild("Text (2)").GetComponent<Text>();
        Text textIntNota = panelNota.transform.FindChild("Text (1)").GetComponent<Text>();
        Image laurel1 = panelNota.transform.FindChild("Image").GetComponent<Image>();
        Image laurel2 = panelNota.transform.FindChild("Image (1)").GetComponent<Image>();


        Color blanco = textVal.color;
        Color Azul = fondoFoto.color;
        Color Negro = panelNota.color;
        Color Gris = panelFondo.color;
        Gris.a = curveAmount;
        blanco.a = curveAmount;
        Azul.a = curveAmount;
        Negro.a = curveAmount;

        StartCoroutine(AnimScalaPanelAficion());
        while (curveAmount < 1) {
            currentTime += Time.deltaTime * speedAnimGlobos;
            curveAmount = animGlobos.Evaluate(currentTime);

            Gris.a = curveAmount;
            blanco.a = curveAmount;
            Azul.a = curveAmount;
            Negro.a = curveAmount;


            panelFondo.color = Gris;
            textVal.color = blanco;
            balonFondo.color = blanco;

            panelFoto.color = blanco;
            fondoFoto.color = Azul;
            foto.color = blanco;

            panelValYNota.color = blanco;
            panelAfinidad.color = Azul;
            textAfinidad.color = blanco;
            textIntAfinity.color = blanco;

            panelNota.color = Negro;
            textNota.color = blanco;
            textIntNota.color = blanco;
            laurel1.color = blanco;
            laurel2.color = blanco;

            yield return null;

        }
    }
    /// <summary>
    /// One simulated minute: wait matchSpeed seconds, advance the clock, redraw possession, then
    /// either end the match or play the minute. Possession does not drift, because CalcularPosesion
    /// recomputes it from the strengths before the random swing. Example: 50 to 50 with a swing of
    /// 7 toward the visitor gives 43 to 57.
    /// </summary>
    IEnumerator SimulateMatch() {
        mensaje.gameObject.SetActive(false);
        yield return new WaitForSeconds(matchSpeed);
        tiempo++; // mientras la ejecucion se produce el tiempo avanza
        time.text = tiempo.ToString() + "'"; // mostramos el tiempo en el texto seteado previamente
        // The integer overload gives 0 to 10, and azar is 1 or 2, choosing which side gains.
        float variacion = Random.Range(0, 11);
        int azar = Random.Range(1, 3);
        CalcularPosesion(); // modificamos en status dependiendo de quien este perdiendo o ganando
        if(azar == 1) {
            team1Por += variacion;
            team2Por -= variacion;
        } else {
            team1Por -= variacion;
            team2Por += variacion;
        }
        // Debug matches only end at minute 9000.
        if(debug) {
            if (tiempo >= 9000) {
                FinalPartido();
            } else {
                ActualizarBarraPos(); // modificamos la barra
                EjecutarJugada(); // ejecutamos las jugadas dependiendo del status elegido anteriormente
            }
        } else if (tiempo >= 90) {
            // From minute 90 to 94, each minute has a 1 in 3 chance of ending the match, and
            // minute 95 always ends it. The match reaches 95 with probability (2/3)^5, about 13
            // percent.
            if (tiempo >= 95) {
                FinalPartido();
            }
            else
            {
                int finpartido = Random.Range(1, 4);
                if (finpartido == 1)
                {
                    FinalPartido();
                }
                else {
                    ActualizarBarraPos(); // modificamos la barra
                    EjecutarJugada(); // ejecutamos las jugadas dependiendo del status elegido anteriormente
                }

                
            }
        } else {
            ActualizarBarraPos(); // modificamos la barra
            EjecutarJugada(); // ejecutamos las jugadas dependiendo del status elegido anteriormente
        }
    }

    /// <summary>
    /// Delayed miss. Any StopAllCoroutines before the delay ends, such as the one in LlamarGoal or
    /// LlamarPase, cancels it.
    /// </summary>
    IEnumerator TiempoHastaFail(float tiempo) {
		yield return new WaitForSeconds (tiempo);
		Fallar ();
    }

    /// <summary>
    /// Public entry that starts the miss timer. Stopping all coroutines first also keeps the minute
    /// clock halted while the play is pending.
    /// </summary>
    public void LlamarFin(float time) {
		StopAllCoroutines ();
        StartCoroutine(TiempoHastaFail(time));
    }

    /// <summary>
    /// Hands a play to the user: stops the clock, places the ball and players for a set-up and
    /// hides the between-plays panel. Except for a substitution, the clock only resumes through the
    /// result handlers. The first branch is the tutorial, which uses set-up 4 and skips the stamina
    /// check.
    /// </summary>
    public void JuegaJugador () {
        jugadorAnim.SetBool("correrEntreno",false);
        goal = false;
        pase = false;
        // Debug gives stamina far beyond any match length.
        if (debug) {
            resistencia = 1000;
        }
        // Goal effects from a previous play are stopped before the whistle.
        if(flashes) {
            flashes.Stop();
        }
        if(goalVfx) {
            goalVfx.Stop();
        }
        con.sfx.PlaySFX(SFXManager.SoundType.WHISTLE_PLAY);
        // The tutorial runs while the saved Tutorial flag is false, and that flag is not changed
        // here.
        if(GameManager.Instance.GamePersistentData.Tutorial == false && debug == false) {
            tuto.Show();
            jugadaActiva = true;
            goal = false;
            pase = false;
            StopAllCoroutines();
            disparo.PelotaKinematic();
            jugadorAnim.enabled = true;
            jugadorAnim.SetTrigger("ResetToIdle");
            numParticipaciones ++; // sumamos una participacion
            portero.reset();
            int opciones = 4;
            disparo.ColocarBalonEnCampo(opciones);
            jugadores.ColocarJugadores(opciones);
            resistencia --;
            panelPartido.SetActive(false);
            if(!GameManager.Instance.GamePersistentData.AddFree) {
                GameManager.Instance.gameObject.GetComponent<AdMobBanner>().HideBanner();
            }
            portero.reset();
        } else {
	        jugadaActiva = true;
	        goal = false;
	        pase = false;
	        StopAllCoroutines();
	        disparo.PelotaKinematic ();
            jugadorAnim.enabled = true;
            // Out of stamina: the player is substituted, the substitution is logged at the current
            // minute, and the clock restarts with the player back on the bench. numParticipaciones
            // is not raised in this case.
            if(resistencia <= 0) {
                resistencia += Random.Range(0, 1);
                if(resistencia <= 0) {
                    if(jugadorLocal) {
                        matchActions.AddAction(1, ActionsHandler.ActionTypes.SUBSTITUTED, tiempo);
                    } else {
                        matchActions.AddAction(2, ActionsHandler.ActionTypes.SUBSTITUTED, tiempo);
                    }
                    // Back to the bench branch of EjecutarJugada, with no play active. Only the
                    // local suplente is set here, not the saved one.
                    suplente = true;
                    jugadaActiva = false;
                    StartCoroutine(SimulateMatch());
                }
            } else {
	            jugadorAnim.SetTrigger("ResetToIdle");
	            numParticipaciones ++; // sumamos una participacion
	            portero.reset();
                if (debug) {
                    capitan = true;
                }
	            // Non-captains get an open-play set-up from 1 to 5. Captains roll 1 to 9: 9 is a
	            // corner, 8 a free kick, and 7 a penalty on a further roll of 4 (1 in 4),
	            // otherwise a free kick. Results 1 to 6 are open play. A captain's chance of a
	            // penalty per play is 1/9 × 1/4, about 2.8 percent.
	            if(!capitan) {
		            int opciones = Random.Range(1,6);
		            disparo.ColocarBalonEnCampo(opciones);
		            jugadores.ColocarJugadores(opciones);
	            } else {
		            int opciones = Random.Range(1, 10);
                    if (debug) {
                        opciones = 4;
                    }
                    switch (opciones) {
			            case 9:
				            disparo.ColocarParaCorner();
				            jugadores.ColocarJugadoresCorner();
				            break;
			            case 8:
				            disparo.ColocarParaFalta();
				            jugadores.ColocarJugadoresFalta();
				            break;
			            case 7:
                            int random = Random.Range(1, 5);
                            if (random == 4) {
                                disparo.ColocarParaPenalty();
                                jugadores.ColocarJugadoresPenalty();
                            } else {
                                disparo.ColocarParaFalta();
                                jugadores.ColocarJugadoresFalta();
                            }
					        break;
			            default:
				            disparo.ColocarBalonEnCampo(opciones);
				            jugadores.ColocarJugadores(opciones);
				            break;
		            }
		            // The goalkeeper was already reset above, and the second reset is skipped only
		            // for corners.
		            if(opciones != 9) {
			            portero.reset();
		            }
	            }
	            // Each started play costs one stamina point.
	            resistencia --;
	            panelPartido.SetActive(false);
                if(!GameManager.Instance.GamePersistentData.AddFree) {
			        GameManager.Instance.gameObject.GetComponent<AdMobBanner>().HideBanner();
		        }
            }
        }
    }

	/// <summary>
	/// Starts the goal sequence. It stops the miss timer and the clock, plays this division's goal
	/// sound, the player's celebration and the division 1 flashes, then runs Goal with a fixed 10
	/// seconds.
	/// </summary>
	public void LlamarGoal(float tiempo) {
		StopAllCoroutines ();
        con.sfx.PlayGoal(division);
        jugadorMover.StartCelebrationTime();
        if(flashes) {
            flashes.Play();
        }
        StartCoroutine (Goal(10f));
    }

	/// <summary>
	/// Shows an assist or goal message at once and sets goal so a pending Fallar does nothing. The
	/// effect plays 0.25 seconds later. After the rest of the given time, Gol or Asistencia credits
	/// the result while the match is still running, and the ball respawns either way.
	/// </summary>
	public IEnumerator Goal (float tiempo) {
        // The assist message uses a smaller font (165 against 300) and does not shake.
        if (asistencia) {
            mensaje.gameObject.SetActive(true);
            mensaje.fontSize = 165;
            mensaje.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Asistense").ToUpper();
            AnimationMensaje();
        } else {
            mensaje.gameObject.SetActive(true);
            mensaje.fontSize = 300;
            mensaje.text = Localization.GetString(GameManager.Instance.GameLanguage, "Match.Goal").ToUpper();
            mensaje.gameObject.GetComponent<ShakeUI>().Play();
            AnimationMensaje();
        }
		goal = true;
        yield return new WaitForSeconds(0.25f);
        if (goalVfx) {
            goalVfx.Play();
        }
        yield return new WaitForSeconds(tiempo-0.25f);
        mensaje.gameObject.GetComponent<ShakeUI>().Stop();
        if (jugando) {
			if(asistencia){
				Asistencia ();
				asistencia = false;
			}
			else{
				Gol ();
			}
		}
		disparo.Respawn ();
	}

	/// <summary>
	/// Resolves the play as a miss only when neither goal nor pase is set. Otherwise it just clears
	/// both flags and does not restart the clock.
	/// </summary>
	public void Fallar () {
		if (goal == false && pase == false) {
            jugadorAnim.SetTrigger("ResetToIdle");
            jugadaActiva = false;
            if (animateCloth) {
                DeactivateCloth();
            }
            panelPartido.SetActive(true);
			if(!GameManager.Instance.GamePersistentData.AddFree) {
				GameManager.Instance.gameObject.GetComponent<AdMobBanner>().ShowBanner();
			}
			uiShot.HidePanel();
            disparo.ColocarBalonEnCampo(3); // hacemos un poco de cena para que el balon salga lejos
			StopAllCoroutines(); // eliminamos la cuenta porque boom

			// The goalkeeper, keeper flight and target scripts are told the shot ended without a
			// goal.
			portero.eventShootFinish (false);
			vueloPortero.finishShoot (false);
			ballTarget.shootFinish (false);

			// Started after StopAllCoroutines, so this is the only running clock.
			StartCoroutine(SimulateMatch()); // continuamos jugando
			asistencia = false;
			chutado = false;
			disparo.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			portero.reset ();
        }
		else {
			goal = false;
			pase = false;
		}
    }

	/// <summary>
	/// Pass that may become an assist. It is counted as a success and a pass at once, and
	/// asistencia is set so a goal within 2 seconds counts as an assist. Otherwise TiempoHastaFail
	/// ends the play as a miss. The play is marked inactive right away.
	/// </summary>
	public void PaseAsis () {
        StopAllCoroutines();
        StartCoroutine(TiempoHastaFail(2f));
        jugadaActiva = false;
        aciertos++;
        pasesJugador++;
        asistencia = true;
        GameManager.Instance.GamePersistentData.TotalPases++; // sumamos un pase   
        disparo.gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }

	/// <summary>
	/// Pass that ends the play after a delay. Pasar sets pase at once so Fallar cannot count a miss
	/// in the meantime, then Pase resolves the play.
	/// </summary>
	public void LlamarPase(float time) {
		StopAllCoroutines ();
        StartCoroutine(Pasar(time));
    }

    IEnumerator Pasar(float time) {
        pase = true;
		yield return new WaitForSeconds(time);
		Pase();
    }

    /// <summary>
    /// Completes a plain pass: counts a success and a pass, resets the ball, goalkeeper scripts and
    /// panel, then restarts the clock. The pase flag stays true until the next JuegaJugador or
    /// Fallar clears it.
    /// </summary>
    public void Pase() {
        jugadorAnim.SetTrigger("ResetToIdle");
        mensaje.gameObject.SetActive(false);
        if (animateCloth) {
            DeactivateCloth();
        }
        panelPartido.SetActive(true);
		if(!GameManager.Instance.GamePersistentData.AddFree) {
			GameManager.Instance.gameObject.GetComponent<AdMobBanner>().ShowBanner();
		}
		uiShot.HidePanel();
        aciertos++;
        pasesJugador++;
        disparo.ColocarBalonEnCampo(3); // reseteamos el balon en el centro del campo
        jugadaActiva = false;
		StopAllCoroutines (); // eliminamos la cuenta porque se ha pasado
		portero.eventShootFinish (false);
		vueloPortero.finishShoot (false);
		ballTarget.shootFinish (false);
		StartCoroutine(SimulateMatch()); // continuamos jugando
		chutado = false;
        GameManager.Instance.GamePersistentData.TotalPases++; // sumamos un pase
        disparo.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		disparo.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		portero.reset ();
    }

    /// <summary>
    /// The goal goes to the user's team and is logged through matchActions, the user's own tallies
    /// go up, then the minute loop restarts after StopAllCoroutines so only one runs.
    /// </summary>
    public void Gol() {
		// The celebration left by the goal sequence is wound down and the match camera re-enabled
		// before the panel returns.
		passCelebrationButton.SetActive (false);
		mensaje.gameObject.GetComponent<ShakeUI>().Stop();
        jugadorAnim.SetBool("correrEntreno", false);
        jugadorMover.StopCoroutinesDeEsteScript();
		jugadorMover.celebracion.gameObject.SetActive(false);
		GameObject.Find("Camera").GetComponentInChildren<Camera>().enabled = true;
        jugadorAnim.SetTrigger("ResetToIdle");
        jugadaActiva = false;
		uiShot.HidePanel();
        if (animateCloth) {
            DeactivateCloth();
        }
        panelPartido.SetActive(true); // activamos el panel para que nos pueda pasar el balon
		if(!GameManager.Instance.GamePersistentData.AddFree) {
			GameManager.Instance.gameObject.GetComponent<AdMobBanner>().ShowBanner();
		}
        if (jugadorLocal) {
            team1Gol++;
            matchActions.AddAction(1, ActionsHandler.ActionTypes.GOAL, tiempo);
        } else {
            team2Gol++;
            matchActions.AddAction(2, ActionsHandler.ActionTypes.GOAL, tiempo);
        }
        aciertos++; // sumamos un acierto
        golesJugador ++;
        resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
        disparo.ColocarBalonEnCampo(3); // hacemos un poco de cena para que el balon salga lejos
        StopAllCoroutines(); // eliminamos la cuenta porque boom

		// The goalkeeper, keeper flight and target scripts are told the shot ended in a goal.
		portero.eventShootFinish (true);
		vueloPortero.finishShoot (true);
		ballTarget.shootFinish (true);

		StartCoroutine(SimulateMatch()); // continuamos jugando
		chutado = false;
        GameManager.Instance.GamePersistentData.TotalGoals ++; // sumamos un gol
        disparo.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		portero.reset ();
    }

    /// <summary>
    /// Credits an assisted goal to the user's club like Gol, but raises asistenciasJugador and
    /// TotalAsistencias instead of the goal tallies. aciertos is not raised because PaseAsis
    /// already counted the pass.
    /// </summary>
    public void Asistencia() {
        passCelebrationButton.SetActive(false);
        jugadorAnim.SetBool("correrEntreno", false);
        jugadorMover.StopCoroutinesDeEsteScript();
		jugadorMover.celebracion.gameObject.SetActive(false);
		GameObject.Find("Camera").GetComponentInChildren<Camera>().enabled = true;
        jugadorAnim.SetTrigger("ResetToIdle");
        jugadaActiva = false;
		uiShot.HidePanel();
		panelPartido.SetActive(true); // activamos el panel para que nos pueda pasar el balon
		if(!GameManager.Instance.GamePersistentData.AddFree) {
			GameManager.Instance.gameObject.GetComponent<AdMobBanner>().ShowBanner();
		}
        if (animateCloth) {
            DeactivateCloth();
        }
        if (jugadorLocal) {
            team1Gol++;
            matchActions.AddAction(1, ActionsHandler.ActionTypes.GOAL, tiempo);
        } else {
            team2Gol++;
            matchActions.AddAction(2, ActionsHandler.ActionTypes.GOAL, tiempo);
        }
        asistenciasJugador ++;
        resultado.text = team1Gol.ToString() + "     " + team2Gol.ToString();
        disparo.ColocarBalonEnCampo(3); // hacemos un poco de cena para que el balon salga lejos
        StopAllCoroutines(); // eliminamos la cuenta porque boom

		portero.eventShootFinish (true);
		vueloPortero.finishShoot (true);
		ballTarget.shootFinish (true);

		StartCoroutine(SimulateMatch()); // continuamos jugando
		chutado = false;
        GameManager.Instance.GamePersistentData.TotalAsistencias ++; // sumamos una asistencia
        disparo.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		portero.reset ();
	}

	/// <summary>
	/// Starts the match. It counts it in TotalPartidos, sets the goalkeeper level from the division
	/// (1 gives 2, 2 gives 1, 3 gives 0), and loads shot power, precision range and stamina. It
	/// then starts the clock and sets jugando. Example: Potencia 60 gives fuerza 86, Precision 81
	/// gives rangoPrecision 2, and Resistencia 90 gives 9 plays.
	/// </summary>
	public void EmpezarPartido(){
        if(!debug) {

            GameManager.Instance.GamePersistentData.TotalPartidos++;
            if(GameManager.Instance.ligaJugador[GameManager.Instance.GamePersistentData.Team-1].Division == 1) {
                levelPortero.setLevel(2);
            }
            if(GameManager.Instance.ligaJugador[GameManager.Instance.GamePersistentData.Team-1].Division == 2) {
                levelPortero.setLevel(1);
            }
            if(GameManager.Instance.ligaJugador[GameManager.Instance.GamePersistentData.Team-1].Division == 3) {
                levelPortero.setLevel(0);
            }

		    disparo.fuerza = (GameManager.Instance.GamePersistentData.Potencia/3)+66;
		    disparo.rangoPrecision = (101 - GameManager.Instance.GamePersistentData.Precision) / 10;
            resistencia = GameManager.Instance.GamePersistentData.Resistencia / 10;
            resistenciaMax = resistencia;
        } else {
            levelPortero.setLevel(0);
            disparo.rangoPrecision = 7;
            disparo.fuerza = 76;
            resistencia = 9;
            resistenciaMax = resistencia;
        }
		panelFlechasStart.SetActive(false);
        StartCoroutine(SimulateMatch());
        con.sfx.PlaySFX(SFXManager.SoundType.BEGIN_MATCH);
        button.SetActive(false);
        jugando = true; //comprobamos si estamos jugando el partido
    }

    /// <summary>
    /// Cycles X1 to X2 to X3 and back to X1, and saves the choice. The tests compare floats
    /// exactly, which matches when matchSpeed was set from these same literals here or in Start.
    /// Any other value makes the tap do nothing.
    /// </summary>
    public void Velocidad() {
        if (matchSpeed == 0.3f) {
            speedShow.text = "X2";
            matchSpeed = 0.2f;
            con.sim.animationSpeed = 2;
            GameManager.Instance.MatchSpeed = 2;

        } else if (matchSpeed == 0.2f) {
            speedShow.text = "X3";
            matchSpeed = 0.1f;
            con.sim.animationSpeed = 3;
            GameManager.Instance.MatchSpeed = 3;

        } else if (matchSpeed == 0.1f) {
            speedShow.text = "X1";
            matchSpeed = 0.3f;
            con.sim.animationSpeed = 1;
            GameManager.Instance.MatchSpeed = 1;
        }
    }

    /// <summary>
    /// Ads run on a three-match cycle: cuentaPubli 0 and 1 show an interstitial and count up, and 2
    /// plays a video and resets to 0. The salary is then paid and the main menu loads with
    /// aftermatch set. For example, GainedCoins 100 with XSueldo 0.25 adds 125 coins.
    /// </summary>
    public void ResetPartido() {
        if(!GameManager.Instance.GamePersistentData.AddFree) {
            if(GameManager.Instance.cuentaPubli >= 2) {
                publi.LLamarVideoStandard();
                GameManager.Instance.cuentaPubli = 0;
            } else {

                GameManager.Instance.cuentaPubli++;
                UM_AdManager.ShowInterstitialAd();
            }
            
            
        }
        
		GameManager.Instance.GamePersistentData.Coins += Mathf.RoundToInt(GameManager.Instance.GamePersistentData.GainedCoins*(1+GameManager.Instance.GamePersistentData.XSueldo));  // premiamos con una recompensa al jugador
        GameManager.Instance.aftermatch = true;
        GameManager.Instance.CargarMainMenu();
    }

    void AnimationMensaje() {
        StartCoroutine(AnimacionMensaje());
    }

    /// <summary>
    /// Scales the message and sets its alpha from animacionTextoRot while animacionTexto stays
    /// above 1. If the curve starts at or below 1, the loop body never runs.
    /// </summary>
    IEnumerator AnimacionMensaje() {
        float currentTime = 0f;

        float curveAmount = animacionTexto.Evaluate(currentTime);
        float curveRot = animacionTextoRot.Evaluate(currentTime);

        while (curveAmount > 1) {
            currentTime += Time.deltaTime * animationSpeed;
            curveAmount = animacionTexto.Evaluate(currentTime);
            curveRot = animacionTextoRot.Evaluate(currentTime);
            mensaje.gameObject.GetComponent<RectTransform>().localScale = new Vector3(curveAmount, curveAmount, curveAmount);
            Color texto = mensaje.color;
            texto.a = curveRot;
            mensaje.color = texto;
            yield return null;
        }
    }

    public Pelota GetDisparo() {
        return disparo;
    }

    public void StopCR() {
        StopAllCoroutines();
    }

    /// <summary>
    /// A solver rate of 120 animates the net, and DeactivateCloth drops it back to 1 when a play
    /// ends.
    /// </summary>
    public void ActivateCloth() {
        net.clothSolverFrequency = 120f;
    }
    public void DeactivateCloth() {
        net.clothSolverFrequency = 1f;
    }

    /// <summary>
    /// The second arrow starts diferenciaFlechas seconds after the first, so the two pulse out of
    /// step.
    /// </summary>
    IEnumerator animacionFlechasStart() {
        StartCoroutine(animacionFlecha1());
        yield return new WaitForSeconds(diferenciaFlechas);
        StartCoroutine(animacionFlecha2());
    }

    /// <summary>
    /// Moves, fades and scales arrow 1 over one unit of curve time, then starts itself again. It
    /// keeps looping until a StopAllCoroutines call in this component ends it; arrow 2 below works
    /// the same way.
    /// </summary>
    IEnumerator animacionFlecha1() {
        float currentTime = 0f;

        float curveAmountMov = animMov.Evaluate(currentTime);
        float curveAmountColor = animColor.Evaluate(currentTime);
        float curveAmountScale = animScale.Evaluate(currentTime);

        Color color = flecha1.color;
        color.a = curveAmountColor;
        while(currentTime < 1) {
            currentTime += Time.deltaTime * speedMov;
            curveAmountMov = animMov.Evaluate(currentTime);
            curveAmountColor = animColor.Evaluate(currentTime);
            curveAmountScale = animScale.Evaluate(currentTime);

            flecha1.rectTransform.localPosition = new Vector2(0, curveAmountMov);
            color.a = curveAmountColor;
            flecha1.color = color;
            flecha1.rectTransform.localScale = new Vector3(curveAmountScale, curveAmountScale, curveAmountScale);
            yield return null;
        }
        StartCoroutine(animacionFlecha1());
    }
    IEnumerator animacionFlecha2() {

        float currentTime = 0f;

        float curveAmountMov = animMov.Evaluate(currentTime);
        float curveAmountColor = animColor.Evaluate(currentTime);
        float curveAmountScale = animScale.Evaluate(currentTime);

        Color color = flecha2.color;
        color.a = curveAmountColor;
        while (currentTime < 1) {
            currentTime += Time.deltaTime * speedMov;
            curveAmountMov = animMov.Evaluate(currentTime);
            curveAmountColor = animColor.Evaluate(currentTime);
            curveAmountScale = animScale.Evaluate(currentTime);

            flecha2.rectTransform.localPosition = new Vector2(0, curveAmountMov);
            color.a = curveAmountColor;
            flecha2.color = color;
            flecha2.rectTransform.localScale = new Vector3(curveAmountScale, curveAmountScale, curveAmountScale);
            yield return null;
        }

        StartCoroutine(animacionFlecha2());
    }
}
