/*
 * Sends collision and trigger messages straight to the training drill's goal detector, as the
 * physics engine would. A face-on hit from the ball raises the goal count that the drill's manager
 * shows. The player entering the trigger stops the run and shows the finish screen.
 */
using UnityEngine;
using Xunit;

// The training drill, delivered as the physics engine would.
public class EntrenoTests {

    /// <summary>
    /// Each test starts from an empty world, builds the drill and runs one frame, so the scene's
    /// start-up code has run before any message is sent.
    /// </summary>
    static EntrenoDetection Abrir() {
        Engine.Reset();
        EntrenoDetection meta = Escena.CrearEntreno();
        Engine.Step(Juego.Paso);
        return meta;
    }

    static EntrenosManager Manager { get { return GameObject.Find("MatchManager").GetComponent<EntrenosManager>(); } }

    [Fact]
    public void AFaceOnGhostBallScoresAndReachingTheFinishEndsTheDrill() {
        EntrenoDetection meta = Abrir();
        meta.gameObject.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("GhostBall"), new ContactPoint(new Vector3(0, 0, 1))));
        Assert.Equal("1", Manager.textoGoles.text);

        GameObject jugador = GameObject.Find("PlayerNoDebug");
        meta.gameObject.SendMessage("OnTriggerEnter", jugador.GetComponent<Collider>());
        Animator anim = jugador.GetComponentInChildren<Animator>();
        Assert.Equal(Vector3.zero, jugador.GetComponent<Rigidbody>().velocity);
        Assert.False(anim.GetBool("correrEntreno"));
        Assert.Equal(1f, anim.speed);
        Assert.False(Manager.botonTapTap.activeSelf);
        Assert.False(Manager.start);
        Assert.True(Manager.fin.gameObject.activeSelf);
    }

    [Fact]
    public void OnlyOneFaceOnGoalCountsAndOnlyThePlayerEndsTheDrill() {
        EntrenoDetection meta = Abrir();
        GameObject bola = GameObject.Find("GhostBall");
        // A contact normal tilted away from (0, 0, 1), or a contact from the player, leaves the
        // count at 0. Of the two face-on ball hits that follow, only the first raises it.
        meta.gameObject.SendMessage("OnCollisionEnter", new Collision(bola, new ContactPoint(new Vector3(0, 0.1f, 1))));
        meta.gameObject.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("PlayerNoDebug"), new ContactPoint(new Vector3(0, 0, 1))));
        Assert.Equal("0", Manager.textoGoles.text);
        meta.gameObject.SendMessage("OnCollisionEnter", new Collision(bola, new ContactPoint(new Vector3(0, 0, 1))));
        meta.gameObject.SendMessage("OnCollisionEnter", new Collision(bola, new ContactPoint(new Vector3(0, 0, 1))));
        Assert.Equal("1", Manager.textoGoles.text);

        meta.gameObject.SendMessage("OnTriggerEnter", bola.GetComponent<Collider>());
        Assert.False(Manager.fin.gameObject.activeSelf);
        Assert.True(Manager.start);
    }
}
