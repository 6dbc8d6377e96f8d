// Stand-in for the Unity engine, not Unity's own code: objects, components and transforms, with
// Unity's lookups, copies (Instantiate) and end-of-frame destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }
		internal virtual bool dead => destroyed;

		// A destroyed object equals null and tests false, as in Unity.
		public static implicit operator bool(Object o) => !(o is null) && !o.dead;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a ? a : null, b ? b : null);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static Object Instantiate(Object original) => Copy(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Copy(original, position, rotation);

		static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			// Any original that is neither a GameObject nor a Component, such as a Material, makes
			// this cast throw InvalidCastException in this stub, while Unity's Instantiate copies
			// it.
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CopyTree(map, null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			// Fields that point inside the copied hierarchy point at the copies.
			foreach (Object o in map.Values)
				if (o is Component k)
					k.Repoint(map);
			Host.Wake();
			return original is Component ? map[original] : copy;
		}

		/// <summary>The active objects of the scene of that type, GameObject or component.</summary>
		public static Object[] FindObjectsOfType(Type type) =>
			type == typeof(GameObject) ? Host.Live().ToArray() : Host.Scene<Component>().Where(type.IsInstanceOfType).ToArray();

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Host.destroys.Add((obj, Time.time + t));
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag not defined in its
		/// tag manager is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		internal Transform own;
		// As in Unity, a destroyed object's transform can no longer be reached.
		public Transform transform => destroyed ? throw new MissingReferenceException("The GameObject " + name + " has been destroyed") : own;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			own = new Transform { gameObject = this };
			components.Add(own);
			Host.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && !transform.root.gameObject.prefab;
		/// <summary>
		/// This stub only sets the flag; Unity also runs OnEnable or OnDisable on the object's
		/// scripts, and Awake on first activation.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public bool CompareTag(string t) => tag == t;

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Host.components.Add(c);
			return c;
		}
		public Component AddComponent(string className) => AddComponent(Host.TypeNamed(className));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		/// <summary>
		/// Inactive children are searched here too; Unity's GetComponentInChildren and
		/// GetComponentsInChildren skip inactive objects unless asked to include them.
		/// </summary>
		public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type).FirstOrDefault();
		public Component[] GetComponentsInChildren(Type type) =>
			components.Where(c => type.IsInstanceOfType(c) && !c.destroyed)
				.Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren(type))).ToArray();
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; !(t is null); t = t.parent)
				if (t.gameObject.GetComponent(type) is Component c)
					return c;
			return null;
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public Light light => GetComponent<Light>();

		public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) => Host.Live().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.tag == tag).ToArray();

		/// <summary>Calls the method on every script of this object; one that returns IEnumerator runs as a coroutine.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (activeInHierarchy)
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
					Host.Call(b, methodName, value);
		}

		internal GameObject CopyTree(Dictionary<Object, Object> map, Transform parent)
		{
			var g = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			map[this] = g;
			map[transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			foreach (Component c in components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var k = c.Clone(g);
				map[c] = k;
				g.components.Add(k);
				Host.components.Add(k);
			}
			foreach (Transform child in transform.children.ToList())
				child.gameObject.CopyTree(map, g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		internal override bool dead => destroyed || gameObject.destroyed;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
		public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);
		public Component GetComponentInParent(Type type) => gameObject.GetComponentInParent(type);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public AudioSource audio => gameObject.audio;
		public Animation animation => gameObject.animation;
		public Camera camera => gameObject.camera;
		public ParticleEmitter particleEmitter => gameObject.particleEmitter;
		public Light light => gameObject.light;

		/// <summary>What the component does when it comes into the scene.</summary>
		internal virtual void Wake() { }
		/// <summary>Gives a copy its own state where a field copy would share it.</summary>
		internal virtual void Copied() { }

		internal Component Clone(GameObject g)
		{
			// MemberwiseClone copies every field, private and non-serialized ones included, while
			// Unity's Instantiate copies only serialized fields and leaves the rest at their
			// defaults.
			var k = (Component)MemberwiseClone();
			k.gameObject = g;
			k.awoken = k.started = false;
			k.Copied();
			return k;
		}

		internal void Repoint(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					// Only fields holding a single Object or an Object[] are remapped; Unity also
					// remaps references inside serialized lists and nested serializable objects.
					if (v is Object o && map.TryGetValue(o, out Object n))
						f.SetValue(this, n);
					else if (v is Object[] a)
					{
						var b = (Object[])a.Clone();
						for (int i = 0; i < b.Length; i++)
							if (!(b[i] is null) && map.TryGetValue(b[i], out Object m))
								b[i] = m;
						f.SetValue(this, b);
					}
				}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
		public static void print(object message) => Debug.Log(message);
		internal override void Wake() => Host.Call(this, "Awake", null);
	}

	public sealed class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				// Only position and rotation are kept; Unity's parent setter also changes
				// localScale to keep the world scale.
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform root => parentTransform is null ? this : parentTransform.root;

		public Vector3 position
		{
			// World position here ignores the parents' localScale; Unity's applies it, so a child
			// of a scaled parent lands at a different world position.
			get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}
		public Quaternion rotation
		{
			get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform is null ? value.Normalized() : Quaternion.Inverse(parentTransform.rotation) * value.Normalized();
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 up => rotation * Vector3.up;

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void Rotate(Vector3 eulerAngles, Space relativeTo) =>
			rotation = relativeTo == Space.World ? Quaternion.Euler(eulerAngles) * rotation : rotation * Quaternion.Euler(eulerAngles);
		/// <summary>Moves in the transform's own space.</summary>
		public void Translate(Vector3 translation) => position += rotation * translation;
	}
}
