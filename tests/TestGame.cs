// A fresh game for each test, as a new run of the program has it: the engine stand-in's loop reset
// (every object destroyed), every plain Singleton<T> manager and the login hub's client state made anew.
using System;
using System.Linq;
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
		// The login hub's client state (who is signed in) is made anew too.
		typeof(DRATADEXHub2Plugin.HubManager).GetField("s_Instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
	}
}
