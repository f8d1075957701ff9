// A fresh game for each test, as a new run of the program has it: the engine stand-in's loop reset
// (every object destroyed), every plain Singleton<T> manager made anew, and the login hub's client
// state (who is signed in) forgotten.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class TestGame
{
	static readonly Type[] Singletons = typeof(Inventory).Assembly.GetTypes()
		.Where(t => !t.IsAbstract && !t.ContainsGenericParameters && t.BaseType != null && t.BaseType.IsGenericType
			&& t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>)).ToArray();

	public static void Reset()
	{
		PlayerLoop.Reset();
		foreach (Type t in Singletons)
			t.BaseType.GetProperty("Instance").GetSetMethod(true).Invoke(null, new[] { Activator.CreateInstance(t, true) });
		typeof(DRATADEXHub2Plugin.HubManager).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}
}
