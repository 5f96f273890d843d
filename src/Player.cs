/*
 * Moves a physics body with force from the WASD or arrow keys every frame, and turns the
 * key-to-axis mapping by 90 degrees in two bands of x position. Update first picks an Orientation
 * from transform.position.x, then the switch turns held keys into forces scaled by forceamt. Space
 * or the AButton axis adds a push along the current velocity, and LeftShift cuts speed to a tenth.
 * Collisions play the ParticleSystem on the same object, and Ultra raises the movement force.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	/// <summary>
	/// Sets how the four direction keys map onto world axes; Update chooses it again every frame
	/// from the x position.
	/// </summary>
	public enum Orientation
	{
		NORMAL = 0,
		RIGHT = 1,
		LEFT = 2,
	}

	public enum Control
	{
		NORMAL = 0,
		ULTRA = 1
	}

	/// <summary>
	/// Force per second; multiplied by Time.deltaTime, so at 60 fps one frame adds about 8500/60 ≈
	/// 142.
	/// </summary>
	private float forceamt;
	/// <summary>
	/// One-off boost force, not scaled by deltaTime because it is applied once per press.
	/// </summary>
	private float boostamt;
	private GameObject cam;
	private Camera cammy;
	public Orientation myOrientation = Orientation.NORMAL;
	public Control myControl = Control.NORMAL;
	
	void Start () {
		forceamt = 8500; 
		boostamt = 1600;
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		cammy = cam.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		// Bands: 1104 < x < 1470 gives RIGHT and 1470 < x < 1650 gives LEFT, so exactly 1470 falls
		// back to NORMAL; because this runs each frame, any value set on myOrientation elsewhere
		// is overwritten.
		if(transform.position.x > 1104 && transform.position.x < 1470)
			myOrientation = Orientation.RIGHT;
		else if(transform.position.x > 1470 && transform.position.x < 1650)
			myOrientation = Orientation.LEFT;
		else
			myOrientation = Orientation.NORMAL;
															//forward 				back 			left 					right
        switch(myOrientation)																					
        {
		case Orientation.NORMAL:
			if (Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.UpArrow))
				rigidbody.AddForce (Vector3.up * Time.deltaTime * forceamt);
			if (Input.GetKey (KeyCode.S) || Input.GetKey (KeyCode.DownArrow))
				rigidbody.AddForce (Vector3.down * Time.deltaTime * forceamt);
			if (Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow))
				rigidbody.AddForce (Vector3.left * Time.deltaTime * forceamt);
			if (Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.RightArrow))
				rigidbody.AddForce (Vector3.right * Time.deltaTime * forceamt);
			break;

		// Mapping turned a quarter: forward pushes left, back pushes right, left pushes down and
		// right pushes up.
		case Orientation.RIGHT:		
			if (Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.UpArrow))
				rigidbody.AddForce (Vector3.left * Time.deltaTime * forceamt);
			if (Input.GetKey (KeyCode.S) || Input.GetKey (KeyCode.DownArrow))
				rigidbody.AddForce (Vector3.right * Time.deltaTime * forceamt);
			if (Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow))
				rigidbody.AddForce (Vector3.down * Time.deltaTime * forceamt);
			if (Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.RightArrow))
				rigidbody.AddForce (Vector3.up * Time.deltaTime * forceamt);
			break;

		// Mirror of RIGHT: forward pushes right, back left, left up and right down.
		case Orientation.LEFT:
			if (Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.UpArrow))
				rigidbody.AddForce (Vector3.right * Time.deltaTime * forceamt);
			if (Input.GetKey (KeyCode.S) || Input.GetKey (KeyCode.DownArrow))
				rigidbody.AddForce (Vector3.left * Time.deltaTime * forceamt);
			if (Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow))
				rigidbody.AddForce (Vector3.up * Time.deltaTime * forceamt);
			if (Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.RightArrow))
				rigidbody.AddForce (Vector3.down * Time.deltaTime * forceamt);
			break;

		default:
			if (Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.UpArrow))
				rigidbody.AddForce (Vector3.up * Time.deltaTime * forceamt);
			if (Input.GetKey (KeyCode.S) || Input.GetKey (KeyCode.DownArrow))
				rigidbody.AddForce (Vector3.down * Time.deltaTime * forceamt);
			if (Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow))
				rigidbody.AddForce (Vector3.left * Time.deltaTime * forceamt);
			if (Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.RightArrow))
				rigidbody.AddForce (Vector3.right * Time.deltaTime * forceamt);
			break;
        }
		
		// GetKeyDown fires once per press, but the axis test is true every frame it is held. A
		// body at rest has zero velocity, so normalized is zero and no boost is added.
		if (Input.GetKeyDown (KeyCode.Space) || Input.GetAxis("AButton") > 0){
			rigidbody.AddForce(rigidbody.velocity.normalized * boostamt);
		}
		if(Input.GetKeyDown (KeyCode.LeftShift)){
			// Keeps 10% of the velocity, e.g. (50, 0, 0) becomes (5, 0, 0).
			rigidbody.velocity *= .1f;
		}
	}
	
	/// <summary>
	/// Needs a ParticleSystem on this same GameObject.
	/// </summary>
	void OnCollisionEnter(Collision other) {	 
		GetComponent<ParticleSystem>().Play();
	}
	
	void OnCollisionEnter(Collider other){
		GetComponent<ParticleSystem>().Play();
	}

	/// <summary>
	/// 25000 is about 2.9 times the 8500 that Start sets; Start assigns forceamt, so calling this
	/// before Start has run would be overwritten.
	/// </summary>
	public void Ultra()
	{
		forceamt = 25000;
	}
}
