using System;
using System.Collections.Generic;

/// <summary>
/// Reads a flat table: every child of the root element is one row of T, and each attribute sets
/// the row's property of the same name, in file order (some setters append, so order counts).
/// </summary>
public class InfoXmlDBHandler<T> : SmallXmlParser.IContentHandler
{
	public List<T> DataList = new List<T>();
	int m_Depth = 0;

	public void OnStartElement(string name, List<KeyValuePair<string, string>> attrs)
	{
		if (++m_Depth != 2) {
			return;
		}
		T row = (T)Activator.CreateInstance(typeof(T));
		foreach (KeyValuePair<string, string> attr in attrs) {
			ExtXmlDBHandler.SetProperty(row, attr.Key, attr.Value);
		}
		DataList.Add(row);
	}

	public void OnEndElement(string name)
	{
		--m_Depth;
	}
}
