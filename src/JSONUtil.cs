using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Writes a collection as one named JSON array, {"name":[1,2,3]}, and reads it back.
/// </summary>
public static class JSONUtil
{
	public static string CollectionToJsonString<T>(IEnumerable<T> values, string name)
	{
		StringBuilder sb = new StringBuilder("{\"" + name + "\":[");
		bool first = true;
		foreach (T value in values)
		{
			if (!first)
			{
				sb.Append(',');
			}
			sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			first = false;
		}
		return sb.Append("]}").ToString();
	}

	/// <summary>
	/// Throws FormatException when the text is not {"name":[...]}, and whatever parse throws on an
	/// element it cannot read.
	/// </summary>
	public static T[] JSONStringToArray<T>(string json, string name, Func<string, T> parse)
	{
		Match match = Regex.Match(json, "^\\s*\\{\\s*\"" + Regex.Escape(name) + "\"\\s*:\\s*\\[([^\\[\\]]*)\\]\\s*\\}\\s*$");
		if (!match.Success)
		{
			throw new FormatException("JSONUtil: text is not a JSON array named " + name);
		}
		string content = match.Groups[1].Value.Trim();
		if (content == string.Empty)
		{
			return new T[0];
		}
		string[] parts = content.Split(',');
		T[] result = new T[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			result[i] = parse(parts[i].Trim());
		}
		return result;
	}
}
