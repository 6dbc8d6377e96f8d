// Stand-in for the Unity engine, not Unity's own code: camera, animation, sound, rendering state and
// GUI buttons, with no device behind them. A sound that plays prints one line naming its clip.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A perspective camera looking along its transform's forward.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		Matrix4x4? customProjection;

		public static Camera main => Host.Scene<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
		public float aspect => (float)Screen.width / Screen.height;
		float tan => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		/// <summary>Computed from the field of view, aspect and clip planes until a script sets it.</summary>
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (customProjection != null)
					return customProjection.Value;
				float[] m = new float[16];
				float n = nearClipPlane, f = farClipPlane;
				m[0] = 1 / tan / aspect;
				m[5] = 1 / tan;
				m[10] = -(f + n) / (f - n);
				m[14] = -2 * f * n / (f - n);
				m[11] = -1;
				return new Matrix4x4(m);
			}
			set => customProjection = value;
		}

		/// <summary>World to camera space, where the camera looks down -z.</summary>
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Quaternion r = Quaternion.Inverse(transform.rotation);
				Vector3[] columns = { r * Vector3.right, r * Vector3.up, r * Vector3.forward, r * -transform.position };
				float[] m = new float[16];
				for (int c = 0; c < 4; c++)
				{
					m[4 * c] = columns[c].x;
					m[1 + 4 * c] = columns[c].y;
					m[2 + 4 * c] = -columns[c].z;
				}
				m[15] = 1;
				return new Matrix4x4(m);
			}
		}

		Vector3 Local(Vector3 screen, float depth) => new Vector3(
			(2 * screen.x / Screen.width - 1) * tan * aspect * depth, (2 * screen.y / Screen.height - 1) * tan * depth, depth);
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * Local(position, 1));
		/// <summary>position.z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * Local(position, position.z);
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((l.x / l.z / (tan * aspect) + 1) / 2 * Screen.width, (l.y / l.z / tan + 1) / 2 * Screen.height, l.z);
		}
	}

	public enum WrapMode { Default, Once, Loop }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		public float speed = 1;
	}

	/// <summary>Plays one clip at a time; a clip that does not loop plays for its length at its speed.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string current;
		float started;

		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };
		public AnimationState this[string name] => states[name];
		public void Play(string animation)
		{
			if (!states.ContainsKey(animation))
				return;
			current = animation;
			started = Time.time;
		}
		public void CrossFade(string animation) => Play(animation);
		public bool isPlaying => current != null &&
			(states[current].clip.wrapMode == WrapMode.Loop || Time.time - started < states[current].clip.length / Math.Abs(states[current].speed));
		public bool IsPlaying(string name) => current == name && isPlaying;
		internal override void Copied() => states = states.ToDictionary(s => s.Key, s => new AnimationState { clip = s.Value.clip, speed = s.Value.speed });
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		float end = -1;

		public bool isPlaying => enabled && Time.time < end;
		public void Play()
		{
			if (clip == null)
				return;
			end = Time.time + clip.length;
			Debug.Log("[sound] " + clip.name);
		}
		internal override void Wake()
		{
			if (playOnAwake)
				Play();
		}
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		internal Renderer owner;
		public Color color = Color.white;
		public Texture2D mainTexture;
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Behaviour
	{
		public Material sharedMaterial;
		/// <summary>The renderer's own copy of its material, made on first use as in Unity.</summary>
		public Material material
		{
			get
			{
				if (sharedMaterial != null && sharedMaterial.owner != this)
					sharedMaterial = new Material(sharedMaterial) { owner = this };
				return sharedMaterial;
			}
			set => sharedMaterial = value;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Light : Behaviour { }

	public static class GUI
	{
		/// <summary>True in the frame the left button went down inside it; GUI y counts from the top.</summary>
		public static bool Button(Rect position, string text) =>
			Input.down && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
	}

	public class GUIContent
	{
		public string text;
	}

	public class HideInInspector : Attribute { }
}
