/*
 * Links two parameterless delegates to the Setup On/Off pair that matches myMusicState, then calls
 * PlayMyStem in Start so its stem is counted as requested. Setup.Instance must already be set when
 * this Start runs.
 */
using UnityEngine;

public class Trail : MonoBehaviour {
	
	public delegate void StemRequest();
	
	public StemRequest PlayMyStem, StopMyStem;
	
	/// <summary>
	/// Both enums begin with NULL, so a new object has no color and no stem.
	/// </summary>
	public enum ColorState {NULL, navy, periwinkle, cyan, pink, yellow};
	public enum MusicState {NULL, harp, piano, drums, glock, strings};
	
	public ColorState myColorState = ColorState.NULL;
	public MusicState myMusicState = MusicState.NULL;

	void Start () {
		switch (myMusicState)
		{
		case MusicState.piano:
			PlayMyStem = Setup.Instance.PianoOn;
			StopMyStem = Setup.Instance.PianoOff;
			break;
			
		case MusicState.harp:
			PlayMyStem = Setup.Instance.HarpOn;
			StopMyStem = Setup.Instance.HarpOff;
			break;
			
		case MusicState.glock:
			PlayMyStem = Setup.Instance.GlockOn;
			StopMyStem = Setup.Instance.GlockOff;
			break;
			
		case MusicState.strings:
			PlayMyStem = Setup.Instance.StringsOn;
			StopMyStem = Setup.Instance.StringsOff;
			break;
			
		case MusicState.drums:
			PlayMyStem = Setup.Instance.DrumsOn;
			StopMyStem = Setup.Instance.DrumsOff;
			break;
			
		// NULL or any unmatched state binds both delegates to the method that only writes a log
		// line.
		default:
			PlayMyStem = Setup.Instance.NullDelegate;
			StopMyStem = Setup.Instance.NullDelegate;
			break;
		}
		// Each Trail adds one to its stem's count; StopMyStem has to be called once to release it.
		PlayMyStem();
	}

	void Update () {
	}
}
