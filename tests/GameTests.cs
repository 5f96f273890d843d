// One short test a job, run as the program joins it: play's scene, the stand-in's frame step
// and held keys, a fixed seed. AlertText and Setup keep static state, so the tests run one at a time.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so every test starts from a fresh seed-1 scene stepped
/// once, which has run each Start. Dispose calls AlertText.clear because that static state outlives
/// Reset.
/// </summary>
public class GameTests : IDisposable
{
	public GameTests()
	{
		Play.BuildScene(1);
		Scene.Step();
	}

	public void Dispose() => AlertText.clear();

	static GameObject Ball => GameObject.FindGameObjectWithTag("Player");

	static AudioSource Stem(string name) => GameObject.Find("Game").transform.FindChild(name).GetComponent<AudioSource>();

	static bool Live(Component c) => Scene.Objects.Contains(c.gameObject);

	static void Steps(int frames)
	{
		for (int i = 0; i < frames; i++)
			Scene.Step();
	}

	/// <summary>
	/// Each step adds 0.02 s, so this stops on the first frame whose time reaches seconds,
	/// overshooting by less than one step.
	/// </summary>
	static void StepUntil(float seconds)
	{
		while (Time.realtimeSinceStartup < seconds)
			Scene.Step();
	}

	static void SetBall(float x, float y)
	{
		Ball.transform.position = new Vector3(x, y, 0);
		Ball.rigidbody.velocity = new Vector3();
	}

	// Carries the ball right, a frame at a time, until it passes x.
	static void Carry(float x)
	{
		// The ball is moved before each Step, so that frame's physics and scripts see the new
		// place; the loop ends just past x, one 4-unit move beyond at most, plus any physics
		// motion.
		while (Ball.transform.position.x <= x)
		{
			Ball.transform.position += new Vector3(4, 0, 0);
			Scene.Step();
		}
	}

	static T CameraScript<T>() where T : MonoBehaviour => Scene.Objects.Where(o => o.camera != null).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	static bool CameraWith<T>() where T : MonoBehaviour => CameraScript<T>() != null;

	// Course items with no other collider near them, so the ball set there touches only that.
	static T[] Alone<T>() where T : Component => Course.Select(t => t.GetComponent<T>()).Where(c => c != null
		&& Scene.Objects.All(o => o == c.gameObject || o.GetComponent<Collider>() == null || o == Ball
			|| Math.Abs(o.transform.position.x - c.transform.position.x) > 25 || Math.Abs(o.transform.position.y - c.transform.position.y) > 40)).ToArray();

	/// <summary>
	/// This is indexed by ColorState in BallTakesAnOrb and by MusicState minus 1 in StarterStarts,
	/// so ColorState 1 reads Piano and MusicState 1 reads Harp.
	/// </summary>
	static readonly string[] StemOf = { "Harp", "Piano", "Drums", "Glock", "Strings" };

	static Transform[] Course => GameObject.FindGameObjectWithTag("Prefabs").transform.Cast<Transform>().ToArray();

	[Fact]
	public void CourseHasWallsOutsideTheGapsAndOrbsInTheEndField()
	{
		Transform[] course = Course;
		Transform[] walls = course.Where(t => t.GetComponent<Wall>() != null).ToArray();
		Assert.NotEmpty(walls);
		foreach (Transform wall in walls)
		{
			float x = wall.position.x;
			// No wall may lie within 30 of the borders at 552 and 1104, within 15 of those at 1470
			// and 1650, or from 1815 on.
			Assert.False(x > 522 && x < 582 || x > 1074 && x < 1134 || x > 1455 && x < 1485 || x > 1635 && x < 1665 || x >= 1815, "wall at " + x);
			// Walls past x = 552 are white, and those at or before it are not.
			Assert.Equal(x > 552, wall.GetComponent<Renderer>().material.color.Equals(Color.white));
		}
		// The last 500 course items must all be pickups inside x 1830 to 3486 and y −90 to 1008.
		Transform[] field = course.Skip(course.Length - 500).ToArray();
		Assert.All(field, t => Assert.True(t.GetComponent<Pickup>() != null
			&& t.position.x >= 1830 && t.position.x <= 3486 && t.position.y >= -90 && t.position.y <= 1008));
	}

	[Fact]
	public void SteeringTurnsWithTheBandsBoostsAndBrakes()
	{
		Input.Hold(KeyCode.D);
		Steps(20);
		Assert.True(Ball.transform.position.x > 0);

		Input.Hold();
		Scene.Step();
		SetBall(1200, 0);
		Input.Hold(KeyCode.W);
		Steps(10);
		// W moves the ball left at x = 1200 but right at x = 1560.
		Assert.True(Ball.transform.position.x < 1200);
		SetBall(1560, 0);
		Steps(10);
		Assert.True(Ball.transform.position.x > 1560);

		Input.Hold();
		Scene.Step();
		SetBall(0, -300);
		Input.Hold(KeyCode.Space);
		Steps(2);
		Assert.Equal(new Vector3(), Ball.rigidbody.velocity);
		// Space is still held, so it must be released before holding it again makes it newly down.
		Input.Hold();
		Ball.rigidbody.velocity = new Vector3(0, 10, 0);
		Input.Hold(KeyCode.Space);
		Steps(2);
		Assert.True(Ball.rigidbody.velocity.y > 30 && Ball.rigidbody.velocity.x == 0);

		Ball.rigidbody.velocity = new Vector3(50, 0, 0);
		Input.Hold(KeyCode.LeftShift);
		Scene.Step();
		// Drag alone would leave 48 from 50, so LeftShift must cut the speed to about a tenth in
		// one step.
		Assert.InRange(Ball.rigidbody.velocity.x, 4.5f, 5f);
	}

