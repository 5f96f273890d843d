using UnityEngine;

public class CameraShift3b : MonoBehaviour {

	
	protected GameObject player;
	
	
	public float startborder;
	public float borderline;
	public float farborder;
	public float endborder;
	protected float threshold;
	
	Camera me;
	
	Object nextCamera;
	
	
	bool first = true;
	
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		me = GetComponent<Camera>();
		nextCamera = Resources.Load("Cam5");
	}
	
	// Update is called once per frame
	void Update () {
		

			if(player.transform.position.x > endborder){						//At End of Cam3
					// Starts the end sequence as the player leaves this section.
					Instantiate(nextCamera, new Vector3(2658, 459, -100), Quaternion.identity);	//Create next Camera
					player.GetComponent<Player>().Ultra();
					Setup.Instance.doEndSequence();
					Destroy(this);
				}
	}
}
