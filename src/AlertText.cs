/*
 * Shows one on-screen alert at a time through static state, so any script can call a textToDisplay
 * overload without holding the component. Each overload overwrites the text, second line,
 * lifetime, flashing, position and colour. FixedUpdate counts the lifetime down and hides the
 * alert at zero, and OnGUI draws it while it is shown. A new call replaces whatever alert is
 * current.
 */
using UnityEngine;
using System.Collections;

/*
 * Text object that can be called from other scripts to inform the player of stuff
 */

public class AlertText : MonoBehaviour{

	static string text;
	static string line2;
	
	/// <summary>
	/// Seconds left before FixedUpdate hides the alert.
	/// </summary>
	static float time;
	
	private static bool displayingText = false;

	public static Font myFont;
	public static  Color myColor;
	static Color strokeColor = Color.black;

	//Normal color of text
	static Color currentColor;

	
	//XY position for upper left corner of text box (in pixels)
	static int textPosX;
	/// <summary>
	/// Top-left of the 500 by 500 label box, set 250 px left of and 150 px above screen centre;
	/// e.g. 710, 390 on a 1920 by 1080 screen.
	/// </summary>
	static int textPosY;
	
	static int textSize;

	/// <summary>
	/// Outline thickness in pixels: OnGUI draws black copies of each line shifted this far in eight
	/// directions, then the coloured text on top.
	/// </summary>
	static int stroke = 2;

	static bool ended = false;

	//Should the text be centered?
	static bool manual = false;

	//**FLASH STUFF
	static bool flashing = false;

	//Should text flash red?
	static float flashTimer;
	static bool red = false;



	//Load the font into the Font variable. Only have to do this once, since
	//it's a public static
	void Start () {
		myFont = Resources.Load("TorontoSubwayBold",typeof(Font)) as Font;

		// Flash timing uses real time, so the flash rate does not change with the game's time
		// scale.
		flashTimer = Time.realtimeSinceStartup;
		textSize = 48;
	} 
	

	/// <summary>
	/// Shows one line for newTime seconds at the default spot and colour; line2 is emptied so a
	/// second line left from an earlier alert is not drawn.
	/// </summary>
	public static void textToDisplay(string newText, float newTime){
		text = newText;
		line2 = string.Empty;
		time = newTime;

		flashing = false;
		
		displayingText = true;
		
		textPosY = (int)(Screen.height/2f-150);
		textPosX = (int)(Screen.width/2f-250);

		manual = false;
		
		myColor = Color.Lerp(Color.black, Color.yellow, 0.8f);
	}

	public static void textToDisplay(string newText, string newLine2, float newTime){
		text = newText;
		line2 = newLine2;
		time = newTime;

		flashing = false;
		
		displayingText = true;
		
		textPosY = (int)(Screen.height/2f-150);
		textPosX = (int)(Screen.width/2f-250);

		manual = false;
		
		myColor = Color.Lerp(Color.black, Color.yellow, 0.8f);
	}


	//For flashing text
public static void textToDisplay(string newText, float newTime, bool newFlashing){
		text = newText;
	line2 = string.Empty;
		time = newTime;

		// With newFlashing true, OnGUI ignores myColor and alternates red and white.
		flashing = newFlashing;
		
		displayingText = true;
		
		textPosY = (int)(Screen.height/2f-150);
		textPosX = (int)(Screen.width/2f-250);

		manual = false;
		
		myColor = Color.Lerp(Color.black, Color.yellow, 0.8f);
	}

	public static void textToDisplay(string newText, string newLine2, float newTime, bool newFlashing){
		text = newText;
		line2 = newLine2;
		time = newTime;

		flashing = newFlashing;
		
		displayingText = true;
		
		textPosY = (int)(Screen.height/2f-150);
		textPosX = (int)(Screen.width/2f-250);

		manual = false;
		
		myColor = Color.Lerp(Color.black, Color.yellow, 0.8f);
	}

	public static void textToDisplay(string newText, float newTime, bool newFlashing, int offset){
		text = newText;
	line2 = string.Empty;
		time = newTime;
		
		flashing = newFlashing;
		
		displayingText = true;
		
		// offset moves both lines down if positive or up if negative; e.g. offset -100 on a
		// 1080-pixel screen puts the box top at 290.
		textPosY = (int)(Screen.height/2f-150)+offset;
		textPosX = (int)(Screen.width/2f-250);

		manual = false;
		
		myColor = Color.Lerp(Color.black, Color.yellow, 0.8f);
	}

