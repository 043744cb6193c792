// Stand-in for the MiniJSON helper: JSON text to and from Hashtable (objects), ArrayList (arrays), double
// (numbers), string, bool and null. Parsing is handed to System.Text.Json; bad JSON decodes to null.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

public static class MiniJSON
{
	public static object jsonDecode(string json)
	{
		if (json == null) return null;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Walk(doc.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object Walk(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			Hashtable h = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Walk(p.Value);
			return h;
		case JsonValueKind.Array:
			ArrayList a = new ArrayList();
			foreach (JsonElement x in e.EnumerateArray()) a.Add(Walk(x));
			return a;
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.Number: return e.GetDouble();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}

	public static string jsonEncode(object json)
	{
		StringBuilder sb = new StringBuilder();
		Encode(json, sb);
		return sb.ToString();
	}

	static void Encode(object v, StringBuilder sb)
	{
		if (v == null) sb.Append("null");
		else if (v is string || v is char) EncodeString(v.ToString(), sb);
		else if (v is bool) sb.Append((bool)v ? "true" : "false");
		else if (v is IDictionary)
		{
			IDictionary d = (IDictionary)v;
			sb.Append('{');
			bool first = true;
			foreach (DictionaryEntry de in d)
			{
				if (!first) sb.Append(',');
				first = false;
				EncodeString(de.Key.ToString(), sb);
				sb.Append(':');
				Encode(de.Value, sb);
			}
			sb.Append('}');
		}
		else if (v is IList)
		{
			sb.Append('[');
			bool first = true;
			foreach (object x in (IList)v)
			{
				if (!first) sb.Append(',');
				first = false;
				Encode(x, sb);
			}
			sb.Append(']');
		}
		else if (v is Enum) EncodeString(v.ToString(), sb);
		else if (v is IFormattable) sb.Append(((IFormattable)v).ToString(null, CultureInfo.InvariantCulture));
		else EncodeString(v.ToString(), sb);
	}

	static void EncodeString(string s, StringBuilder sb)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
			case '"': sb.Append("\\\""); break;
			case '\\': sb.Append("\\\\"); break;
			case '\b': sb.Append("\\b"); break;
			case '\f': sb.Append("\\f"); break;
			case '\n': sb.Append("\\n"); break;
			case '\r': sb.Append("\\r"); break;
			case '\t': sb.Append("\\t"); break;
			default:
				if (c < 32 || c > 126) sb.Append("\\u").Append(((int)c).ToString("x4"));
				else sb.Append(c);
				break;
			}
		}
		sb.Append('"');
	}
}