	[Fact]
	public void BallTakesAnOrbAndLetsTheOldTrailGo()
	{
		// Step lists unstarted behaviours before calling Start, so anything created during the
		// first step's Start calls is started only by this step.
		Scene.Step();
		Pickup[] orbs = Alone<Pickup>();
		Pickup first = orbs[0], second = orbs.First(o => o.myColorState != first.myColorState);
		SetBall(first.transform.position.x, first.transform.position.y);
		Scene.Step();
		Assert.False(Live(first));
		Transform trail = Ball.transform.Cast<Transform>().Single(c => c.tag == "Trail");
		// The single Trail child carries the orb's colour: its name without (Clone), lower-cased,
		// equals the ColorState name.
		Assert.Equal(first.myColorState.ToString(), trail.gameObject.name.Replace("(Clone)", "").ToLower());
		Assert.Equal(first.myColor, Ball.particleSystem.startColor);
		Assert.True(Stem("Twinkle").isPlaying);
		Assert.InRange(Stem("Twinkle").pitch, 0.8f, 1.2f);
		Scene.Step();
		AudioSource stem = Stem(StemOf[(int)first.myColorState]);
		Assert.False(stem.mute);
		Ball.transform.position += new Vector3(0, 50, 0);
		Scene.Step();
		// In the stub a child's world position is its parent's plus its local one, so an attached
		// trail moves with the ball.
		Assert.Equal(Ball.transform.position.y, trail.position.y);

		SetBall(second.transform.position.x, second.transform.position.y);
		Steps(2);
		// Taking a second colour detaches the old trail and mutes its stem, and the new colour's
		// stem is unmuted.
		Assert.Null(trail.parent);
		Assert.True(stem.mute);
		Assert.False(Stem(StemOf[(int)second.myColorState]).mute);

		Pickup third = orbs.First(o => Live(o));
		var rock = new GameObject("Rock");
		rock.AddComponent<Rigidbody>();
		rock.AddComponent<Collider>();
		rock.AddComponent<ParticleSystem>();
		rock.transform.position = third.transform.position;
		Steps(2);
		Assert.True(Live(third));
	}

	[Fact]
	public void StarterStartsTheStemsMutedAndItsTrailUnmutesOne()
	{
		Assert.DoesNotContain(StemOf, s => Stem(s).isPlaying);
		SetBall(30, 0);
		Scene.Step();
		// Reaching the starter at x = 30 starts every stem muted and removes the ball's Halo
		// child.
		Assert.All(StemOf, s => Assert.True(Stem(s).isPlaying && Stem(s).mute));
		Assert.Null(Ball.transform.FindChild("Halo"));
		Scene.Step();
		Trail trail = Ball.transform.Cast<Transform>().Single(c => c.tag == "Trail").GetComponent<Trail>();
		string heard = StemOf[(int)trail.myMusicState - 1];
		Assert.Equal(new[] { heard }, StemOf.Where(s => !Stem(s).mute));
	}

	[Fact]
	public void StemStaysOnUntilItsLastHolderLetsGo()
	{
		Setup setup = Setup.Instance;
		AudioSource piano = Stem("Piano");
		// Two Ons need two Offs before the piano mutes. An extra Off after that still lets the
		// next single On unmute it and one Off mute it again.
		setup.PianoOn();
		setup.PianoOn();
		setup.PianoOff();
		Assert.False(piano.mute);
		setup.PianoOff();
		Assert.True(piano.mute);
		setup.PianoOff();
		setup.PianoOn();
		Assert.False(piano.mute);
		setup.PianoOff();
		Assert.True(piano.mute);
	}

	[Fact]
	public void CamerasHandOverSectionBySection()
	{
		GameObject main = GameObject.FindGameObjectWithTag("MainCamera");
		Carry(552);
		Assert.True(CameraWith<CameraShift1>());
		Carry(600);
		Assert.Equal(732, CameraScript<CameraShift1>().farborder);
		// Past 552, the main camera loses CameraShift0 and its rect becomes the one given.
		Assert.Null(main.GetComponent<CameraShift0>());
		Assert.Equal(new Rect(.256f, .008f, .736f, .24f), main.camera.rect);
		Carry(1104);
		Assert.True(CameraWith<CameraShift2>());
		Carry(1470);
		Assert.True(CameraWith<CameraShift3a>());
		Carry(1650);
		Assert.True(CameraWith<CameraShift3b>());
		Assert.False(CameraWith<CameraShift4>());
		Carry(1830);
		Assert.True(CameraWith<CameraShift4>());

		SetBall(1900, 2000);
		Input.Hold(KeyCode.D);
		Steps(2);
		// At (1900, 2000), two frames of D give an x speed of 9 to 10, and CameraShift4's
		// farborder still reads 2030.
		Assert.InRange(Ball.rigidbody.velocity.x, 9f, 10f);
		Assert.Equal(2030, CameraScript<CameraShift4>().farborder);
	}