	public static void textToDisplay(string newText, string newLine2, float newTime, bool newFlashing, int offset){
		text = newText;
		line2 = newLine2;
		time = newTime;
		
		flashing = newFlashing;
		
		displayingText = true;
		
		textPosY = (int)(Screen.height/2f-150)+offset;
		textPosX = (int)(Screen.width/2f-250);

		manual = false;
		
		myColor = Color.Lerp(Color.black, Color.yellow, 0.8f);
	}

	//For easy alert text
	public static void textToDisplay(string newText, float newTime, int offset, Color color){
		text = newText;
	line2 = string.Empty;
		time = newTime;
		
		flashing = false;
		
		displayingText = true;
		
		textPosY = (int)(Screen.height/2f-150)+offset;
		textPosX = (int)(Screen.width/2f-250);

		manual = false;
		
		myColor = color;
	}

	public static void textToDisplay(string newText, string newLine2, float newTime, int offset, Color color){
		text = newText;
		line2 = newLine2;
		time = newTime;
		
		flashing = false;
		
		displayingText = true;
		
		textPosY = (int)(Screen.height/2f-150)+offset;
		textPosX = (int)(Screen.width/2f-250);

		manual = false;
		
		myColor = color;
	}

	/// <summary>
	/// Only hides the alert; the text and time keep their values until the next textToDisplay call.
	/// </summary>
	public static void clear(){
		displayingText = false;
	}


	
	void FixedUpdate () {

		// Inside FixedUpdate, Time.deltaTime gives the fixed step, so time drops by one scaled
		// step per call.
		time -= Time.deltaTime;
		if(time <= 0 ){
			clear();
		}
	}

	private void OnGUI(){

		if(displayingText && !ended){

			GUIStyle style = new GUIStyle();
			style.font = myFont;
			style.fontSize = textSize;


			if(flashing){

				// Swaps colour every 0.45 s of real time. flashTimer is usually already past when
				// a flash starts, so the first swap is immediate; e.g. an alert at 10.0 s turns
				// red if red was false, then white at 10.45 s.
				if(Time.realtimeSinceStartup > flashTimer){

					if(red){
						currentColor = Color.white;
						style.normal.textColor = currentColor;
						red = false;
						flashTimer = Time.realtimeSinceStartup + .45f;
					}
					else{
						currentColor = Color.red;
						style.normal.textColor = currentColor;
						red = true;
						flashTimer = Time.realtimeSinceStartup + .45f;
					}
				}
				else{
					style.normal.textColor = currentColor;
				}
			}

			else{
				currentColor = myColor;
			}

			if(!manual){
				style.alignment = TextAnchor.MiddleCenter;
			}


			// Outline pass: both lines in black at all eight 2-pixel offsets, the second line
			// always 100 px lower than the first.
			style.normal.textColor = strokeColor;
			GUI.Label(new Rect(textPosX + stroke, textPosY, 500, 500), text, style);
			GUI.Label(new Rect(textPosX + stroke, textPosY+100, 500, 500), line2, style);

			GUI.Label(new Rect(textPosX - stroke, textPosY, 500, 500), text, style);
			GUI.Label(new Rect(textPosX - stroke, textPosY+100, 500, 500), line2, style);

			GUI.Label(new Rect(textPosX , textPosY + stroke, 500, 500), text, style);
			GUI.Label(new Rect(textPosX , textPosY + 100 + stroke , 500, 500), line2, style);

			GUI.Label(new Rect(textPosX , textPosY - stroke, 500, 500), text, style);
			GUI.Label(new Rect(textPosX , textPosY + 100 - stroke , 500, 500), line2, style);

			GUI.Label(new Rect(textPosX + stroke, textPosY + stroke, 500, 500), text, style);
			GUI.Label(new Rect(textPosX + stroke, textPosY + stroke + 100, 500, 500), line2, style);

			GUI.Label(new Rect(textPosX + stroke, textPosY - stroke, 500, 500), text, style);
			GUI.Label(new Rect(textPosX + stroke, textPosY - stroke + 100, 500, 500), line2, style);

			GUI.Label(new Rect(textPosX - stroke, textPosY + stroke, 500, 500), text, style);
			GUI.Label(new Rect(textPosX - stroke, textPosY + stroke + 100, 500, 500), line2, style);

			GUI.Label(new Rect(textPosX - stroke, textPosY - stroke, 500, 500), text, style);
			GUI.Label(new Rect(textPosX - stroke, textPosY + 100 - stroke, 500, 500), line2, style);
			style.normal.textColor = currentColor;
			GUI.Label(new Rect(textPosX , textPosY , 500, 500), text, style);
			GUI.Label(new Rect(textPosX , textPosY + 100, 500, 500), line2, style);
		}

}

	IEnumerator wait(){
		yield return 0;
	}

	public void endText(){
		// endText is an instance method but sets a static flag, so it stops drawing for every
		// AlertText, and no code here clears it again.
		ended = true;
	}

}
