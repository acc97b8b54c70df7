// Stand-in for the Unity engine: materials, textures, renderers, lights, animation, physics messages and sound. Nothing is drawn or heard here.
namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Sprite : Object
	{
		public Rect rect;
	}

	public class MeshRenderer : Component
	{
		Material[] list = new Material[1];

		public Material material { get { return list[0]; } set { list[0] = value; } }
		public Material[] materials { get { return (Material[])list.Clone(); } set { list = (Material[])value.Clone(); } }

		internal override Component CloneTo(GameObject go)
		{
			MeshRenderer r = (MeshRenderer)base.CloneTo(go);
			r.list = materials;
			return r;
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
		public int played;

		/// <summary>
		/// Only counts calls, which the host's show prints, whereas Unity switches the animator to
		/// the named state.
		/// </summary>
		public void Play(string stateName) { played++; }
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject { get; private set; }

		public Collision(GameObject gameObject) { this.gameObject = gameObject; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Keeps its clip and play state; the time it has played runs on real time, as sound does.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		float played, since;

		public float time { get { return played + (playing ? Player.realClock - since : 0); } }
		public bool isPlaying { get { return playing && clip && (loop || time < clip.length); } }

		public void Play()
		{
			played = 0;
			playing = false;
			UnPause();
		}

		public void UnPause()
		{
			if (!playing) since = Player.realClock;
			playing = true;
			Player.Events.Add("play " + clip.name);
		}

		public void Pause()
		{
			played = time;
			playing = false;
			Player.Events.Add("pause " + clip.name);
		}

		public void Stop()
		{
			played = 0;
			playing = false;
			Player.Events.Add("stop " + clip.name);
		}

		public void PlayOneShot(AudioClip effect) { Player.Events.Add("effect " + effect.name); }
	}
}
