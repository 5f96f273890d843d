/*
 * Keeps an attached trail beside this body, pushing it deeper in z the further the body sits below
 * the player. It plays particles and a pitch-varied sound on every collision.
 */
using UnityEngine;

public class Cubes : MonoBehaviour {

	GameObject player;
	GameObject cam;
	public AudioSource wush;		//Plays whenever collision occurs
	
	GameObject trail;


	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		// Start requires a child named Trail(Clone).
		trail = transform.FindChild("Trail(Clone)").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		trail.transform.position = new Vector3(transform.position.x, transform.position.y, player.transform.position.z + (player.transform.position.y-transform.position.y));
	}

	void OnCollisionEnter(Collision other){
		particleSystem.Play();
		wush.pitch = Random.Range(.85f, 1.15f);
		wush.Play();
	}

	public void SetTrail(GameObject trail){
		this.trail = trail;
	}

}
