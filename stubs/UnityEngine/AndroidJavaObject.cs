// Stands in for UnityEngine.AndroidJavaObject / AndroidJavaClass, the bridge to Android's Java side.
// There is no Java side here: calls do nothing and return the type's default; a Java object asked
// for (the current activity, ...) is another such blank bridge object.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) {}
		public void Call(string methodName, params object[] args) {}
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Blank<ReturnType>(); }
		public void CallStatic(string methodName, params object[] args) {}
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Blank<ReturnType>(); }
		public FieldType GetStatic<FieldType>(string fieldName) { return Blank<FieldType>(); }
		public void Dispose() {}

		static T Blank<T>()
		{
			if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass("");
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("");
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) {}
	}
}
