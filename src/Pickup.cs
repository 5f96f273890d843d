/*
 * Gives a collectible one of five random colours with a matching trail prefab. When the player or
 * a Periph object touches it, it hands that object the new trail, tints its particles, plays a
 * sound and removes itself.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
	

	public Color myColor;
	Object trail;
	
	protected GameObject game;
	
	protected GameObject player;

	AudioSource twinkle;
	
	 public ColorState myColorState;

	float[] channels = new float[3];
	
	public enum ColorState {navy, periwinkle, cyan, pink, yellow};

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		game = GameObject.FindGameObjectWithTag("Game");
		twinkle = game.transform.FindChild("Twinkle").gameObject.GetComponent<AudioSource>();

		// Random.Range with int arguments excludes the max, so 0 to 4 covers all five colour
		// states.
		myColorState = (ColorState)Random.Range(0, 5);

		switch(myColorState){
		case ColorState.navy:
			myColor = new Color(0.12941177f, 0.19607843f, 0.2509804f, 1.0f);
			trail = Resources.Load("Trails/L01/Navy");
			break;
		case ColorState.periwinkle:
			myColor = new Color(0.56078434f, 0.6784314f, 0.77254903f, 1.0f);
			trail = Resources.Load("Trails/L01/Periwinkle");
			break;
		case ColorState.cyan:
			myColor = new Color(0.0627451f, 0.78039217f, 0.8f, 1.0f);
			trail = Resources.Load("Trails/L01/Cyan");
			break;
		case ColorState.pink:
			myColor = new Color(.92156863f, 0.08235294f, 0.34901962f, 1.0f);
			trail = Resources.Load("Trails/L01/Pink");
			break;
		case ColorState.yellow:
			myColor = new Color(0.9764706f, 0.972549f, 0.23529412f, 1.0f);
			trail = Resources.Load("Trails/L01/Yellow");
			break;
		}



		renderer.material.color = myColor;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player" || other.tag == "Periph"){
			// Existing trails are unparented, so they stay where they are rather than following
			// the object.
			foreach(Transform c in other.transform){
				if(c.tag == "Trail"){
					c.transform.parent = null;
					c.GetComponent<Trail>().StopMyStem();	//In the case of subjective-borderchange, causes that trail to stop being a stem
				}
			}
			GameObject trailClone = (GameObject)Instantiate(trail, other.transform.position, Quaternion.identity);
			trailClone.transform.parent = other.transform;
			other.particleSystem.startColor = myColor;
			other.particleSystem.Play();
			twinkle.pitch = Random.Range (0.8f, 1.2f);
			DoMusic();
			// Destroy takes effect after the current frame, so the SetTrail call below still runs;
			// the touching object must carry a Cubes component.
			Destroy(gameObject);
			other.gameObject.GetComponent<Cubes>().SetTrail(trailClone);
		}
			

	}
	
	protected virtual void DoMusic(){
		twinkle.Play();
	}
}
