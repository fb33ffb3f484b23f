// Stand-in for the Unity engine: assets and the built-in components the scripts use. What a
// player would hear or see comes out as a printed line.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		AudioClip assigned;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		// Another clip stops what was playing.
		public AudioClip clip
		{
			get { return assigned; }
			set
			{
				if (value != assigned)
					isPlaying = false;
				assigned = value;
			}
		}

		public void Play()
		{
			isPlaying = true;
			System.Console.WriteLine("Plays " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value)
		{
			System.Console.WriteLine(gameObject.name + " animates " + name + " " + value);
		}
	}

	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}
}
