/*
 * Third camera: it widens with the player, but here the frame narrows as the span grows while
 * orthographicSize grows. Past endborder it spawns Cam3 turned -90 degrees about z and removes
 * this script.
 */
using UnityEngine;

public class CameraShift2 : MonoBehaviour {

	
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
		threshold = borderline;
		nextCamera = Resources.Load("Cam3");
	}
	
	// Update is called once per frame
	void Update () {
		
			if(player.transform.position.x > borderline){
			borderline = player.transform.position.x;
			}
			
			if(farborder < endborder){
				if(borderline > threshold){
					farborder = (4f/3f)*(borderline - startborder) + startborder;
					
					transform.position = new Vector3((farborder + startborder)/2, 0, -100);
					// Frame width is 180 over the span, right-aligned with a 0.008 margin; e.g. a
					// span of 360 gives width 0.5 at x 0.492.
					float frameWidth = 180/(farborder - startborder);
					float frameXPos = 1 - frameWidth - .008f;
					// Orthographic size grows in proportion to the span and reaches 180 when
					// farborder equals endborder.
					float frameTall = 180*(farborder - startborder)/(endborder - startborder);
					me.rect = new Rect(frameXPos, .256f,  frameWidth, .488f);
					me.orthographicSize = frameTall;
				}	

			}
			else{
				farborder = endborder;
				transform.position = new Vector3((startborder + endborder)/2, 0, -100);
				me.rect = new Rect(.752f, .256f, .24f, .488f);
				if(player.transform.position.x > endborder){						//At End of Cam2
					Instantiate(nextCamera, new Vector3(1560, 0, -100), Quaternion.AngleAxis(-90, new Vector3(0, 0, 1)));	//Create next Camera
					Destroy(this);
				}
	}
}
}
