/*
 * Widens its camera to the right as the player advances, keeping the furthest point at three
 * quarters of the span and the viewport height at 200 over the span. At endborder it locks to
 * height 0.25 and spawns no further camera.
 */
using UnityEngine;

public class CameraShift3c : MonoBehaviour {

	
	protected GameObject player;
	
	
	public float startborder;
	public float borderline;
	public float farborder;
	public float endborder;
	protected float threshold;
	
	Camera me;

	
	bool first = true;
	
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		me = GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// borderline and threshold come from startborder and farborder as they stand on the first
		// frame.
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
					me.rect = new Rect(me.rect.x, me.rect.y, 1f, 200/(farborder - startborder));
				}	

			}
			else{
				farborder = endborder;
				transform.position = new Vector3((startborder + endborder)/2, 0, -100);
				me.rect = new Rect(me.rect.x, me.rect.y, 1f, .25f);
				}
	}
}
