// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, RequireComponent): a plain scene graph that the stand-in frame
// loop (SceneRunner) drives. Only what the game's scripts call.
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
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj)
		{
			// Destruction is immediate here: the object tests as null and leaves the scene at
			// once, while Unity defers it to the end of the frame.
			if (IsNull(obj)) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component c in go.components.ToArray()) c.destroyed = true;
				go.components.Clear();
				if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				SceneRunner.objects.Remove(go);
			} else if (obj is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else obj.destroyed = true;
		}

		/// <summary>
		/// Clones a GameObject with its children and components; references inside the clone that
		/// point into the original's hierarchy are pointed at the clone.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject;
			// Only GameObjects clone here, while Unity also clones components (with their
			// GameObject) and assets such as materials.
			if (src == null) throw new ArgumentException("Instantiate: only scene objects can be cloned");
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, null, map);
			foreach (Component c in map.Values.OfType<Component>().ToList()) Remap(c, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in map.Values.OfType<Component>().ToList()) SceneRunner.Added(c);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.active = src.active;
			map[src] = go;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			map[src.transform] = t;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				var cc = (Component)c.CloneComponent();
				cc.gameObject = go;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type ty = c.GetType(); ty != null && ty != typeof(Component); ty = ty.BaseType)
				foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					else if (v is Object[] arr && arr.Any(e => e != null && map.ContainsKey(e))) {
						var na = (Object[])arr.Clone();
						for (int i = 0; i < na.Length; i++) if (na[i] != null && map.TryGetValue(na[i], out Object m)) na[i] = m;
						f.SetValue(c, na);
					}
				}
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			SceneRunner.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes, while Unity also sends OnEnable and OnDisable to the scripts
		/// affected.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			SceneRunner.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list)
		{
			if (!go.active) return;
			list.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
		}

		/// <summary>
		/// Takes a name or a path: "/A/B" starts at a root, "A/B" at any object named A. Inactive
		/// objects are skipped.
		/// </summary>
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in SceneRunner.objects.ToArray()) {
				if (go.name != parts[0] || !go.activeInHierarchy || (rooted && go.transform.parent)) continue;
				GameObject cur = go;
				for (int i = 1; cur != null && i < parts.Length; i++)
					cur = cur.transform.children.Select(t => t.gameObject).FirstOrDefault(g => g.name == parts[i] && g.active);
				if (cur != null) return cur;
			}
			return null;
		}

		/// <summary>
		/// Calls the named method on every component, with the value when the method takes one
		/// parameter; a method returning IEnumerator runs as a coroutine. Missing receivers are ignored.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) {
				if (c.destroyed) continue;
				MethodInfo m = SceneRunner.FindMethod(c.GetType(), methodName, value);
				// Unity's default logs an error when no component takes the message, but here
				// nothing is reported.
				if (m == null) continue;
				object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
				SceneRunner.Call(c, m, args);
			}
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		internal virtual object CloneComponent() { return MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, while Unity calls OnEnable or OnDisable when enabled changes.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<SceneRunner.Invocation> invokes = new List<SceneRunner.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine) { return SceneRunner.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		/// <summary>Calls the method after delay seconds and then every rate seconds, at most once a frame.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new SceneRunner.Invocation { method = methodName, next = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

		internal override object CloneComponent()
		{
			var c = (MonoBehaviour)MemberwiseClone();
			c.awoken = c.started = false;
			c.invokes = new List<SceneRunner.Invocation>();
			return c;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type);
			MethodInfo m = SceneRunner.FindMethod(type, "OnEnable", null);
			// Only OnEnable runs here, while Unity calls Awake first and then OnEnable.
			if (m != null) m.Invoke(so, null);
			return so;
		}
	}
}
