// Stands in for the engine's player loop, which this stand-in exposes to a host program and to tests:
// Frame() runs one frame (scene loads, Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate,
// end-of-frame destruction, WaitForEndOfFrame, Quit); the scripts' callbacks are found by name, as
// Unity does, and an exception in one is logged and the loop goes on. Scenes aren't written: the host
// sets SceneLoader, which gets the name of each level the code loads and creates its root objects
// with CreateSceneObject, whose unassigned serialized references get blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
#pragma warning disable SYSLIB0050 // [Serializable] / [NonSerialized] are how Unity marks what it serializes

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>Game time per frame (Time.deltaTime), fixed so runs are deterministic.</summary>
		public static float FrameTime = 1f / 30f;
		/// <summary>Called with a level's name when the code loads it, to create that scene's objects.</summary>
		public static Action<string> SceneLoader;
		/// <summary>Exceptions thrown by callbacks and coroutines (logged, then the loop went on).</summary>
		public static readonly List<Exception> LoggedExceptions = new List<Exception>();
		/// <summary>Set by Application.Quit; at the end of that frame OnApplicationQuit is sent, everything is destroyed, and the Run methods return.</summary>
		public static bool QuitRequested { get; private set; }

		const int PlaceholderDepth = 3;
		const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly s_Engine = typeof(Object).Assembly;
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
		static readonly Dictionary<string, int> s_LevelIndex = new Dictionary<string, int>();
		static readonly List<GameObject> s_Suppressed = new List<GameObject>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static double s_Time, s_FixedTime;
		static int s_FixedSteps, s_Suppress, s_Asset;
		static bool s_HasQuit;

		class Invocation
		{
			public MonoBehaviour Owner;
			public string Name;
			public float Time, Repeat;
		}

		// ---- driving the loop ----

		public static void Frame()
		{
			if (s_HasQuit) return;
			Time.s_FrameCount++;
			s_Time += FrameTime;
			Time.s_Time = (float)s_Time;
			ProcessLoads();
			RunStarts();
			while (s_FixedTime + Time.fixedDeltaTime <= s_Time + 1e-6)
			{
				s_FixedTime += Time.fixedDeltaTime;
				Time.s_FixedTime = (float)s_FixedTime;
				s_FixedSteps++;
				Time.s_InFixedUpdate = true;
				try
				{
					CallAll("FixedUpdate");
					ResumeCoroutines(co => co.m_Wait is WaitForFixedUpdate && s_FixedSteps > co.m_WaitFixedStep);
				}
				finally { Time.s_InFixedUpdate = false; }
			}
			RunStarts();
			CallAll("Update");
			RunInvokes();
			ResumeCoroutines(ReadyAfterUpdate);
			CallAll("LateUpdate");
			foreach (var entry in s_DestroyQueue.ToArray())
			{
				if (entry.Value > Time.s_Time + 1e-5f) continue;
				s_DestroyQueue.Remove(entry);
				DestroyNow(entry.Key);
			}
			ResumeCoroutines(co => co.m_Wait is WaitForEndOfFrame);
			if (QuitRequested)
			{
				foreach (MonoBehaviour b in s_Behaviours.ToArray()) if (!b.m_Destroyed) Send(b, "OnApplicationQuit");
				DestroyAll();
				s_HasQuit = true;
			}
			s_Objects.RemoveAll(go => go.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		/// <summary>Runs frames until `frames` have run or the code quit; realTime paces them to FrameTime.</summary>
		public static void Run(int frames, bool realTime = false) { RunUntil(() => false, frames, realTime); }

		/// <summary>Runs `seconds` of game time.</summary>
		public static void RunSeconds(float seconds, bool realTime = false) { Run(Mathf.CeilToInt(seconds / FrameTime - 1e-4f), realTime); }

		/// <summary>Runs frames until the condition holds (checked before each frame) or maxFrames ran; returns it.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames, bool realTime = false)
		{
			Stopwatch clock = Stopwatch.StartNew();
			for (int i = 1; i <= maxFrames && !s_HasQuit; i++)
			{
				if (condition()) return true;
				Frame();
				int wait = realTime ? (int)(i * FrameTime * 1000 - clock.ElapsedMilliseconds) : 0;
				if (wait > 0) System.Threading.Thread.Sleep(wait);
			}
			return condition();
		}

		/// <summary>Destroys every object (with OnDisable/OnDestroy) and clears time, coroutines, invokes and loads.</summary>
		public static void Reset()
		{
			DestroyAll();
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_DestroyQueue.Clear();
			s_Loads.Clear();
			s_LevelIndex.Clear();
			s_Suppressed.Clear();
			s_Suppress = s_Asset = 0;
			s_Time = s_FixedTime = 0;
			s_FixedSteps = 0;
			Time.s_Time = Time.s_FixedTime = 0f;
			Time.s_FrameCount = 0;
			QuitRequested = s_HasQuit = false;
			LoggedExceptions.Clear();
		}

		/// <summary>Creates a scene object: a GameObject with these components, each unassigned serialized reference
		/// filled with a blank placeholder (placeholder components on new child GameObjects), null arrays and lists
		/// with empty ones. Awake/OnEnable run once it is built, or at the end of the load when made in SceneLoader.</summary>
		public static GameObject CreateSceneObject(string name, params Type[] components)
		{
			s_Suppress++;
			try
			{
				GameObject go = new GameObject(name);
				foreach (Type t in components) go.AddComponent(t);
				FillPlaceholders(go, 0, new List<Type>());
				return go;
			}
			finally { EndSuppress(); }
		}
		public static T CreateSceneObject<T>(string name) where T : Component { return CreateSceneObject(name, typeof(T)).GetComponent<T>(); }

		// ---- objects ----

		// Objects built as assets (LoadPlaceholder) stay out of the scene.
		internal static void Register(GameObject go)
		{
			if (s_Asset > 0) { go.m_Asset = true; return; }
			s_Objects.Add(go);
			if (s_Suppress > 0) s_Suppressed.Add(go);
		}
		internal static void Register(Component c)
		{
			if (c is MonoBehaviour b && !c.m_GameObject.m_Asset) s_Behaviours.Add(b);
		}

		static void EndSuppress()
		{
			if (--s_Suppress > 0) return;
			GameObject[] built = s_Suppressed.ToArray();
			s_Suppressed.Clear();
			foreach (GameObject go in built) if (!go.m_Destroyed) RefreshTree(go);
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray()) RefreshComponent(c);
			foreach (Transform child in go.transform.m_Children.ToArray()) RefreshTree(child.m_GameObject);
		}

		// Awake the first time the object is active; OnEnable/OnDisable as it becomes live or not; leaving an
		// active hierarchy stops the coroutines.
		internal static void RefreshComponent(Component c)
		{
			if (c.m_Destroyed || c.m_GameObject == null || c.m_GameObject.m_Asset) return;
			if (s_Suppress > 0) { s_Suppressed.Add(c.m_GameObject); return; }
			MonoBehaviour b = c as MonoBehaviour;
			if (!c.m_GameObject.activeInHierarchy)
			{
				if (c.m_OnEnabled) { c.m_OnEnabled = false; if (b != null) Send(b, "OnDisable"); }
				if (b != null) StopCoroutines(b, null);
				return;
			}
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				if (b != null) Send(b, "Awake");
				if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
			}
			bool live = !(c is Behaviour) || ((Behaviour)c).m_Enabled;
			if (live == c.m_OnEnabled) return;
			c.m_OnEnabled = live;
			if (b != null) Send(b, live ? "OnEnable" : "OnDisable");
		}

		internal static void QueueDestroy(Object obj, float t) { s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component c) { DestroyComponent(c); c.m_GameObject.m_Components.Remove(c); }
			else obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.m_Destroyed || go.m_Destroying) return;
			go.m_Destroying = true;
			foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
			foreach (Transform child in go.transform.m_Children.ToArray()) DestroyGameObject(child.m_GameObject);
			Transform parent = go.transform.m_Parent;
			if (parent != null) parent.m_Children.Remove(go.transform);
			go.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed) return;
			if (c is MonoBehaviour b)
			{
				if (c.m_OnEnabled) { c.m_OnEnabled = false; Send(b, "OnDisable"); }
				if (c.m_Awoken) Send(b, "OnDestroy");
				StopCoroutines(b, null);
				CancelInvoke(b, null);
			}
			c.m_Destroyed = true;
		}

		// Objects made while others are torn down (a singleton asked for in OnDisable) go too.
		static void DestroyAll()
		{
			for (int pass = 0; pass < 10 && s_Objects.Exists(go => !go.m_Destroyed); pass++)
				foreach (GameObject go in s_Objects.ToArray())
					if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyGameObject(go);
		}

		internal static List<Object> FindObjects(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		// A component class by name, the game's assembly (Assembly-CSharp) first.
		internal static Type FindType(string name)
		{
			if (s_Types.TryGetValue(name, out Type found)) return found;
			IEnumerable<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Assembly-CSharp" ? 0 : 1);
			foreach (Assembly a in assemblies)
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				found = types.FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
				if (found != null) break;
			}
			return s_Types[name] = found;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			if (!(original is GameObject) && !(original is Component))
			{
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			s_Suppress++;
			try
			{
				GameObject root = CloneTree(src, null, map);
				root.transform.localPosition = src.transform.position;
				root.transform.localRotation = src.transform.rotation;
				foreach (KeyValuePair<Object, Object> pair in map.ToArray())
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				root.name = src.name + "(Clone)";
			}
			finally { EndSuppress(); }
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name) { layer = src.layer };
			dst.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			if (parent != null) dst.transform.SetParent(parent, false);
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_Children) CloneTree(child.m_GameObject, dst.transform, map);
			return dst;
		}

		// The serialized fields (all fields of the engine's own components), references into the copied
		// hierarchy pointing at the copies.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
			bool engine = src.GetType().Assembly == s_Engine;
			foreach (FieldInfo f in Fields(src.GetType(), !engine))
				if (engine || IsSerializable(f.FieldType)) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			Type t = value.GetType();
			if (value is Array a)
			{
				Array arr = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return arr;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) list.Add(CopyValue(item, map, depth));
				return list;
			}
			if ((t.Attributes & TypeAttributes.Serializable) == 0 || t.Assembly == s_Engine || depth >= 7) return value;
			object obj = RuntimeHelpers.GetUninitializedObject(t);
			foreach (FieldInfo f in Fields(t, true))
				f.SetValue(obj, IsSerializable(f.FieldType) ? CopyValue(f.GetValue(value), map, depth + 1) : f.GetValue(value));
			return obj;
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == s_Engine) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract;
		}

		// The instance fields a type declares below the engine's base classes: only the serialized ones
		// (public, or [SerializeField]; not readonly or [NonSerialized]) when `serializedOnly`.
		static FieldInfo[] Fields(Type type, bool serializedOnly)
		{
			if (serializedOnly && s_Fields.TryGetValue(type, out FieldInfo[] cached)) return cached;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(InstanceMembers))
					if (!serializedOnly || (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))))
						list.Add(f);
			FieldInfo[] fields = list.ToArray();
			if (serializedOnly) s_Fields[type] = fields;
			return fields;
		}

		// ---- placeholders for scene objects ----

		/// <summary>Gives a scene object's scripts blank placeholders for the references still unassigned (components added after CreateSceneObject).</summary>
		public static void FillPlaceholders(GameObject go) { FillPlaceholders(go, 0, new List<Type>()); }

		static void FillPlaceholders(GameObject go, int depth, List<Type> chain)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is Transform) continue;
				chain.Add(c.GetType());
				foreach (FieldInfo f in Fields(c.GetType(), true))
				{
					Type ft = f.FieldType;
					object value = f.GetValue(c);
					if (ft.IsArray && value == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()) && depth < PlaceholderDepth && !chain.Contains(ft.GetElementType()))
					{
						// A sized array the script made (new Transform[3]): each empty slot is an unassigned reference too.
						Array slots = (Array)value;
						for (int i = 0; i < slots.Length; i++)
							if ((Object)slots.GetValue(i) == null) slots.SetValue(Placeholder(ft.GetElementType(), f.Name + i, c.transform, depth + 1, chain), i);
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && value == null) f.SetValue(c, Activator.CreateInstance(ft));
					else if (typeof(Object).IsAssignableFrom(ft) && (Object)value == null && depth < PlaceholderDepth && !chain.Contains(ft))
					{
						Object p = Placeholder(ft, f.Name, c.transform, depth + 1, chain);
						if (p != null) f.SetValue(c, p);
					}
				}
				chain.RemoveAt(chain.Count - 1);
			}
		}

		static Object Placeholder(Type type, string name, Transform parent, int depth, List<Type> chain)
		{
			if (type.IsAbstract || type == typeof(Object)) return null;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name);
				go.transform.SetParent(parent, false);
				if (type == typeof(GameObject)) return go;
				Component c = type == typeof(Transform) ? go.transform : go.AddComponent(type);
				FillPlaceholders(go, depth, chain);
				return c;
			}
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}

		// ---- blank placeholder assets (prefabs, art in bundles) ----

		/// <summary>A blank placeholder asset described by a short text: one line naming an engine asset type
		/// (AudioClip, Texture2D) gives that asset; else the first line names the components of a GameObject,
		/// a line "field: components" puts components on the object in that serialized field ("path/field": a
		/// field of the object at that path; for a list or array: its first element, and each further line of
		/// that field the next; with no such field, on the child at that path; ^name in a path: the placeholder of that name of the nearest object above, moved there), "member=value" after a component sets that field or property of it
		/// (enabled=false; "member=@path": the object at that path under the root), "Type>field" is a component of its own for that field of the object's scripts, "+field" makes the object that field's value (a list's or array's next element) of the
		/// nearest script above it, and "inactive" on a line makes that object start inactive; a UIButtonMessage calls
		/// the nearest script on its path that has its functionName. The GameObject, its other references blank placeholders,
		/// is an asset outside the scene (no Awake or Update, not found, left by scene loads) until Instantiate
		/// copies it into the scene. Null when the bytes are no such text.</summary>
		internal static Object LoadPlaceholder(string name, byte[] bytes)
		{
			if (bytes.Length > 16384) return null;
			string[] lines = Encoding.UTF8.GetString(bytes).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			if (lines.Length == 0) return null;
			Type asset = lines.Length == 1 ? s_Engine.GetType("UnityEngine." + lines[0]) : null;
			if (asset != null && typeof(Object).IsAssignableFrom(asset) && asset != typeof(GameObject) && !typeof(Component).IsAssignableFrom(asset))
			{
				Object o = (Object)Activator.CreateInstance(asset, true);
				o.name = name;
				return o;
			}
			var parts = new List<(string Field, Type[] Types, bool Inactive, string[] Words)>();
			for (int i = 0; i < lines.Length; i++)
			{
				string[] field = i == 0 ? new[] { "", lines[0] } : lines[i].Split(':', 2);
				if (field.Length < 2) return null;
				string[] words = field[1].Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Type[] types = words.Where(w => w != "inactive" && !w.Contains('=') && w[0] != '+').Select(w => FindType(w.Split('>')[0])).ToArray();
				if (types.Contains(null)) return null;
				parts.Add((field[0].Trim(), types, words.Contains("inactive"), words));
			}
			s_Asset++;
			try
			{
				GameObject go = CreateSceneObject(name, parts[0].Types);
				go.m_ActiveSelf = !parts[0].Inactive;
				SetMembers(go, parts[0].Words, go);
				HashSet<FieldInfo> listed = new HashSet<FieldInfo>();
				foreach (var part in parts.Skip(1))
				{
					// "path/field": that field of a component of the object at path (the root for no path).
					FieldInfo f = null;
					int slash = part.Field.LastIndexOf('/');
					string fieldName = part.Field.Substring(slash + 1);
					GameObject holder = slash < 0 ? go : Child(go.transform, part.Field.Substring(0, slash));
					Component owner = holder.m_Components.FirstOrDefault(c => (f = c.GetType().GetField(fieldName, InstanceMembers & ~BindingFlags.DeclaredOnly)) != null);
					object value = owner == null ? null : f.GetValue(owner);
					IList list = value as IList;
					GameObject target = owner == null ? Child(go.transform, part.Field) : list != null || value == null ? new GameObject(fieldName) : value as GameObject ?? ((Component)value).gameObject;
					foreach (string word in part.Words.Where(w => w != "inactive" && !w.Contains('=') && w[0] != '+'))
					{
						// "Type>field": a component of its own for that field of the object's scripts.
						Type type = FindType(word.Split('>')[0]);
						Component added = word.Contains('>') ? target.AddComponent(type) : target.GetComponent(type) ?? target.AddComponent(type);
						if (word.Contains('>'))
							foreach (Component script in target.m_Components)
								script.GetType().GetField(word.Split('>')[1], InstanceMembers & ~BindingFlags.DeclaredOnly)?.SetValue(script, added);
					}
					if (owner != null && list == null && value == null)
					{
						// A reference with no placeholder (an abstract type): the new object's component of that type.
						target.transform.SetParent(holder.transform, false);
						f.SetValue(owner, f.FieldType == typeof(GameObject) ? target : (object)target.m_Components.FirstOrDefault(c => f.FieldType.IsInstanceOfType(c)));
					}
					if (list != null)
					{
						// A list or array field: the object is its next element.
						target.transform.SetParent(holder.transform, false);
						Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
						object item = element == typeof(GameObject) ? target : (object)target.GetComponent(element);
						if (!listed.Add(f) && f.FieldType.IsArray) { Array more = Array.CreateInstance(element, list.Count + 1); list.CopyTo(more, 0); more.SetValue(item, list.Count); f.SetValue(owner, more); }
						else if (f.FieldType.IsArray) { Array one = Array.CreateInstance(element, 1); one.SetValue(item, 0); f.SetValue(owner, one); }
						else list.Add(item);
					}
					target.m_ActiveSelf = !part.Inactive;
					FillPlaceholders(target, 1, new List<Type>());
					SetMembers(target, part.Words, go);
					foreach (string word in part.Words.Where(w => w[0] == '+'))
						Hand(target, word.Substring(1));
				}
				foreach (Component button in go.GetComponentsInChildren<Component>(true).Where(c => c.GetType().Name == "UIButtonMessage"))
					WireButton(button);
				// A prefab field's object (a list's row the script copies, as the scene's "Prefabs" hold them): an
				// asset of its own, out of the copies.
				foreach (Component c in go.GetComponentsInChildren<Component>(true).ToArray())
					foreach (FieldInfo f in Fields(c.GetType(), false))
						if (f.FieldType == typeof(GameObject) && f.Name.Contains("Prefab") && f.GetValue(c) is GameObject row && Under(row.transform, go.transform))
							row.transform.SetParent(null, false);
				return go;
			}
			finally { s_Asset--; }
		}

		static bool Under(Transform t, Transform root)
		{
			for (Transform p = t.parent; p != null; p = p.parent)
				if (p == root) return true;
			return false;
		}

		// "+field": the object is the value of that field (the next element of a list or array) of the
		// nearest script above it.
		static void Hand(GameObject go, string name)
		{
			for (Transform t = go.transform.parent; t != null; t = t.parent)
				foreach (Component owner in t.m_GameObject.m_Components)
				{
					FieldInfo f = owner.GetType().GetField(name, InstanceMembers & ~BindingFlags.DeclaredOnly);
					if (f == null) continue;
					Type ft = f.FieldType, element = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : ft;
					object item = element == typeof(GameObject) ? go : (object)go.m_Components.FirstOrDefault(c => element.IsInstanceOfType(c));
					if (element == ft) f.SetValue(owner, item);
					else if (!ft.IsArray) ((IList)f.GetValue(owner)).Add(item);
					else { Array old = (Array)f.GetValue(owner), more = Array.CreateInstance(element, old.Length + 1); old.CopyTo(more, 0); more.SetValue(item, old.Length); f.SetValue(owner, more); }
					return;
				}
		}

		// A button (NGUI's UIButtonMessage) without a target that takes its message is wired to the nearest
		// object up its path whose script has the method.
		static void WireButton(Component button)
		{
			FieldInfo target = button.GetType().GetField("target"), function = button.GetType().GetField("functionName");
			string method = (string)function.GetValue(button);
			GameObject old = (GameObject)target.GetValue(button);
			if (string.IsNullOrEmpty(method) || Receives(old, method)) return;
			// The blank placeholder the target got goes.
			if ((object)old != null && old.transform.parent == button.transform) { target.SetValue(button, null); Object.DestroyImmediate(old); }
			for (Transform t = button.transform; t != null; t = t.parent)
				if (Receives(t.m_GameObject, method)) { target.SetValue(button, t.m_GameObject); return; }
		}

		static bool Receives(GameObject go, string method)
		{
			return (object)go != null && !go.m_Destroyed && go.m_Components.Any(c => c is MonoBehaviour && Methods(c.GetType(), method).Length > 0);
		}

		// "member=value" words set a field or property of the component named before them ("member=@path":
		// the object at that path under the root).
		static void SetMembers(GameObject go, string[] words, GameObject root)
		{
			Component c = null;
			foreach (string word in words)
			{
				string[] kv = word.Split('=', 2);
				if (kv.Length == 1) { Type t = FindType(word); if (t != null) c = go.GetComponent(t); continue; }
				FieldInfo f = c.GetType().GetField(kv[0], InstanceMembers & ~BindingFlags.DeclaredOnly);
				PropertyInfo p = f == null ? c.GetType().GetProperty(kv[0]) : null;
				Type type = f != null ? f.FieldType : p.PropertyType;
				object value = kv[1][0] == '@' ? Child(root.transform, kv[1].Substring(1)) : Convert.ChangeType(kv[1], type, System.Globalization.CultureInfo.InvariantCulture);
				if (f != null) f.SetValue(c, value); else p.SetValue(c, value);
			}
		}

		static GameObject Child(Transform parent, string path)
		{
			foreach (string name in path.Split('/'))
			{
				Transform next = parent.Find(name.TrimStart('^'));
				// ^name: the placeholder of that name of the nearest object above, moved here (as in the scene table).
				for (Transform above = parent; next == null && name.StartsWith('^') && above != null; above = above.parent)
					if ((next = above.Find(name.Substring(1))) != null) next.SetParent(parent, false);
				if (next == null) (next = new GameObject(name).transform).SetParent(parent, false);
				parent = next;
			}
			return parent.m_GameObject;
		}

		// ---- messages ----

		// Methods of that name with at most one parameter, declared by the script's classes, most derived first.
		static MethodInfo[] Methods(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t.Assembly != s_Engine; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(InstanceMembers))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			return s_Methods[(type, name)] = list.ToArray();
		}

		internal static object CallMethod(MonoBehaviour target, string name, object value, bool hasValue, out bool found)
		{
			MethodInfo[] methods = Methods(target.GetType(), name);
			found = methods.Length > 0;
			if (!found) return null;
			MethodInfo method = null;
			if (hasValue && value != null)
				method = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			method = method ?? methods.FirstOrDefault(m => m.GetParameters().Length == 0) ?? methods[0];
			object[] args = null;
			ParameterInfo[] ps = method.GetParameters();
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { value ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		// A message: the method by name, started as a coroutine when it is one.
		static bool Send(MonoBehaviour target, string name, object value = null, bool hasValue = false)
		{
			object result = CallMethod(target, name, value, hasValue, out bool found);
			if (result is IEnumerator routine) StartCoroutine(target, routine, null);
			return found;
		}

		// Messages reach the scripts of active objects only.
		internal static bool SendMessage(GameObject go, string name, object value)
		{
			bool received = false;
			if (!go.activeInHierarchy) return false;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour b && !b.m_Destroyed) received |= Send(b, name, value, true);
			return received;
		}

		static void CallAll(string name)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_OnEnabled && b.m_Started && Methods(b.GetType(), name).Length > 0) Send(b, name);
		}

		static void RunStarts()
		{
			for (bool again = true; again; )
			{
				again = false;
				foreach (MonoBehaviour b in s_Behaviours.ToArray())
				{
					if (b.m_Destroyed || !b.m_OnEnabled || b.m_Started) continue;
					b.m_Started = again = true;
					Send(b, "Start");
				}
			}
		}

		// ---- scenes and quitting ----

		internal static AsyncOperation RequestLoad(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation { m_Level = name, m_Additive = additive };
			s_Loads.Add(op);
			return op;
		}

		internal static void RequestQuit() { QuitRequested = true; }

		// A load is ready (progress 0.9) a frame after it was asked for, and done when activation is allowed.
		static void ProcessLoads()
		{
			foreach (AsyncOperation op in s_Loads.ToArray())
			{
				if (op.m_Progress < 0.9f) op.m_Progress = 0.9f;
				if (!op.allowSceneActivation) continue;
				s_Loads.Remove(op);
				LoadScene(op.m_Level, op.m_Additive);
				op.m_Progress = 1f;
			}
		}

		static void LoadScene(string name, bool additive)
		{
			if (!additive)
				foreach (GameObject go in s_Objects.ToArray())
					if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroy) DestroyGameObject(go);
			if (!s_LevelIndex.TryGetValue(name, out int level)) s_LevelIndex[name] = level = s_LevelIndex.Count;
			s_Suppress++;
			try { SceneLoader?.Invoke(name); }
			catch (Exception e) { Debug.LogException(e); }
			finally { EndSuppress(); }
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.gameObject.activeInHierarchy) Send(b, "OnLevelWasLoaded", level, true);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine, m_Name = name };
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		// Runs the coroutine to its next yield; a yielded IEnumerator runs nested, a finished Coroutine goes on at once.
		static void Step(Coroutine co)
		{
			if (co.m_Running) return;
			co.m_Running = true;
			try
			{
				while (!co.m_Done)
				{
					IEnumerator top = co.m_Stack.Peek();
					bool more;
					try { more = top.MoveNext(); }
					catch (Exception e) { Debug.LogException(e); Finish(co); break; }
					if (co.m_Done) break;
					if (!more)
					{
						co.m_Stack.Pop();
						if (co.m_Stack.Count == 0) { Finish(co); break; }
						continue;
					}
					object wait = top.Current;
					if (wait is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
					if (wait is Coroutine c && c.m_Done) continue;
					co.m_Wait = wait;
					co.m_WaitFrame = Time.frameCount;
					co.m_WaitFixedStep = s_FixedSteps;
					if (wait is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
					break;
				}
			}
			finally { co.m_Running = false; }
		}

		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			foreach (Coroutine waiting in s_Coroutines.ToArray())
				if (waiting.m_Wait == co && !waiting.m_Done && !waiting.m_Owner.m_Destroyed && waiting.m_Owner.gameObject.activeInHierarchy) Step(waiting);
		}

		static bool ReadyAfterUpdate(Coroutine co)
		{
			object wait = co.m_Wait;
			if (wait is WaitForFixedUpdate || wait is WaitForEndOfFrame || Time.frameCount <= co.m_WaitFrame) return false;
			if (wait is WaitForSeconds) return Time.time + 1e-5f >= co.m_WaitUntil;
			if (wait is Coroutine c) return c.m_Done;
			if (wait is WWW www) return www.isDone;
			if (wait is AsyncOperation op) return op.isDone;
			return true;
		}

		static void ResumeCoroutines(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done || co.m_Running) continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { co.m_Done = true; continue; }
				if (ready(co)) Step(co);
			}
			s_Coroutines.RemoveAll(co => co.m_Done);
		}

		// key: null for all of the owner's, a name (coroutines started by name), an IEnumerator or a Coroutine.
		internal static void StopCoroutines(MonoBehaviour owner, object key)
		{
			foreach (Coroutine co in s_Coroutines)
				if (co.m_Owner == (object)owner && (key == null || key.Equals(co.m_Name) || key == co.m_Routine || key == co))
					co.m_Done = true;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
		{
			s_Invokes.Add(new Invocation { Owner = owner, Name = name, Time = Time.time + time, Repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			s_Invokes.RemoveAll(i => i.Owner == (object)owner && (name == null || i.Name == name));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			return s_Invokes.Exists(i => i.Owner == (object)owner && (name == null || i.Name == name));
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(inv) || inv.Time > Time.time + 1e-5f) continue;
				if (inv.Repeat < 0f) s_Invokes.Remove(inv);
				else inv.Time += inv.Repeat;
				if (inv.Owner.m_Destroyed) continue;
				CallMethod(inv.Owner, inv.Name, null, false, out bool found);
				if (!found) Debug.LogError("Trying to Invoke method: " + inv.Owner.GetType().Name + "." + inv.Name + " couldn't be called.");
			}
		}
	}
}
