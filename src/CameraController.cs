/*
 * Widens a camera's view to the right as the player advances, keeping the furthest point reached
 * at three quarters of the span, until the span hits 800 units. The constructor sets the borders
 * and centres the camera; Shift must then be called repeatedly.
 */
using UnityEngine;

public class CameraController {

	
	protected GameObject player;
	
	
	public float startborder;
	public float borderline;
	public float farborder;
	public float endborder;
	protected float threshold;
	
	Camera me;
	
	
	
	
	protected CameraController(Camera me, GameObject player, float currentBorder){

		this.me = me;
		this.player = player;
		startborder = currentBorder;
		farborder = startborder + 200 * (1.0f/me.camera.rect.height);
		endborder = startborder + 800 ;
		// Three quarters across the current view. The camera only starts widening once the player
		// passes this point.
		borderline = 3 * (farborder - startborder) / 4 + startborder;		//Border I gotta cross
		threshold = borderline;
		
		me.transform.position = new Vector3((farborder + startborder)/2, 0, -100);

	}
	
	public virtual void Shift(){

			if(player.transform.position.x > borderline){
			borderline = player.transform.position.x;
			}
			
			if(farborder < endborder){
				if(borderline > threshold){
					// E.g. start 0 and furthest point 300 give farborder 400, camera centre 200
					// and viewport height 200/400 = 0.5.
					farborder = (4f/3f)*(borderline - startborder) + startborder;
					
					me.transform.position = new Vector3((farborder + startborder)/2, 0, -100);
					me.rect = new Rect(me.rect.x, me.rect.y, 1f, 200/(farborder - startborder));
				}	

			}
			else{
				// The span is now 800, so the height is fixed at 200/800 = 0.25.
				farborder = endborder;
				me.transform.position = new Vector3((startborder + endborder)/2, 0, -100);
				me.rect = new Rect(me.rect.x, me.rect.y, 1f, .25f);
			}
	}

	public virtual bool ShiftCondition(){
		return true;
	}

}
