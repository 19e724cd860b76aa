using System.Collections.Generic;

/// <summary>
/// Values by key, all kept as text so they save as plain lines.
/// </summary>
public class PropertyBag
{
	internal Dictionary<string, string> properties = new Dictionary<string, string>();

	public void AddProperty(string key, int value)
	{
		properties[key] = value.ToString();
	}

	public void AddProperty(string key, string value)
	{
		properties[key] = value;
	}

	public void GetProperty(string key, out int value)
	{
		string text;
		value = properties.TryGetValue(key, out text) ? int.Parse(text) : 0;
	}

	public void GetProperty(string key, out string value)
	{
		properties.TryGetValue(key, out value);
	}

	public bool ContainsProperty(string key)
	{
		return properties.ContainsKey(key);
	}
}
