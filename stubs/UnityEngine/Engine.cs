// Stand-in for Unity's player loop (not a Unity API): the scene's objects, the frame loop that the host
// drives, messages called by name, invokes, coroutines, Instantiate, Destroy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class InvokeEntry { public MonoBehaviour target; public string method; public float time; public float repeat; }
		internal class CoroutineEntry { public MonoBehaviour owner; public IEnumerator routine; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static List<CoroutineEntry> coroutines = new List<CoroutineEntry>();
		private static List<Object> pendingDestroys = new List<Object>();
		internal static bool loading;
		internal static string pendingLevel;
		private static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>Builds the objects of the named scene. Set by the host.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>Empties the scene, the time and the queues (a new start of the player).</summary>
		public static void Reset() {
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			objects.Clear();
			components.Clear();
			invokes.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			pendingLevel = null;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
		}

		/// <summary>Creates a scene object with components of the given types, their Inspector fields filled.</summary>
		public static GameObject SceneObject(string name, params Type[] types) {
			GameObject go = new GameObject(name);
			foreach (Type type in types) {
				Component c = go.AddComponentInternal(type, false);
				FillSerializedFields(c, true);
			}
			if (!loading) AwakeAll(go.components.ToArray());
			return go;
		}

		public static void LoadScene(string name) {
			foreach (GameObject g in objects.ToArray()) {
				if (!g.transform.root.gameObject.keepOnLoad) DestroyNow(g);
			}
			pendingDestroys.Clear();
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoadStart = Time.time;
			loading = true;
			try {
				if (SceneBuilder != null) SceneBuilder(name);
			} finally {
				loading = false;
			}
			AwakeAll(components.ToArray());
		}

		/// <summary>Runs one frame: Start, FixedUpdate, Update, invokes, coroutines, OnGUI, destroys and a pending level load.</summary>
		public static void Frame() {
			Time.Advance();
			Input.BeginFrame();
			foreach (MonoBehaviour m in Live()) {
				if (!m.started && m.awoken) { m.started = true; Call(m, "Start", null); }
			}
			// Each frame is one fixed step, so FixedUpdate runs exactly once per frame while time
			// runs. Unity may run it several times, or not at all, in one frame.
			if (Time.timeScale > 0f) {
				foreach (MonoBehaviour m in Live()) { if (m.started) Call(m, "FixedUpdate", null); }
			}
			// No LateUpdate pass follows Update, unlike Unity's loop.
			foreach (MonoBehaviour m in Live()) { if (m.started) Call(m, "Update", null); }
			RunInvokes();
			RunCoroutines();
			GUI.BeginPass();
			foreach (MonoBehaviour m in Live()) { if (m.started) Call(m, "OnGUI", null); }
			GUI.EndPass();
			foreach (Object d in pendingDestroys.ToArray()) { pendingDestroys.Remove(d); DestroyNow(d); }
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		public static void RunSeconds(float seconds) {
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / Time.step));
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		/// <summary>Calls the named message on every live script, as PUN and Unity do for global callbacks.</summary>
		public static void SendToAll(string methodName, params object[] args) {
			foreach (MonoBehaviour m in Live()) CallWith(m, methodName, args);
		}

		private static MonoBehaviour[] Live() {
			return components.OfType<MonoBehaviour>().Where(m => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy).ToArray();
		}

		internal static void AwakeAll(Component[] list) {
			foreach (Component c in list) {
				if (c.awoken || c.destroyed || !c.gameObject.inScene || !c.gameObject.activeInHierarchy) continue;
				c.awoken = true;
				// Only Awake is sent here, whereas Unity sends OnEnable right after it.
				if (c is MonoBehaviour) Call(c, "Awake", null);
			}
		}

		private static MethodInfo[] Methods(Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (!methodCache.TryGetValue(key, out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
				}
				found = list.ToArray();
				methodCache[key] = found;
			}
			return found;
		}

		/// <summary>Calls a message with no value or one value; false when the script has no such method.</summary>
		internal static bool Call(Component c, string name, object value) {
			return CallWith(c, name, value == null ? new object[0] : new object[] { value });
		}

		/// <summary>Calls the method that takes these arguments (or none); an exception is logged and the frame goes on.</summary>
		public static bool CallWith(Component c, string name, object[] args) {
			foreach (MethodInfo m in Methods(c.GetType(), name)) {
				ParameterInfo[] ps = m.GetParameters();
				object[] use = null;
				if (ps.Length == args.Length && ps.Select((p, i) => args[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(b => b)) use = args;
				else if (ps.Length == 0) use = new object[0];
				if (use == null) continue;
				try {
					m.Invoke(c, use);
				} catch (TargetInvocationException e) {
					Debug.LogException(e.InnerException);
				}
				return true;
			}
			return false;
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) {
			invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time, repeat = repeat });
		}

		private static void RunInvokes() {
			foreach (InvokeEntry i in invokes.ToArray()) {
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.time > Time.time || !invokes.Contains(i)) continue;
				if (i.repeat >= 0f) i.time += Mathf.Max(i.repeat, Time.step); else invokes.Remove(i);
				Call(i.target, i.method, null);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			CoroutineEntry entry = new CoroutineEntry { owner = owner, routine = routine };
			coroutines.Add(entry);
			Step(entry);
		}

		private static void RunCoroutines() {
			foreach (CoroutineEntry e in coroutines.ToArray()) {
				// A coroutine stops only when its owner is destroyed. Unity also stops it when the
				// owner's object is deactivated.
				if (e.owner.destroyed) { coroutines.Remove(e); continue; }
				if (!coroutines.Contains(e)) continue;
				Step(e);
			}
		}

		// Whatever the routine yields (null, a WWW that is done at once), it goes on in the next frame.
		private static void Step(CoroutineEntry e) {
			try {
				if (e.routine.MoveNext()) return;
			} catch (Exception ex) {
				Debug.LogException(ex);
			}
			coroutines.Remove(e);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null) {
				Object copy = (Object)memberwiseClone.Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			List<Component> created = new List<Component>();
			GameObject clone = CloneObject(source, null, created);
			clone.name = source.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			AwakeAll(created.ToArray());
			if (original is Component) return clone.GetComponent(original.GetType());
			return clone;
		}

		private static GameObject CloneObject(GameObject source, Transform parent, List<Component> created) {
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.active = source.active;
			Transform t = clone.transform;
			t.position = source.transform.position;
			t.rotation = source.transform.rotation;
			t.localScale = source.transform.localScale;
			t.SetParent(parent);
			foreach (Component c in source.components.Skip(1)) {
				// This is a shallow copy: fields that point to components or children of the
				// source still point to the originals. Unity's Instantiate repoints them to the
				// copies.
				Component copy = (Component)memberwiseClone.Invoke(c, null);
				copy.owner = clone;
				copy.awoken = false;
				copy.started = false;
				clone.components.Add(copy);
				components.Add(copy);
				created.Add(copy);
			}
			foreach (Transform child in source.transform.children.ToArray()) CloneObject(child.gameObject, t, created);
			return clone;
		}

		internal static void Destroy(Object o) {
			if (ReferenceEquals(o, null)) return;
			pendingDestroys.Add(o);
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent for what is destroyed here, unlike Unity.
		/// </summary>
		internal static void DestroyNow(Object o) {
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject) {
				GameObject g = (GameObject)o;
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in g.components.ToArray()) {
					c.destroyed = true;
					components.Remove(c);
				}
				g.transform.SetParent(null);
				objects.Remove(g);
			} else if (o is Component) {
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				components.Remove(c);
			}
			o.destroyed = true;
		}

		/// <summary>
		/// Unity's serializer never leaves a serialized field null: strings are empty, arrays and lists empty,
		/// serializable classes (GUIStyle, the game's own) new. On a scene's component, asset references are blank
		/// placeholders named after the field; prefab and component references stay null.
		/// </summary>
		internal static void FillSerializedFields(Component c, bool sceneAssets) {
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType) {
				// Only public fields are filled. Private fields marked SerializeField, which Unity
				// also serializes, keep their constructed value.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsLiteral || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(c, "");
					else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
					else if (typeof(Object).IsAssignableFrom(ft)) {
						if (sceneAssets && Resources.IsAsset(ft)) f.SetValue(c, Resources.Placeholder(ft, f.Name));
					} else if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !ft.IsGenericType && (ft.Namespace == null || !ft.Namespace.StartsWith("System")) && ft.GetConstructor(Type.EmptyTypes) != null) {
						f.SetValue(c, Activator.CreateInstance(ft));
					}
				}
			}
		}
	}
}
