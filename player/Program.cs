// The start: plays the Unity player's part for the game's code and no more. It makes the scenes the code
// loads (their root classes; the scenes themselves aren't in the sources, so the engine stand-in gives
// their serialized references blank placeholders), runs the engine stand-in's frame loop paced to real
// time until Application.Quit or for the seconds given, and stands in for the touch screen: a line
// "<object or component name> <message>" on standard input sends that message as the button wired to
// it would; "screen" prints the active objects with the texts of their labels, since nothing is drawn.
// Usage: player [seconds]
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Player
{
	const string FirstScene = "patch";

	// Each scene's root objects, one a class, named after it (Awake in this order at the end of the load).
	static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
	{
		{ FirstScene, new[] { "CSoundManager", "UpdatePatchManager" } },
		{ "loading", new[] { "Loading" } },
		{ "Login", new[] { "LoginManager" } },
		{ "main", new[] { "MenuMain", "SubSceneManager", "MsgBoxManager" } },
		{ "Battle", new[] { "BattleSceneManager", "BattlePlayManager", "BattleSkillManager", "CardPanelManager",
			"CommandPanelManager", "BattlePanelManager", "SWFPanelManager", "BackGroundPanelManager", "BackBarPanelManager",
			"SkillPanelManager", "BattleLogManager", "BattleAutoAIManager", "PopupPanelManager", "BattleSubSceneManager" } },
	};

	static readonly object Inactive = new object();

	// What the scenes set in their objects' serialized fields ("Class.field field ...", "Class.*" for all
	// its object fields): a value; With(classes): an object holding those components and the field's own
	// (for an array: one in each empty slot, or one when it has none); or Inactive: the object there
	// starts inactive (closed popups).
	static readonly Dictionary<string, object> SceneValues = new Dictionary<string, object>
	{
		{ "UpdatePatchManager.m_MsgBoxOption", Inactive },
		{ "Loading.m_arImageTipObjects", new With() },
		{ "Loading.m_arLoadLoginBackgroundImages", new With() },
		{ "LoginManager.m_IsOnline", true },
		{ "LoginManager.m_LoginBtns", new With("TweenAlpha") },
		{ "LoginManager.m_ScreenBtnObj", new With("UIButtonMessage") },
		{ "LoginManager.m_InputBox m_ErrorBox m_2BtnBox m_hubBtnBox m_MovieNoticeObj", Inactive },
		{ "MenuMain.background", new With("MainBackground", "UIDraggablePanel") },
		{ "MenuMain.pageObj", new With("MainPage") },
		{ "MenuMain.centerMenus", new With("MainMenus", "TweenPosition") },
		{ "MenuMain.gameContents", new With("MenuContents") },
		{ "MenuMain.m_MatchRankingPopup m_DailyEventPopup m_QuietDailyEventPopup m_NewuserRewardNoticePopup m_RankupRewardNoticePopup", Inactive },
		{ "MsgBoxManager.*", Inactive },
	};

	sealed class With
	{
		public readonly string[] Classes;
		public With(params string[] classes) { Classes = classes; }
	}

	const string Usage = "Player: type \"screen\" (what is shown) or \"<object or component> <message>\" (a tap)";
	static readonly Assembly Game = typeof(UILabel).Assembly;
	static readonly ConcurrentQueue<string> Input = new ConcurrentQueue<string>();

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

	static void LoadScene(string name)
	{
		Console.WriteLine("Player: scene " + name);
		string[] classes;
		if (!Scenes.TryGetValue(name, out classes))
		{
			Type subScene = SubSceneType(name);
			if (subScene == null) { Debug.LogError("Player: no scene named " + name); return; }
			classes = new[] { subScene.Name };
		}
		foreach (string cls in classes)
		{
			Type type = Game.GetType(cls);
			if (type == null) { Debug.LogError("Player: no class " + cls + " for scene " + name); continue; }
			Component c = PlayerLoop.CreateSceneObject(cls, type).GetComponent(type);
			const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (KeyValuePair<string, object> v in SceneValues)
			{
				if (!v.Key.StartsWith(cls + ".")) continue;
				string names = v.Key.Substring(cls.Length + 1);
				foreach (FieldInfo f in names == "*" ? type.GetFields(fields | BindingFlags.DeclaredOnly).Where(f => typeof(Object).IsAssignableFrom(f.FieldType)) : names.Split(' ').Select(n => type.GetField(n, fields)))
					SetField(c, f, v.Value);
			}
		}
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
			if (placeholder != null) Object.Destroy(placeholder);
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

	// A line of the touch screen, run on the loop thread.
	static void Tap(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 1 && words[0] == "screen") { PrintScreen(); return; }
		if (words.Length != 2) { Console.WriteLine(Usage); return; }
		GameObject target = Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(go => go.name == words[0])
			?? Object.FindObjectsOfType(typeof(Component)).Cast<Component>().FirstOrDefault(c => c.GetType().Name == words[0])?.gameObject;
		if (target == null) { Console.WriteLine("Player: no active object or component " + words[0]); return; }
		Console.WriteLine("Player: " + target.name + " <- " + words[1]);
		target.SendMessage(words[1], SendMessageOptions.RequireReceiver);
	}

	static void PrintScreen()
	{
		foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
			if (go.transform.parent == null) Print(go.transform, 0);
	}

	static void Print(Transform t, int depth)
	{
		if (!t.gameObject.activeSelf) return;
		UILabel label = t.GetComponent<UILabel>();
		Component[] components = t.GetComponents<Component>().Where(c => !(c is Transform)).ToArray();
		// The messages the buttons on this object would send it (its scripts' OnClick... methods).
		string[] taps = components.SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(m => m.Name.StartsWith("OnClick") && m.GetParameters().Length <= 1).Select(m => m.Name).Distinct().ToArray();
		Console.WriteLine(new string(' ', depth * 2) + t.name + (components.Length > 0 ? " [" + string.Join(", ", components.Select(c => c.GetType().Name)) + "]" : "")
			+ (label != null && label.enabled && label.text.Length > 0 ? " \"" + label.text + "\"" : "")
			+ (taps.Length > 0 ? " taps: " + string.Join(" ", taps) : ""));
		for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1);
	}
}
