using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Reads a tree: each element becomes an object of the class named by its tag, attributes set its
/// properties, and it goes into its parent's property named by the tag (added when that property
/// is a list, made on first use; set otherwise). Children of a TagHeadList go to HeadDataList.
/// Data is the root.
/// </summary>
public class ExtXmlDBHandler : SmallXmlParser.IContentHandler
{
	public object Data { get; private set; }
	Stack<object> m_Parents = new Stack<object>();

	public void OnStartElement(string name, List<KeyValuePair<string, string>> attrs)
	{
		object node = Activator.CreateInstance(Type.GetType(name, true));
		foreach (KeyValuePair<string, string> attr in attrs) {
			SetProperty(node, attr.Key, attr.Value);
		}

		if (m_Parents.Count == 0) {
			Data = node;
		} else if (m_Parents.Peek() is TagHeadList) {
			((TagHeadList)m_Parents.Peek()).HeadDataList.Add((ScenarioMatch)node);
		} else {
			object parent = m_Parents.Peek();
			PropertyInfo prop = parent.GetType().GetProperty(name);
			if (typeof(IList).IsAssignableFrom(prop.PropertyType)) {
				IList list = (IList)prop.GetValue(parent, null);
				if (list == null) {
					list = (IList)Activator.CreateInstance(prop.PropertyType);
					prop.SetValue(parent, list, null);
				}
				list.Add(node);
			} else {
				prop.SetValue(parent, node, null);
			}
		}
		m_Parents.Push(node);
	}

	public void OnEndElement(string name)
	{
		m_Parents.Pop();
	}

	/// <summary>
	/// Sets the property called name from its text: enums by name or number, the rest through
	/// Convert with the invariant culture.
	/// </summary>
	public static void SetProperty(object obj, string name, string value)
	{
		PropertyInfo prop = obj.GetType().GetProperty(name);
		Type type = prop.PropertyType;
		prop.SetValue(obj, type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture), null);
	}
}
