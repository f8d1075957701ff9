using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// SAX-like reading over System.Xml: the handler hears each element's start, with its attributes
/// in file order, and its end. Text between tags is not reported; the tables carry every field in
/// attributes.
/// </summary>
public class SmallXmlParser
{
	public interface IContentHandler
	{
		void OnStartElement(string name, List<KeyValuePair<string, string>> attrs);
		void OnEndElement(string name);
	}

	public void Parse(TextReader input, IContentHandler handler)
	{
		using (XmlReader reader = XmlReader.Create(input, new XmlReaderSettings { IgnoreComments = true, IgnoreWhitespace = true })) {
			while (reader.Read()) {
				if (reader.NodeType == XmlNodeType.Element) {
					string name = reader.Name;
					bool isEmpty = reader.IsEmptyElement;
					List<KeyValuePair<string, string>> attrs = new List<KeyValuePair<string, string>>();
					while (reader.MoveToNextAttribute()) {
						attrs.Add(new KeyValuePair<string, string>(reader.Name, reader.Value));
					}
					handler.OnStartElement(name, attrs);
					if (isEmpty) {
						handler.OnEndElement(name);
					}
				} else if (reader.NodeType == XmlNodeType.EndElement) {
					handler.OnEndElement(reader.Name);
				}
			}
		}
	}
}
