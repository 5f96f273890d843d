/*
 * Second camera in the chain: it widens with the player like the first, but its frame is clamped
 * and pinned to the top of the screen. Past endborder it spawns Cam2 turned 90 degrees about z and
 * removes this script.
 */
using UnityEngine;

public class CameraShift1 : MonoBehaviour {

	
	protected GameObject player;
	
	
	public float startborder;
	public float borderline;
	public float farborder;
	public float endborder;
	protected float threshold;
	
	Camera me;
	
	public float farinit;
	private float frameXPos;
	private float frameXScale;
	private float frameYPos;
	private float frameYScale;
	
	Object nextCamera;
	
	bool first = true;
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		me = GetComponent<Camera>();
		nextCamera = Resources.Load("Cam2");
	}
	
	// Update is called once per frame
	void Update () {
		
		// borderline and threshold are derived on the first frame from startborder and farborder,
		// as three quarters of the starting span.
		if(first){
			borderline = 3 * (farborder - startborder) / 4 + startborder;		
			threshold = borderline;
			first = false;
		}
		
			if(player.transform.position.x > borderline){
			borderline = player.transform.position.x;
			}
			
			if(farborder < endborder){
				if(borderline > threshold){
					farborder = (4f/3f)*(borderline - startborder) + startborder;
					
					transform.position = new Vector3((farborder + startborder)/2, 0, -100);
					frameXPos = Mathf.Clamp(.248f*(farborder - farinit)/(endborder - farinit) + .008f, .008f, .256f);
					frameXScale = 1f - frameXPos - .008f;
					// Height is clamped to 0.24 to 0.736, and the next line sets y so the frame's
					// top stays 0.008 below the screen top; e.g. height 0.24 gives y 0.752.
					frameYScale = Mathf.Clamp(frameXScale*180/(farborder - startborder), .240f, 0.736f);
					frameYPos = (1f - frameYScale - .008f);
					me.rect = new Rect(frameXPos, frameYPos, frameXScale, frameYScale);
				}	

			}
			else{
				farborder = endborder;
				transform.position = new Vector3((startborder + endborder)/2, 0, -100);
				me.rect = new Rect(.256f, .752f, .736f, .24f);
				if(player.transform.position.x > endborder){						//At End of Cam1
					Instantiate(nextCamera, new Vector3(1148.634f, 0, -100), Quaternion.AngleAxis(90, new Vector3(0, 0, 1)));	//Create next Camera
					Destroy(this);
				}
	}
}
}
