/*
 * Widens the camera as the player moves right, with viewport height 200 over the span, until the
 * span reaches endborder; then the view stays fixed at height 0.25.
 */
using UnityEngine;

public class CameraShift4 : MonoBehaviour {

	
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
		
		// E.g. startborder 0 and farborder 200 give borderline and threshold 150, so widening
		// begins once the player passes x 150.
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
