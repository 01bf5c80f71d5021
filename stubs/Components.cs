// Stands in for the Unity engine's built-in components and assets (audio, animation, physics,
// particles, rendering, TextMesh) and RequireComponent. Nothing is drawn or heard: each keeps the
// state the scripts set, and Engine moves bodies and reports trigger overlaps.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type type;

		public RequireComponent (Type requiredComponent) {
			type = requiredComponent;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		/// <summary>A disabled source does not start.</summary>
		public void Play () { isPlaying = enabled; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { }
	}

	public class AnimationState {
		public float length;
		public float speed = 1f;
	}

	/// <summary>Named clips of the length the scene gives; one plays at a time, the queued after it.</summary>
	public class Animation : Behaviour {
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		List<string> queue = new List<string>();
		string current;
		double end;

		/// <summary>The host's way to give a clip.</summary>
		public void AddClip (string name, float length) {
			clips[name] = new AnimationState { length = length };
		}

		public AnimationState this[string name] => clips.TryGetValue(name, out AnimationState s) ? s : null;

		public void Play (string animation) {
			queue.Clear();
			Begin(animation, Engine.time);
		}

		public void CrossFade (string animation) {
			Play(animation);
		}

		public void PlayQueued (string animation) {
			if (IsPlaying(current)) { queue.Add(animation); } else { Begin(animation, Engine.time); }
		}

		public bool IsPlaying (string name) {
			while (current != null && Engine.time >= end) {
				string next = queue.Count > 0 ? queue[0] : null;
				queue.Remove(next);
				Begin(next, end);
			}
			return name != null && current == name;
		}

		void Begin (string name, double at) {
			current = name != null && clips.ContainsKey(name) ? name : null;
			end = at + (current == null ? 0f : clips[current].length);
		}

		internal override Component Clone () {
			Animation clone = (Animation)base.Clone();
			clone.clips = new Dictionary<string, AnimationState>(clips);
			clone.queue = new List<string>(queue);
			return clone;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	/// <summary>A box of its object's world size, about its position.</summary>
	public class BoxCollider : Collider { }

	public class ParticleSystem : Component {
		public bool enableEmission;
		public float emissionRate;
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public class Texture : Object { }

	public class Material : Object {
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture (string name, Texture value) { textures[name] = value; }
		public Texture GetTexture (string name) => textures.TryGetValue(name, out Texture t) ? t : null;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component {
		public string text;
	}
}