	[Fact]
	public void TitleCardComes75SecondsAfterTheEndOrTheHKey()
	{
		Carry(1830);
		// Step has already moved the time one frame on, so subtracting deltaTime gives the time of
		// the frame that passed the end.
		string[] card = CardAfter75(Time.realtimeSinceStartup - Time.deltaTime);

		// A fresh scene is needed because this one has run far past the end. AlertText.clear comes
		// first because Reset leaves AlertText's static state.
		AlertText.clear();
		Play.BuildScene(1);
		Scene.Step();
		Input.Hold(KeyCode.H);
		Scene.Step();
		Input.Hold();
		Assert.Equal(card, CardAfter75(Time.realtimeSinceStartup - Time.deltaTime));
	}

	// Nothing is drawn until 75 s after start; then two white lines, each on eight black copies
	// offset by 2 pixels in the eight directions, the second line 100 pixels below the first.
	static string[] CardAfter75(float start)
	{
		StepUntil(start + 74.9f);
		Assert.Empty(GUI.Drawn);
		StepUntil(start + 75.1f);
		Assert.Equal(18, GUI.Drawn.Count);
		GUI.DrawnLabel[] lines = GUI.Drawn.Skip(16).ToArray();
		Assert.All(lines, l => Assert.Equal(Color.white, l.color));
		Assert.Equal(new Rect(125, 225, 500, 500), lines[0].rect);
		Assert.Equal(new Rect(125, 325, 500, 500), lines[1].rect);
		foreach (GUI.DrawnLabel line in lines)
		{
			Assert.False(string.IsNullOrEmpty(line.text));
			var outline = GUI.Drawn.Take(16).Where(l => l.text == line.text).ToArray();
			Assert.All(outline, l => Assert.Equal(Color.black, l.color));
			Assert.Equal(8, outline.Select(l => (l.rect.x - line.rect.x, l.rect.y - line.rect.y))
				.Where(d => Math.Abs(d.Item1) <= 2 && Math.Abs(d.Item2) <= 2 && (d.Item1, d.Item2) != (0, 0)).Distinct().Count());
		}
		return lines.Select(l => l.text).ToArray();
	}

	[Fact]
	public void AlertShowsForItsTimeFlashesAndStaysHiddenAfterTheEnd()
	{
		// The alert is expected as the seventeenth label drawn, and gone by 1.1 s.
		AlertText.textToDisplay("alert", 1f);
		float shown = Time.realtimeSinceStartup;
		StepUntil(shown + 0.9f);
		Assert.Equal("alert", GUI.Drawn[16].text);
		StepUntil(shown + 1.1f);
		Assert.Empty(GUI.Drawn);

		AlertText.textToDisplay("flash", 5f, true);
		var switches = new System.Collections.Generic.List<float>();
		// last starts as transparent black, neither red nor white, so the first frame always
		// counts as a switch.
		Color last = new Color();
		for (int i = 0; i < 120; i++)
		{
			Scene.Step();
			Color now = GUI.Drawn[16].color;
			Assert.True(now.Equals(Color.red) || now.Equals(Color.white));
			if (!now.Equals(last))
				switches.Add(Time.realtimeSinceStartup);
			last = now;
		}
		// 120 frames are 2.4 s, and switches every 0.44 to 0.48 s, that is 22 to 24 frames, give
		// at least four.
		Assert.True(switches.Count >= 4);
		for (int i = 1; i < switches.Count; i++)
			Assert.InRange(switches[i] - switches[i - 1], 0.44f, 0.48f);

		GameObject.Find("Game").GetComponent<AlertText>().endText();
		try
		{
			AlertText.textToDisplay("later", 5f);
			Scene.Step();
			Assert.Empty(GUI.Drawn);
		}
		finally
		{
			// This resets the private static ended flag through reflection, inside finally so it
			// is reset even when an assertion fails.
			typeof(AlertText).GetField("ended", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		}
	}

	[Fact]
	public void BumpingAWallPlaysParticlesAndWush()
	{
		Scene.Step();
		Wall wall = Alone<Wall>()[0];
		AudioSource wush = Ball.transform.FindChild("Wush").GetComponent<AudioSource>();
		Assert.False(wush.isPlaying || Ball.particleSystem.isPlaying);
		SetBall(wall.transform.position.x, wall.transform.position.y);
		Scene.Step();
		// The ball on a lone wall makes a solid collision in the next step, which must start the
		// particles and the wush at a pitch from 0.85 to 1.15.
		Assert.True(Ball.particleSystem.isPlaying && wush.isPlaying);
		Assert.InRange(wush.pitch, 0.85f, 1.15f);
	}
}
