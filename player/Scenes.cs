// The scene table: each scene's root objects (one a class, named after it; Awake in this order at the
// end of the load) and, in each area's file (Scenes.<Area>.cs), what the scene holds:
// - "<Area>Values": what the scenes set in their objects' serialized fields ("Class.field field ...",
//   "Class.*" for all its object fields): a value; With(classes): an object holding those components and
//   the field's own (for an array: one in each empty slot, or one when it has none); or Inactive: the
//   object there starts inactive (closed popups).
// - "<Area>Layout": the objects under the root objects and their placeholders, as the code finds them,
//   a line each, "Root/path: components". In a path Name#n is Name0 .. Name{n-1}, {a,b} both, ^name
//   the placeholder of that name of the nearest object above moved there, !path an object that starts
//   inactive; after a component, member=value sets it (an array or a vector: a,b,c; a named value of its type:
//   white; @path: the object at that path under the root, or its component of the member's type; a|b
//   on a list: elements so named), member= leaves that reference empty, Type>field is a component of
//   its own for that field of the object's (or else the nearest object above's) scripts (added to a
//   list field; Transform>field: the object itself), CListTween#n has n tweens; +field makes the object
//   the next element of that list or array field of the nearest script above it (or its value, for a
//   single reference); @field makes it (or its component of the field's type) that field of the nearest
//   script holding one (its own, else its parents', else all its children's). Lines apply in order,
//   after the values, when their root is loaded. A UIButtonMessage calls the nearest script on its path
//   that has its functionName; an object with a UIButton gets its BoxCollider (no line needs one).
// A sub-scene's root is the class SubSceneManager's table names for it. Prefab fields' objects are
// moved under an inactive "Prefabs" object (assets, not live in the scene).
using System.Collections.Generic;

public static partial class UnityPlayer
{
	const string FirstScene = "patch";

	static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
	{
		{ FirstScene, new[] { "CSoundManager", "UpdatePatchManager" } },
		{ "loading", new[] { "Loading" } },
		{ "Login", new[] { "LoginManager" } },
		{ "main", new[] { "MenuMain", "SubSceneManager", "MsgBoxManager" } },
		// The auto play's manager starts first: the kept choice is in force when the battle sets up (its state
		// machine starts in BattleSceneManager.Start).
		{ "Battle", new[] { "BattleAutoAIManager", "BattleSceneManager", "BattlePlayManager", "BattleSkillManager",
			"CardPanelManager", "CommandPanelManager", "BattlePanelManager", "SWFPanelManager", "BackGroundPanelManager",
			"BackBarPanelManager", "SkillPanelManager", "BattleLogManager", "PopupPanelManager", "BattleSubSceneManager" } },
	};

	// A property: the area files' tables may be made before this file's static fields.
	static object Inactive { get { return Marks.Inactive; } }
	static class Marks { public static readonly object Inactive = new object(); }

	sealed class With
	{
		public readonly string[] Classes;
		public With(params string[] classes) { Classes = classes; }
	}

	// The start's scenes: patch, loading, login.
	static readonly Dictionary<string, object> StartValues = new Dictionary<string, object>
	{
		{ "UpdatePatchManager.m_MsgBoxOption", Inactive },
		{ "Loading.m_arImageTipObjects", new With() },
		{ "Loading.m_arLoadLoginBackgroundImages", new With() },
		{ "LoginManager.m_IsOnline", true },
		{ "LoginManager.m_LoginBtns", new With("TweenAlpha") },
		{ "LoginManager.m_ScreenBtnObj", new With("UIButtonMessage") },
		{ "LoginManager.m_InputBox m_ErrorBox m_2BtnBox m_hubBtnBox m_MovieNoticeObj", Inactive },
	};

	// The login's touch screen taps OnClickScreen, or OnClickGuest once the game routes it so (LoginManager.EnableLoginBtn).
	static readonly string[] StartLayout = { "LoginManager/m_ScreenBtnObj: UIButtonMessage functionName=OnClickScreen" };
}
