/*
 * Ends a training run when the player enters the trigger, and scores one goal when a ghost ball
 * hits it, both through the EntrenosManager on the MatchManager object.
 */
using UnityEngine;

public class EntrenoDetection : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){

		if(col.gameObject.tag == "Player"){

			EntrenosManager managerEntreno = GameObject.Find("MatchManager").GetComponent<EntrenosManager>();

			managerEntreno.botonTapTap.SetActive(false);
			GameObject.Find("PlayerNoDebug").transform.FindChild("posicionCuerpo").GetComponentInChildren<Animator>().SetBool("correrEntreno", false);
			// Sets the animator back to normal speed once the training run animation is switched
			// off.
			GameObject.Find("PlayerNoDebug").transform.FindChild("posicionCuerpo").GetComponentInChildren<Animator>().speed = 1;
			col.attachedRigidbody.velocity = Vector3.zero;
			managerEntreno.start = false;
			managerEntreno.fin.Show();



		}
	}

	void OnCollisionEnter(Collision col){



		EntrenosManager managerEntreno = GameObject.Find ("MatchManager").GetComponent<EntrenosManager>();

		// Only a first contact whose normal is exactly (0,0,1) counts, and the goal flag keeps Gol
		// from being called again.
		if(col.gameObject.tag == "GhostBall" && col.contacts[0].normal == new Vector3(0, 0, 1) && !managerEntreno.goal ){
			managerEntreno.Gol();
			managerEntreno.goal = true;
		}
	}
}
