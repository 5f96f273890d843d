// A stand-in for the Unity engine, written from the calls in src/; not Unity's code.
// The built-in components: they hold their settings, and nothing is drawn or heard.
namespace UnityEngine
{
	public class Camera : Component
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;
	}

	public class AudioSource : Component
	{
		public bool mute;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		// Each copy gets a material of its own.
		internal override Component Copy()
		{
			var copy = (Renderer)base.Copy();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	/// <summary>A box of the object's localScale around its position.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collision
	{
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
		public Vector3 velocity;
		internal Vector3 force;

		public void AddForce(Vector3 force) => this.force += force;
	}
}
