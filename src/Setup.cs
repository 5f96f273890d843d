/*
 * Builds the level in Start and serves as the shared singleton for music and stage changes. Start
 * lays objects along x from 65 towards 1830: each step moves ahead by a random gap and places a
 * wall or a color ball by coin flip, and the type placed sets the next gap range. It then scatters
 * 500 balls in a field beyond the track. Five audio stems start together muted; the On/Off methods
 * unmute them with a count per stem, so a stem stays audible while any request is open.
 * doStageTransition stacks new cameras whose viewports come from frame template objects, and
 * Credits shows a title after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Setup : MonoBehaviour {
    public AudioSource piano;
    public AudioSource harp;
    public AudioSource drums;
    public AudioSource glock;
    public AudioSource strings;
    /// <summary>
    /// Open request counts for each stem; the Off methods decrement them and mute a stem only when
    /// its count reaches zero.
    /// </summary>
    int pianos; int harps; int drumses; int glocks; int stringses;
	/// <summary>
	/// Step 0 to 5 in the doStageTransition sequence.
	/// </summary>
	public int stage = 0;
	public AudioSource wush;
	public AudioSource twinkle;

	private Object wall;
	private Object colorBall;
	/// <summary>
	/// Generator cursor on x; each loop pass adds the gap, and the new object goes at this x.
	/// </summary>
	private float distance = 65;
	private float totalLength = 1830;
	/// <summary>
	/// Cameras in creation order; the top one is the newest and gets its viewport set.
	/// </summary>
	private Stack<GameObject> cameraHistory;
	private Stack<CameraController> cameracontrollers;
	private GameObject player;
	private Object newCam;
	private GameObject prefabs;
	private float currentBorder;
	private bool fin = false;
	private bool black = false;
	
	private GameObject ft1o, ft2o, ft3ao, ft3bo, ft3co, ft4o, 
		ft1f, ft2f, ft3af, ft3bf, ft3cf, ft4f;
	/// <summary>
	/// Assigned in Start, so any script that reads Instance before this Start runs gets null.
	/// </summary>
	private static Setup instance;
	public static Setup Instance{
		get{
			return instance;
		}
	}
	
	void Start () {
		instance = this;

        player = GameObject.FindGameObjectWithTag("Player");
		newCam = Resources.Load("ACamera");
		// Fixed 750 by 750 window, not fullscreen.
		Screen.SetResolution (750, 750, false);
		wall = Resources.Load ("Wall"); // Get Asset Wall from Resources folder
		colorBall = Resources.Load ("ColorBall");
		prefabs = GameObject.FindGameObjectWithTag("Prefabs");
		
		//create walls here
		float minMove = 20, maxMove = 55;
		cameraHistory = new Stack<GameObject> ();
		cameraHistory.Push (GameObject.FindGameObjectWithTag ("MainCamera"));
		cameracontrollers = new Stack<CameraController> ();
		
		ft1o = GameObject.Find ("Frame1o");
		ft2o = GameObject.Find ("Frame2o");
		ft3ao = GameObject.Find ("Frame3ao");
		ft3bo = GameObject.Find ("Frame3bo");
		ft3co = GameObject.Find ("Frame3co");
		ft4o = GameObject.Find ("Frame4o");
		ft1f = GameObject.Find ("Frame1f");
		ft2f = GameObject.Find ("Frame2f");
		ft3af = GameObject.Find ("Frame3af");
		ft3bf = GameObject.Find ("Frame3bf");
		ft3cf = GameObject.Find ("Frame3cf");
		ft4f = GameObject.Find ("Frame4f");

		piano = transform.FindChild ("Piano").gameObject.GetComponent<AudioSource> ();
		harp = transform.FindChild ("Harp").gameObject.GetComponent<AudioSource> ();
		drums = transform.FindChild ("Drums").gameObject.GetComponent<AudioSource> ();
		glock = transform.FindChild ("Glock").gameObject.GetComponent<AudioSource> ();
		strings = transform.FindChild ("Strings").gameObject.GetComponent<AudioSource> ();
		
		while(distance < totalLength)
		{
			float move = Random.Range(minMove,maxMove);
			float range = Random.Range(-85f,85f);
			
			distance += move;
			
			// The int overload excludes its maximum, so c is 0 or 1 and a wall is chosen half the
			// time.
			int c = Random.Range(0, 2);
			
			if(c > 0){ 		// Create Wall
				// No wall in [522,582], [1074,1134], [1455,1485] or [1635,1665], or at 1815 and
				// beyond; a skipped wall also leaves the gap range unchanged, e.g. at 550 nothing
				// is placed and the previous range is kept.
				if (distance > 582 || distance < 522) // Don't create anything in frame 1
				{
					if(distance > 1134 || distance < 1074)
					{
						if(distance > 1485 || distance < 1455)
						{
							if(distance > 1665 || distance < 1635)
							{
								if(distance < 1815)
								{
									GameObject w = (GameObject)Instantiate( wall, new Vector3( distance, range, 0 ) , Quaternion.identity );
									w.transform.parent = prefabs.transform;
									// Only walls beyond 552 are recolored white; earlier ones keep
									// the prefab color.
									if(distance > 552)
										w.renderer.material.color = Color.white;
									if(distance > 1004 && distance < totalLength){
										minMove = 20;
										maxMove = 25; //Notes closer together
									}
									else{
										minMove = 20;
										maxMove = 55;
									}
								}
							}
						}
					}
				}
			}
			else{						//Create colorBall
				
				// Balls skip the exclusion windows. The loop checks distance before adding the
				// gap, so the last ball can land past totalLength, e.g. 1825 + 55 = 1880.
				GameObject cb = (GameObject)Instantiate( colorBall, new Vector3( distance, range, 0 ) , Quaternion.identity );
				cb.transform.parent = prefabs.transform;
				if(distance > 1004 && distance < totalLength){
					minMove = 2;
					maxMove = 6; //Notes for the second time closer together
				}
				else
				{
					minMove = 7;
					maxMove = 12;
				}
			}
		}
		
		// Field spans x 1830 to 3486 and y -90 to 1008.
		float minX = totalLength;
		float maxX = totalLength + 1656;
		float minY = -90;
		float maxY = 1008;
		for(int i = 0; i < 500; i++){
			float rX = UnityEngine.Random.Range(minX, maxX);
			float rY = UnityEngine.Random.Range(minY, maxY);
			
			GameObject cb = (GameObject)Instantiate( colorBall, new Vector3(rX, rY, 0), Quaternion.identity );
			cb.transform.parent = prefabs.transform;
		}
	}
	
	public void StartMusic()
    {
		// All stems start at once and stay muted, so they stay in sync, and unmuting one later
		// joins it at the current point.
		piano.Play(); harp.Play(); drums.Play(); glock.Play(); strings.Play();
        piano.mute = true; drums.mute = true; glock.mute = true; strings.mute = true; harp.mute = true;
	}
					
	// Called Once per frame
	void Update () {
		// Each press starts another Credits coroutine with its own 75-second wait.
		if (Input.GetKeyDown (KeyCode.H))
			StartCoroutine (Credits ());
	}
	
	/// <summary>
	/// Pushes a new camera and sets its viewport from the next frame template. At stage 5 the
	/// camera is still pushed but gets no rect, and the end sequence starts. Stack.Peek throws on
	/// an empty stack, so cameracontrollers must hold a controller.
	/// </summary>
	private void doStageTransition() {
		cameraHistory.Push ((GameObject)Instantiate (newCam));
		switch (stage) {
		case 0:
			cameraHistory.Peek ().camera.rect = convertFrame (ft2o, cameraHistory.Peek ());
			stage = 1;
			break;
		case 1:
			cameraHistory.Peek ().camera.rect = convertFrame (ft3ao, cameraHistory.Peek ());
			stage = 2;
			break;
		case 2:
			cameraHistory.Peek ().camera.rect = convertFrame (ft3bo, cameraHistory.Peek ());
			stage = 3;
			break;
		case 3:
			cameraHistory.Peek ().camera.rect = convertFrame (ft3co, cameraHistory.Peek ());
			stage = 4;
			break;
		case 4:
			cameraHistory.Peek ().camera.rect = convertFrame (ft4o, cameraHistory.Peek ());
			stage = 5;
			break;
		case 5:
			fin = true;

			doEndSequence();
			break;
		}
		currentBorder = cameracontrollers.Peek ().endborder;
		print ("Did camera stuff");
	}
	
	/// <summary>
	/// Uses the template's scale as viewport width and height and its position as an offset from
	/// the center, with y negated. Example: position (0,0) and scale (0.5,0.5) give a = 0.25 and b
	/// = 0.75, so Rect(0.25, 0.75, 0.5, 0.5). A nonzero quaternion z copies the rotation onto the
	/// camera and swaps width and height.
	/// </summary>
	private Rect convertFrame(GameObject template, GameObject cam) {
		float x = template.transform.localScale.x;
		float y = template.transform.localScale.y;
		if (template.transform.rotation.z != 0) {
			cam.transform.rotation = template.transform.rotation;
			float temp = x;
			x = y;
			y = temp;
		}
		float a = template.transform.localPosition.x - x/2 + .5f;
		float b = -template.transform.localPosition.y + y/2 +.5f;
		
		return new Rect(a,b,x,y);
	}

	public void doEndSequence(){
		StartCoroutine (Credits ());
	}
	
	/// <summary>
	/// Waits 75 seconds, then passes a title, a credit line, 600, 0 and white to AlertText.
	/// </summary>
	protected virtual IEnumerator Credits(){
		yield return new WaitForSeconds(75);
		
		AlertText.textToDisplay ("Ribbons", "by Alex Rivers and Sam Fielding", 600, 0, Color.white);
	}
	
	void OnGUI() {
		// Draws the 1x1 texture stretched over the whole screen and 10 pixels past its edges;
		// depth -1000 puts it in front of other GUI.
		if (black) {
			GUIStyle bgStyle = new GUIStyle();
			Texture2D backgroundTarget = new Texture2D(1, 1);
			bgStyle.normal.background = backgroundTarget;
			GUI.depth = -1000;
			GUI.Label(new Rect(-10, -10, Screen.width + 10, Screen.height + 10), backgroundTarget, bgStyle);
		}
	}
    /// <summary>
    /// Unmutes at once and counts the request; two On calls followed by one Off leave the stem
    /// audible.
    /// </summary>
    public void PianoOn()
    {
        piano.mute = false;
        pianos++;
    }

    public void HarpOn()
    {
        harp.mute = false;
        harps++;
    }

    public void DrumsOn()
    {
        drums.mute = false;
        drumses++;
    }

    public void GlockOn()
    {
        glock.mute = false;
        glocks++;
    }

    public void StringsOn()
    {
        strings.mute = false;
        stringses++;
    }

    public void PianoOff()
    {
        // The guard stops the count going negative on extra Off calls; muting happens whenever the
        // count is zero.
        if (pianos > 0)
            pianos--;
        if (pianos == 0)
            piano.mute = true;
    }

    public void HarpOff()
    {
        if (harps > 0)
            harps--;
        if (harps == 0)
            harp.mute = true;
    }

    public void DrumsOff()
    {
        if (drumses > 0)
            drumses--;
        if (drumses == 0)
            drums.mute = true;
    }

    public void GlockOff()
    {
        if (glocks > 0)
            glocks--;
        if (glocks == 0)
            glock.mute = true;
    }

    public void StringsOff()
    {
        if (stringses > 0)
            stringses--;
        if (stringses == 0)
            strings.mute = true;
    }

	/// <summary>
	/// Default delegate target, so Trail's delegates always have a method to call.
	/// </summary>
	public void NullDelegate()
	{
		Debug.Log ("Null Delegate Call");
	}
	
	/// <summary>
	/// Raises volume by rate every 0.1 s until it is within rate of 1, then sets it to 1. With rate
	/// 0.25 it goes 0, 0.25, 0.5, 0.75, then 1. rate must be positive or the loop never ends.
	/// </summary>
	private IEnumerator FadeIn(AudioSource stem, float rate)
    {
        stem.mute = false;
        stem.volume = 0;

        while (stem.volume < 1 - rate)
        {
            stem.volume += rate;
            yield return new WaitForSeconds(.1f);
        }
        stem.volume = 1;
        yield return null;
    }

    /// <summary>
    /// Always starts from full volume. With rate 0.25 it goes 1, 0.75, 0.5, 0.25, then stops
    /// because 0.25 is not above rate, sets 0 and mutes.
    /// </summary>
    private IEnumerator FadeOut(AudioSource stem, float rate)
    {
        stem.volume = 1;

        while (stem.volume > rate)
        {
            stem.volume -= rate;
            yield return new WaitForSeconds(.1f);
        }

        stem.volume = 0;
        stem.mute = true;
        yield return null;
    }
}
