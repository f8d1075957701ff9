// Stands in for NGUI 2.x NGUITools: adding children from prefabs, widget colliders, color tags,
// finding components, and saving/loading files under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

static public class NGUITools
{
	/// <summary>
	/// Whether files can be read and written (only a web player can't).
	/// </summary>
	static public bool fileAccess { get { return true; } }

	/// <summary>
	/// A copy of the prefab, as a child of the parent, at its origin, unrotated, unscaled.
	/// </summary>
	static public GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// Gives the object a box collider around the widgets under it.
	/// </summary>
	static public BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		BoxCollider box = go.GetComponent<Collider>() as BoxCollider;
		if (box == null)
		{
			Collider col = go.GetComponent<Collider>();
			if (col != null) UnityEngine.Object.DestroyImmediate(col);
			box = go.AddComponent<BoxCollider>();
		}
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}

	/// <summary>
	/// The color as a tag's RRGGBB.
	/// </summary>
	static public string EncodeColor(Color c)
	{
		Color32 c32 = c;
		return string.Format("{0:X2}{1:X2}{2:X2}", c32.r, c32.g, c32.b);
	}

	/// <summary>
	/// Keeps '[' in the text from starting a color tag.
	/// </summary>
	static public string EscapeSymbols(string text)
	{
		return text == null ? null : text.Replace("[", "[\u200B");
	}

	/// <summary>
	/// The text without its color tags ([RRGGBB] and [-]).
	/// </summary>
	static public string StripSymbols(string text)
	{
		if (text == null) return null;
		for (int i = 0; i < text.Length; )
		{
			int length = SymbolLength(text, i);
			if (length > 0) text = text.Remove(i, length);
			else ++i;
		}
		return text;
	}

	static int SymbolLength(string text, int i)
	{
		if (text[i] != '[') return 0;
		if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']') return 3;
		if (i + 7 >= text.Length || text[i + 7] != ']') return 0;
		for (int k = i + 1; k < i + 7; ++k)
			if (!Uri.IsHexDigit(text[k])) return 0;
		return 8;
	}

	/// <summary>
	/// Every component of the type on an active object.
	/// </summary>
	static public T[] FindActive<T>() where T : Component
	{
		List<T> list = new List<T>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(T)))
		{
			T c = (T)o;
			if (c.gameObject.activeInHierarchy) list.Add(c);
		}
		return list.ToArray();
	}

	/// <summary>
	/// The component on the object or on the nearest of its parents that has one.
	/// </summary>
	static public T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>
	/// The bytes of the file in Application.persistentDataPath, or null when there is none.
	/// </summary>
	static public byte[] Load(string fileName)
	{
		string path = Application.persistentDataPath + "/" + fileName;
		return File.Exists(path) ? File.ReadAllBytes(path) : null;
	}

	/// <summary>
	/// Writes the bytes to the file in Application.persistentDataPath (null bytes delete it). When
	/// that fails (no room...), onError is called and false returned.
	/// </summary>
	static public bool Save(string fileName, byte[] bytes, Action onError = null)
	{
		string path = Application.persistentDataPath + "/" + fileName;
		try
		{
			if (bytes == null) File.Delete(path);
			else File.WriteAllBytes(path, bytes);
			return true;
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
			if (onError != null) onError();
			return false;
		}
	}
}
