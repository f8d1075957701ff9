// The start: plays the Unity player's part for the game's code and no more. It makes the scenes the code
// loads from the scene table (Scenes*.cs: their root classes, what their serialized fields hold and the
// objects under them; the scenes themselves aren't in the sources, so the engine stand-in gives the rest
// blank placeholders), runs the engine stand-in's frame loop paced to real time until Application.Quit
// or for the seconds given, and stands in for the touch screen and the keyboard: a line
// "<object or component name>[#n] <message> [text]" on standard input sends that message as the button
// wired to it would (with the text as its one argument, as typed into the game's input); "screen" prints
// the active objects with the texts of their labels, since nothing is drawn.
// Usage: player [seconds]
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class UnityPlayer
{
	const string Usage = "Player: type \"screen\" (what is shown) or \"<object or component>[#n] <message> [text]\" (a tap, or typed text)";
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
	static readonly Assembly Game = typeof(UILabel).Assembly;
	static readonly ConcurrentQueue<string> Input = new ConcurrentQueue<string>();
	static readonly string[] Touches = { "OnClick", "OnPress", "OnDrag", "OnSelect", "OnInput" };

	public static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 0f;
		PlayerLoop.SceneLoader = LoadScene;
		new Thread(() => { for (string line; (line = Console.ReadLine()) != null; ) Input.Enqueue(line); }) { IsBackground = true }.Start();
		Console.WriteLine(Usage);
		Application.LoadLevel(FirstScene);
		int frames = seconds > 0f ? Mathf.CeilToInt(seconds / PlayerLoop.FrameTime) : int.MaxValue;
		PlayerLoop.RunUntil(() => { while (Input.TryDequeue(out string line)) Tap(line); return false; }, frames, true);
		Console.WriteLine(PlayerLoop.QuitRequested ? "== quit" : "== stopped after " + seconds + " s");
		return 0;
	}

	/// <summary>The engine's scene load (PlayerLoop.SceneLoader): the scene's root objects from the table, their
	/// values and layout; a sub-scene name gives the class SubSceneManager's own table names for it.</summary>
	public static void LoadScene(string name)
	{
		Console.WriteLine("Player: scene " + name);
		string[] classes;
		if (!Scenes.TryGetValue(name, out classes))
		{
			Type subScene = SubSceneType(name);
			if (subScene == null) { Debug.LogError("Player: no scene named " + name); return; }
			classes = new[] { subScene.Name };
		}
		List<Transform> roots = new List<Transform>();
		foreach (string cls in classes)
		{
			Type type = Game.GetType(cls);
			if (type == null) { Debug.LogError("Player: no class " + cls + " for scene " + name); continue; }
			Component c = PlayerLoop.CreateSceneObject(cls, type).GetComponent(type);
			roots.Add(c.transform);
			foreach (KeyValuePair<string, object> v in Parts<Dictionary<string, object>>("Values").SelectMany(d => d))
			{
				if (!v.Key.StartsWith(cls + ".")) continue;
				string names = v.Key.Substring(cls.Length + 1);
				foreach (FieldInfo f in names == "*" ? type.GetFields(Fields | BindingFlags.DeclaredOnly).Where(f => typeof(Object).IsAssignableFrom(f.FieldType)) : names.Split(' ').Select(n => type.GetField(n, Fields)))
					SetField(c, f, v.Value);
			}
		}
		foreach (string line in Parts<string[]>("Layout").SelectMany(l => l))
			if (roots.Exists(r => r.name == line.TrimStart('!').Split('/', ':')[0])) Add(roots, line);
		// A button (UIButton) has its collider, as a prefab's has: the game switches it off (isEnabled).
		foreach (UIButton button in roots.SelectMany(r => r.GetComponentsInChildren<UIButton>(true)))
			if (button.collider == null) button.gameObject.AddComponent<BoxCollider>();
		// A box's close button (MsgBoxYNBehaviour's, MsgBox2BtnBehaviour's m_CloseBtn) sends it OnClickCloseBtn, as their prefabs wire it.
		foreach (MonoBehaviour box in roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true)).Where(b => b is MsgBoxYNBehaviour || b is MsgBox2BtnBehaviour))
		{
			UIButtonMessage close = box is MsgBoxYNBehaviour yn ? yn.m_CloseBtn : ((MsgBox2BtnBehaviour)box).m_CloseBtn;
			if (close != null && string.IsNullOrEmpty(close.functionName)) { close.functionName = "OnClickCloseBtn"; close.target = box.gameObject; }
		}
		// Prefabs are assets, not live in the scene: their placeholders go under an inactive object.
		GameObject assets = null;
		foreach (Transform root in roots)
			foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>(true))
				foreach (FieldInfo field in script.GetType().GetFields(Fields))
					if (field.FieldType == typeof(GameObject) && field.Name.Contains("Prefab") && field.GetValue(script) != null)
					{
						if (assets == null) (assets = new GameObject("Prefabs")).SetActive(false);
						((GameObject)field.GetValue(script)).transform.parent = assets.transform;
					}
	}

	// Each area's file adds its own parts of the table: static fields of that type whose names end so.
	static IEnumerable<T> Parts<T>(string suffix)
	{
		return typeof(UnityPlayer).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
			.Where(f => f.FieldType == typeof(T) && f.Name.EndsWith(suffix)).Select(f => (T)f.GetValue(null));
	}

	static void SetField(Component owner, FieldInfo field, object value)
	{
		object old = field.GetValue(owner);
		if (value == Inactive) { (old as GameObject ?? (old as Component)?.gameObject)?.SetActive(false); return; }
		With with = value as With;
		if (with != null && field.FieldType.IsArray)
		{
			// Each empty slot (one when there are none) gets its object.
			Array slots = (Array)old;
			if (slots.Length == 0) slots = Array.CreateInstance(field.FieldType.GetElementType(), 1);
			for (int i = 0; i < slots.Length; i++)
				if (slots.GetValue(i) == null) slots.SetValue(ScenePart(owner, field.Name + i, field.FieldType.GetElementType(), with), i);
			value = slots;
		}
		else if (with != null)
		{
			GameObject placeholder = old as GameObject ?? (old as Component)?.gameObject;
			if (placeholder != null) Object.DestroyImmediate(placeholder);
			value = ScenePart(owner, field.Name, field.FieldType, with);
		}
		field.SetValue(owner, value);
	}

	static object ScenePart(Component owner, string name, Type type, With with)
	{
		List<Type> types = with.Classes.Select(cls => Game.GetType(cls)).ToList();
		if (type != typeof(GameObject) && !types.Contains(type)) types.Insert(0, type);
		GameObject go = PlayerLoop.CreateSceneObject(name, types.ToArray());
		go.transform.parent = owner.transform;
		// A button the class holds is wired to it.
		foreach (UIButtonMessage button in go.GetComponents<UIButtonMessage>())
		{
			if (button.target != null) Object.Destroy(button.target);
			button.target = owner.gameObject;
		}
		return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
	}

	// A layout line (see Scenes.cs): expands {a,b} and Name#n in one path element, then makes each object
	// on the way and puts the components on the last.
	static void Add(List<Transform> roots, string line)
	{
		string[] parts = line.Split(':');
		string[] names = parts[0].Trim().TrimStart('!').Split('/');
		for (int i = 0; i < names.Length; i++)
		{
			string[] alternatives = Expand(names[i]);
			if (alternatives.Length == 1 && alternatives[0] == names[i]) continue;
			foreach (string alternative in alternatives)
			{
				names[i] = alternative;
				Add(roots, (line[0] == '!' ? "!" : "") + string.Join("/", names) + (parts.Length > 1 ? ":" + parts[1] : ""));
			}
			return;
		}
		Transform root = roots.Find(r => r.name == names[0]), t = root;
		for (int i = 1; i < names.Length && names[i].Length > 0; i++)
		{
			Transform next = t.Find(names[i].TrimStart('^'));
			// ^name: the placeholder of that name of the nearest object above (the root's, furthest up) sits here in the scene.
			for (Transform above = t; next == null && names[i][0] == '^' && above != null; above = above.parent)
				if ((next = above.Find(names[i].Substring(1))) != null) next.parent = t;
			if (next == null) (next = new GameObject(names[i]).transform).parent = t;
			t = next;
		}
		bool script = false;
		Component c = null;
		List<KeyValuePair<Component, FieldInfo>> empty = new List<KeyValuePair<Component, FieldInfo>>();
		foreach (string word in parts.Length > 1 ? parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0])
		{
			if (word[0] == '+') { Append(t, word.Substring(1)); continue; }
			string[] list = word.Split('#', '>', '=');
			if (word[0] == '@')
			{
				// @field: this object, or its component of the field's type, is that field of the nearest script
				// that has it (its own, else its parents'), else of all its children's that have it.
				string name = word.Substring(1);
				MonoBehaviour[] holders = new MonoBehaviour[0];
				for (Transform p = t; p != null && holders.Length == 0; p = p.parent)
					holders = p.GetComponents<MonoBehaviour>().Where(m => m.GetType().GetField(name, Fields) != null).Take(1).ToArray();
				if (holders.Length == 0) holders = t.GetComponentsInChildren<MonoBehaviour>(true).Where(m => m.GetType().GetField(name, Fields) != null).ToArray();
				foreach (MonoBehaviour holder in holders)
				{
					FieldInfo target = holder.GetType().GetField(name, Fields);
					target.SetValue(holder, target.FieldType == typeof(GameObject) ? t.gameObject : (object)t.GetComponent(target.FieldType));
				}
				continue;
			}
			if (word.EndsWith("="))
			{
				// member= : a reference the scene leaves empty (after the placeholders below).
				empty.Add(new KeyValuePair<Component, FieldInfo>(c, c.GetType().GetField(list[0], Fields)));
				continue;
			}
			if (word.Contains('='))
			{
				// member=value: a field or property of the component named before it (member=@path: the object
				// at that path under the root, or its component of the member's type).
				FieldInfo field = c.GetType().GetField(list[0], Fields);
				PropertyInfo property = c.GetType().GetProperty(list[0]);
				Type type = field != null ? field.FieldType : property.PropertyType;
				Transform at = list[1].StartsWith("@") ? root.Find(list[1].Substring(1)) : null;
				object value = at != null ? (type == typeof(GameObject) ? at.gameObject : (object)at.GetComponent(type))
					: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? Named(type, list[1].Split('|')) : Value(list[1], type);
				// The blank placeholder the reference had goes.
				GameObject placeholder = at == null ? null : (field?.GetValue(c) as GameObject ?? (field?.GetValue(c) as Component)?.gameObject);
				if (placeholder != null && placeholder.transform.parent == c.transform) Object.Destroy(placeholder);
				if (field != null) field.SetValue(c, value); else property.SetValue(c, value);
				continue;
			}
			Type added = Game.GetType(list[0]) ?? typeof(BoxCollider).Assembly.GetType("UnityEngine." + list[0]);
			if (added == null) { Debug.LogError("Player: no component " + list[0] + " in layout line " + line); return; }
			c = word.Contains('>') && added != typeof(Transform) ? t.gameObject.AddComponent(added) : t.GetComponent(added) ?? t.gameObject.AddComponent(added);
			script |= !added.Name.StartsWith("UI") && !typeof(UITweener).IsAssignableFrom(added);
			// Type>field: a component of its own for that field of the object's scripts, or else of the nearest
			// object above with such a field (added to it for a list; Transform>field: the object itself).
			for (Transform up = t; word.Contains('>') && up != null; up = up.parent)
			{
				MonoBehaviour[] owners = up.GetComponents<MonoBehaviour>().Where(o => o.GetType().GetField(list[1], Fields) != null).ToArray();
				foreach (MonoBehaviour owner in owners)
				{
					FieldInfo field = owner.GetType().GetField(list[1], Fields);
					object value = field.FieldType == typeof(GameObject) || field.FieldType == typeof(List<GameObject>) ? c.gameObject : c;
					if (field.GetValue(owner) is IList items && !field.FieldType.IsArray) items.Add(value); else field.SetValue(owner, value);
				}
				if (owners.Length > 0) break;
			}
			if (!word.Contains('#')) continue;
			// CListTween#n: its list of n position tweens, waiting to be played.
			UITweener[] tweens = ((CListTween)c).TweenList = new UITweener[int.Parse(list[1])];
			for (int i = 0; i < tweens.Length; i++) (tweens[i] = t.gameObject.AddComponent<TweenPosition>()).enabled = false;
		}
		// As in a scene object, the game's scripts get blank placeholders for the references the scene
		// doesn't set (NGUI's widgets and tweens keep their optional ones empty).
		if (script) PlayerLoop.FillPlaceholders(t.gameObject);
		foreach (KeyValuePair<Component, FieldInfo> e in empty)
		{
			Object placeholder = e.Value.GetValue(e.Key) as Object;
			GameObject go = placeholder as GameObject ?? (placeholder as Component)?.gameObject;
			if (go != null && go.transform.parent == t) Object.DestroyImmediate(go);
			e.Value.SetValue(e.Key, null);
		}
		// A button calls the script on its way up that has its method, as the scene wires it.
		foreach (UIButtonMessage button in t.GetComponents<UIButtonMessage>())
			if (!string.IsNullOrEmpty(button.functionName) && !Receives(button.target, button.functionName))
				for (Transform p = t; p != null; p = p.parent)
					if (Receives(p.gameObject, button.functionName)) { button.target = p.gameObject; break; }
		if (line[0] == '!') t.gameObject.SetActive(false);
	}

	static bool Receives(GameObject go, string method)
	{
		return go != null && go.GetComponents<MonoBehaviour>().Any(c => Handlers(c).Any(m => m.Name == method));
	}

	// A component's methods a message reaches: its class's and its base classes' (private ones too), as SendMessage finds them.
	static IEnumerable<MethodInfo> Handlers(Component c)
	{
		for (Type t = c.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(Fields | BindingFlags.DeclaredOnly)) yield return m;
	}

	// member=a|b|c on a list member: its elements, made with their class's constructor, named so (an atlas's sprites).
	static IList Named(Type listType, string[] names)
	{
		IList list = (IList)Activator.CreateInstance(listType);
		Type element = listType.GetGenericArguments()[0];
		foreach (string name in names)
		{
			object item = Activator.CreateInstance(element);
			element.GetField("name").SetValue(item, name);
			list.Add(item);
		}
		return list;
	}

	// +field: the object is the next element of that list or array field of the nearest script above it
	// (or that field's value, for a single reference).
	static void Append(Transform t, string name)
	{
		for (Transform p = t.parent; p != null; p = p.parent)
			foreach (MonoBehaviour owner in p.GetComponents<MonoBehaviour>())
			{
				FieldInfo field = owner.GetType().GetField(name, Fields);
				if (field == null) continue;
				bool single = !field.FieldType.IsArray && !typeof(IList).IsAssignableFrom(field.FieldType);
				Type element = single ? field.FieldType : field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType.GetGenericArguments()[0];
				object item = element == typeof(GameObject) ? t.gameObject : (object)t.GetComponent(element);
				if (single) { field.SetValue(owner, item); return; }
				if (!field.FieldType.IsArray) { ((IList)field.GetValue(owner)).Add(item); return; }
				Array old = (Array)field.GetValue(owner), grown = Array.CreateInstance(element, old.Length + 1);
				old.CopyTo(grown, 0);
				grown.SetValue(item, old.Length);
				field.SetValue(owner, grown);
				return;
			}
		Debug.LogError("Player: no list " + name + " above " + t.name);
	}

	// A layout value: an enum member, a named value of the type (Color.white), a number or text; for an
	// array, its elements separated by commas.
	static object Value(string text, Type type)
	{
		if (type.IsArray)
		{
			string[] items = text.Split(',');
			Array array = Array.CreateInstance(type.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++) array.SetValue(Value(items[i], type.GetElementType()), i);
			return array;
		}
		if (type.IsEnum) return Enum.Parse(type, text);
		// A vector: x,y[,z[,w]] (a panel's clip range ...).
		if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4))
			return Activator.CreateInstance(type, text.Split(',').Select(v => (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray());
		PropertyInfo named = type.GetProperty(text, BindingFlags.Public | BindingFlags.Static);
		if (named != null && named.PropertyType == type) return named.GetValue(null);
		return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
	}

	static string[] Expand(string name)
	{
		int hash = name.IndexOf('#');
		if (hash > 0) { string[] numbered = new string[int.Parse(name.Substring(hash + 1))]; for (int i = 0; i < numbered.Length; i++) numbered[i] = name.Substring(0, hash) + i; return numbered; }
		int open = name.IndexOf('{');
		if (open < 0) return new[] { name };
		int close = name.IndexOf('}');
		return Array.ConvertAll(name.Substring(open + 1, close - open - 1).Split(','), a => name.Substring(0, open) + a + name.Substring(close + 1));
	}

	// An additive sub-scene: the class SubSceneManager's own table gives for that scene name.
	static Type SubSceneType(string name)
	{
		Type manager = Game.GetType("SubSceneManager");
		object instance = manager?.GetProperty("Instance").GetValue(null);
		if (instance == null) return null;
		IDictionary table = (IDictionary)manager.GetField("m_SubSceneDataDic", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(instance);
		foreach (object data in table.Values)
			if ((string)data.GetType().GetProperty("Name").GetValue(data) == name)
				return (Type)data.GetType().GetProperty("SubSceneType").GetValue(data);
		return null;
	}

	/// <summary>A line of the touch screen and keyboard, run on the loop thread: "screen", or
	/// "<object or component>[#n] <message> [text]" (the n-th of that name in screen's order, from 1).</summary>
	public static void Tap(string line)
	{
		string[] words = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 1 && words[0] == "screen") { PrintScreen(); return; }
		if (words.Length < 2) { Console.WriteLine(Usage); return; }
		// Typed text as typed, spaces too: all after the message and one space.
		string typed = Regex.Match(line, @"^\s*\S+\s+\S+ (.+)$").Groups[1].Value;
		if (typed.Length > 0 || words[1] == "OnInput") words = new[] { words[0], words[1], typed };
		GameObject target = Find(words[0]);
		if (target == null) { Console.WriteLine("Player: no active object or component " + words[0]); return; }
		// NGUI's camera touches only enabled colliders: a switched-off button takes no tap, nor does the
		// object it's wired to take its message.
		GameObject off = SwitchedOff(target, words[1]);
		if (off != null) { Console.WriteLine("Player: " + (off == target ? words[0] : off.name) + " is switched off"); return; }
		Console.WriteLine("Player: " + target.name + " <- " + words[1] + (words.Length > 2 ? " \"" + words[2] + "\"" : ""));
		if (words.Length == 2) { target.SendMessage(words[1], SendMessageOptions.RequireReceiver); return; }
		// Typed text (\n ends it, as the Enter key): the argument of the message's one parameter.
		string text = Regex.Unescape(words[2]);
		Type type = target.GetComponents<MonoBehaviour>().SelectMany(c => c.GetType().GetMethods(Fields))
			.Where(m => m.Name == words[1] && m.GetParameters().Length == 1).Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault() ?? typeof(string);
		// A drag's delta (OnDrag) is typed "x,y".
		float[] xy = type == typeof(Vector2) ? Array.ConvertAll(text.Split(','), v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)) : null;
		target.SendMessage(words[1], xy != null ? new Vector2(xy[0], xy[1]) : type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture), SendMessageOptions.RequireReceiver);
	}

	/// <summary>The active object of that name, or holding a component of that class: "name#n" the n-th in screen's order (from 1).</summary>
	public static GameObject Find(string name)
	{
		string[] parts = name.Split('#');
		int n = parts.Length > 1 && int.TryParse(parts[1], out int k) ? k : 1;
		return Shown().Where(go => go.name == parts[0] || go.GetComponents<Component>().Any(c => c.GetType().Name == parts[0])).Skip(n - 1).FirstOrDefault();
	}

	// For a touch's own message (NGUI sends it to the object touched): the object when its collider is off;
	// for another message, which buttons (UIButtonMessage) send it: such a button when all of them are off
	// or hidden.
	static GameObject SwitchedOff(GameObject target, string message)
	{
		if (Touches.Contains(message)) return target.collider != null && !target.collider.enabled ? target : null;
		GameObject[] buttons = Shown().Where(go => go.transform.parent == null).SelectMany(go => go.GetComponentsInChildren<UIButtonMessage>(true))
			.Where(b => b.target == target && b.functionName == message).Select(b => b.gameObject).ToArray();
		return buttons.All(go => !go.activeInHierarchy || go.collider != null && !go.collider.enabled) ? buttons.FirstOrDefault() : null;
	}

	// The active objects in screen's order: each root, then its children depth first.
	static IEnumerable<GameObject> Shown()
	{
		return Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(go => go.transform.parent == null).SelectMany(go => Shown(go.transform));
	}

	static IEnumerable<GameObject> Shown(Transform t)
	{
		if (!t.gameObject.activeSelf) yield break;
		yield return t.gameObject;
		for (int i = 0; i < t.childCount; i++)
			foreach (GameObject go in Shown(t.GetChild(i))) yield return go;
	}

	static void PrintScreen()
	{
		Dictionary<string, int> seen = new Dictionary<string, int>();
		List<GameObject> shown = Shown().ToList();
		HashSet<string> repeated = new HashSet<string>(shown.GroupBy(go => go.name).Where(g => g.Count() > 1).Select(g => g.Key));
		foreach (GameObject go in shown)
		{
			Transform t = go.transform;
			int depth = 0;
			for (Transform p = t.parent; p != null; p = p.parent) depth++;
			seen[go.name] = seen.TryGetValue(go.name, out int count) ? count + 1 : 1;
			UILabel label = t.GetComponent<UILabel>();
			Component[] components = t.GetComponents<Component>().Where(c => !(c is Transform)).ToArray();
			// The messages the buttons on this object would send it (its scripts' OnClick... methods).
			string[] taps = components.SelectMany(Handlers)
				.Where(m => m.Name.StartsWith("OnClick") && m.GetParameters().Length <= 1).Select(m => m.Name).Distinct().ToArray();
			Console.WriteLine(new string(' ', depth * 2) + go.name + (repeated.Contains(go.name) ? "#" + seen[go.name] : "")
				+ (components.Length > 0 ? " [" + string.Join(", ", components.Select(c => c.GetType().Name)) + "]" : "")
				+ (label != null && label.enabled && label.text.Length > 0 ? " \"" + label.text + "\"" : "")
				+ (taps.Length > 0 ? " taps: " + string.Join(" ", taps) : "") + (go.collider != null && !go.collider.enabled ? " (switched off)" : ""));
		}
	}
}
