using UnityEngine;

public class CameraShift3a : MonoBehaviour {

	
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
		nextCamera = Resources.Load("Cam4");
	}
	
	// Update is called once per frame
	void Update () {
		

			// This camera does not follow the player; it only waits until the player passes
			// endborder, then hands over.
			if(player.transform.position.x > endborder){						//At End of Cam3
					Instantiate(nextCamera, new Vector3(1740, 0, -100), Quaternion.identity);	//Create next Camera
					Destroy(this);
				}
	}
}
