/*
 * Drives the first camera: it widens rightward with the player as the camera controller does,
 * while its screen frame shrinks from the left. Once the player passes endborder it spawns the
 * Cam1 prefab and removes only this script, so the camera keeps its final frame.
 */
using UnityEngine;

public class CameraShift0 : MonoBehaviour {

	
	protected GameObject player;
	
	
	public float startborder;
	public float borderline;
	public float farborder;
	public float endborder;
	protected float threshold;
	public float farinit;
	
	Camera me;
	
	Object nextCamera;
	
	bool first = true;
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		me = GetComponent<Camera>();
		nextCamera = Resources.Load("Cam1");
		threshold = borderline;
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
					// The left edge slides from 0.008 when farborder equals farinit to 0.256 when
					// it reaches endborder; the height is the width times 180 over the span.
					float frameXPos = .248f*(farborder - farinit)/(endborder - farinit) + .008f;
					float frameXScale = 1f - frameXPos - .008f;
					float frameYScale = frameXScale*180/(farborder - startborder);
					me.rect = new Rect(frameXPos, .008f,  frameXScale, frameYScale);
				}	

			}
			else{
				farborder = endborder;
				transform.position = new Vector3((startborder + endborder)/2, 0, -100);
				me.rect = new Rect(.256f, .008f, .736f, .24f);
				if(player.transform.position.x > endborder){						//At End of Cam0
					Instantiate(nextCamera, new Vector3(672.326f, 0, -100), Quaternion.identity);	//Create next Camera
					Destroy(this);
				}
			}
		
	}
}
