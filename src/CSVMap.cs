using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads a comma-separated table from Resources into objects of one type. The first line names
/// the fields; every later line, the empty one after the final newline included, gives one object.
/// </summary>
public class CSVMap
{
	Type rowType;

	public CSVMap(Type rowType)
	{
		this.rowType = rowType;
	}

	public ArrayList loadCsvFromFile(string name)
	{
		string[] lines = Resources.Load<TextAsset>(name).text.Replace("\r", "").Split('\n');
		string[] header = lines[0].Split(',');

		ArrayList rows = new ArrayList();
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = lines[i].Split(',');
			object row = Activator.CreateInstance(rowType);

			for (int j = 0; j < header.Length && j < cells.Length; j++)
			{
				if (cells[j] == string.Empty)
					continue;

				FieldInfo field = rowType.GetField(header[j]);
				field.SetValue(row, ParseCell(field.FieldType, cells[j]));
			}
			rows.Add(row);
		}
		return rows;
	}

	static object ParseCell(Type type, string cell)
	{
		if (type == typeof(int))
			return int.Parse(cell);
		if (type == typeof(string[]))
			return cell.Split(';');
		if (type == typeof(int[]))
			return Array.ConvertAll(cell.Split(';'), int.Parse);
		if (type.IsEnum)
			return Enum.Parse(type, cell);
		return cell;
	}
}
