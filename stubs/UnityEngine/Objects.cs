// Stand-in for the engine's (UnityEngine's) object model: objects, game objects, components,
// behaviours with their coroutines, and transforms with parents. Not the engine: Host.cs runs them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// False once destroyed, as the engine's objects compare to null.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original) => Instantiate(original, Vector3.zero, Quaternion.identity);

		// The prefabs here are blank placeholders: the copy is a new scene object with the original's name.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unity copies the original's components and children, adds "(Clone)" to the name and
			// returns the original's type; here a bare GameObject with only a Transform comes back
			// under the unchanged name.
			var copy = new GameObject(original.name);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public override string ToString() => name;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name = "GameObject") : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene)
				Host.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Host.Activate(this, value);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy)
				Host.Wake(b);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var c in components)
				if (c is T t)
					return t;
			return null;
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();

		// Calls the method on each behaviour that has it, private ones too, with 0 or 1 argument.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour)
					Host.Send(c, methodName, value);
		}

		public static GameObject Find(string name) => Host.objects.Find(o => o.name == name && o.activeInHierarchy);

		public static GameObject FindGameObjectWithTag(string tag) => Host.objects.Find(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.renderer;
		public Camera camera => gameObject.camera;
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy)
					Host.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Repeating> repeats = new List<Repeating>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Send(this, methodName));

		public void StopAllCoroutines()
		{
			foreach (var c in coroutines)
				c.done = true;
			coroutines.Clear();
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			repeats.Add(new Repeating { method = methodName, rate = repeatRate, next = Time.time + time });
		}

		public static void print(object message) => Debug.Log(message);
	}

	internal sealed class Repeating
	{
		internal string method;
		internal float rate, next;
	}

	public sealed class Coroutine
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		object wait;
		float until;

		internal Coroutine(IEnumerator routine) { stack.Push(routine); }

		internal bool Ready => wait switch
		{
			WaitForSeconds _ => Time.time >= until,
			AsyncOperation a => a.isDone,
			Coroutine c => c.done,
			_ => true
		};

		// Runs to the next yield; a yielded IEnumerator runs nested.
		internal void Step()
		{
			while (!done)
			{
				if (!stack.Peek().MoveNext())
				{
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				wait = stack.Peek().Current;
				if (wait is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				if (wait is WaitForSeconds w)
					until = Time.time + w.seconds;
				return;
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		internal bool requested;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Keeps the world position and rotation, as the engine does.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var p = position;
				var r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}

		public Transform root => parentTransform == null ? this : parentTransform.root;
		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var s = lossyScale;
			var l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void LookAt(Transform target)
		{
			if (target != null)
				rotation = Quaternion.LookRotation(target.position - position);
		}
	}
}
