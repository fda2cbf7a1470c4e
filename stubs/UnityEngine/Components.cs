// A plain stand-in for the Unity 4.6 engine, written for this project (not Unity's code): sound
// sources that play nothing, animators whose controllers the host supplies, and art assets that
// are only names.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An asset that is only its name here: sound, picture or material.</summary>
	public class Asset : Object
	{
		public Asset(string name)
		{
			this.name = name;
		}
	}

	public class AudioClip : Asset
	{
		public AudioClip(string name) : base(name) { }
	}

	public class Sprite : Asset
	{
		public Sprite(string name) : base(name) { }
	}

	public class Material : Asset
	{
		public Material(string name) : base(name) { }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	/// <summary>Plays no sound: it keeps what it was told to play until Stop.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float volumeValue = 1;

		public float volume
		{
			get { return volumeValue; }
			set { volumeValue = Mathf.Clamp(value, 0, 1); }
		}

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	/// <summary>The controller asset's part: after each frame's Updates it moves the animator between
	/// states by its bool parameters.</summary>
	public abstract class RuntimeAnimatorController : Object
	{
		public abstract void Evaluate(Animator animator);
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		/// <summary>The state's name and the seconds spent in it.</summary>
		public string state { get; private set; }
		public float stateTime;

		public static int StringToHash(string name)
		{
			int hash = 17;
			foreach (char c in name)
			{
				hash = hash * 31 + c;
			}
			return hash;
		}

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		public void SetBool(string name, bool value) { bools[name] = value; }

		public void Play(string stateName)
		{
			state = stateName;
			stateTime = 0;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { nameHash = StringToHash("Base Layer." + state) };
		}
	}
}
