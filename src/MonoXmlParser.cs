using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

/// <summary>
/// Reads an XML table from Resources (a path without extension): every child of the root is one
/// row, and every child element of a row fills the field of the same name.
/// </summary>
public static class MonoXmlParser
{
	public static List<T> Read<T>(string _path) where T : new()
	{
		List<T> rows = new List<T>();
		UnityEngine.TextAsset asset = UnityEngine.Resources.Load(_path) as UnityEngine.TextAsset;
		if (asset == null)
		{
			UnityEngine.Debug.LogError("MonoXmlParser: no table at " + _path);
			return rows;
		}

		foreach (XElement row in XDocument.Parse(asset.text).Root.Elements())
		{
			// Boxed once so that the fields are set on the same instance, struct or class.
			object item = new T();
			foreach (XElement cell in row.Elements())
			{
				FieldInfo field = typeof(T).GetField(cell.Name.LocalName);
				if (field != null)
				{
					field.SetValue(item, System.Convert.ChangeType(cell.Value, field.FieldType, CultureInfo.InvariantCulture));
				}
			}
			rows.Add((T)item);
		}
		return rows;
	}
}
