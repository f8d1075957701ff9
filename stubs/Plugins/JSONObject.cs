// Stands in for the JSONObject library (a Unity JSON class): parses JSON text into a tree of
// JSONObject (objects, lists, strings, numbers, bools, null), reads and adds fields, and prints
// the tree back as JSON text. The parsing and printing are done by System.Text.Json.
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	/// <summary>
	/// The values (JSONObject) of an OBJECT or ARRAY, in order. For an OBJECT, keys holds their names.
	/// </summary>
	public ArrayList list;
	public ArrayList keys;
	public string str;
	public double n;
	private bool b;

	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.OBJECT || t == Type.ARRAY)
			list = new ArrayList();
		if (t == Type.OBJECT)
			keys = new ArrayList();
	}

	/// <summary>
	/// Text that is not JSON gives a NULL object, as the library does.
	/// </summary>
	public JSONObject(string str)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(str))
				Read(doc.RootElement);
		}
		catch (JsonException)
		{
			type = Type.NULL;
		}
	}

	private JSONObject(JsonElement e)
	{
		Read(e);
	}

	private void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			type = Type.OBJECT;
			list = new ArrayList();
			keys = new ArrayList();
			foreach (JsonProperty p in e.EnumerateObject())
			{
				keys.Add(p.Name);
				list.Add(new JSONObject(p.Value));
			}
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			list = new ArrayList();
			foreach (JsonElement v in e.EnumerateArray())
				list.Add(new JSONObject(v));
			break;
		case JsonValueKind.String:
			type = Type.STRING;
			str = e.GetString();
			break;
		case JsonValueKind.Number:
			type = Type.NUMBER;
			n = e.GetDouble();
			break;
		case JsonValueKind.True:
		case JsonValueKind.False:
			type = Type.BOOL;
			b = e.GetBoolean();
			break;
		default:
			type = Type.NULL;
			break;
		}
	}

	/// <summary>
	/// The value of the named field, or null when this is not an object or has no such field.
	/// </summary>
	public JSONObject GetField(string name)
	{
		if (type != Type.OBJECT)
			return null;
		int index = keys.IndexOf(name);
		return index < 0 ? null : (JSONObject)list[index];
	}

	public void AddField(string name, int val)
	{
		JSONObject number = new JSONObject(Type.NUMBER);
		number.n = val;
		keys.Add(name);
		list.Add(number);
	}

	/// <summary>
	/// A login hub reply is a success when its error_code is 0.
	/// </summary>
	public bool IsErrorCodeSuccess()
	{
		JSONObject errorCode = GetField("error_code");
		return errorCode != null && errorCode.type == Type.NUMBER && errorCode.n == 0;
	}

	public override string ToString()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
				Write(writer);
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	private void Write(Utf8JsonWriter writer)
	{
		switch (type)
		{
		case Type.OBJECT:
			writer.WriteStartObject();
			for (int i = 0; i < list.Count; i++)
			{
				writer.WritePropertyName((string)keys[i]);
				((JSONObject)list[i]).Write(writer);
			}
			writer.WriteEndObject();
			break;
		case Type.ARRAY:
			writer.WriteStartArray();
			foreach (JSONObject value in list)
				value.Write(writer);
			writer.WriteEndArray();
			break;
		case Type.STRING:
			writer.WriteStringValue(str);
			break;
		case Type.NUMBER:
			writer.WriteNumberValue(n);
			break;
		case Type.BOOL:
			writer.WriteBooleanValue(b);
			break;
		default:
			writer.WriteNullValue();
			break;
		}
	}
}
