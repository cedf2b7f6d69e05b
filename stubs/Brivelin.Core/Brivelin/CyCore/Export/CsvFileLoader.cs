// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace Brivelin.CyCore.Export
{
	/// <summary>
	/// Reads a CSV file into a table: the first line names the columns, the fields are separated by
	/// ';' and may be quoted ("" for a quote inside); a row shorter than the header gets empty fields.
	/// </summary>
	public class CsvFileLoader
	{
		private readonly string path;

		public CsvFileLoader(string path)
		{
			this.path = path;
		}

		public DataTable Load()
		{
			var table = new DataTable(Path.GetFileNameWithoutExtension(path));
			string[] lines = File.ReadAllLines(path, Encoding.UTF8);
			if (lines.Length == 0)
				return table;
			List<string> header = Split(lines[0]);
			for (int i = 0; i < header.Count; i++)
				table.Columns.Add(header[i].Length > 0 && !table.Columns.Contains(header[i]) ? header[i] : "Column" + i);
			for (int l = 1; l < lines.Length; l++)
			{
				if (lines[l].Trim().Length == 0)
					continue;
				List<string> fields = Split(lines[l]);
				DataRow row = table.NewRow();
				for (int i = 0; i < table.Columns.Count; i++)
					row[i] = i < fields.Count ? fields[i] : string.Empty;
				table.Rows.Add(row);
			}
			return table;
		}

		private static List<string> Split(string line)
		{
			var fields = new List<string>();
			var field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
					{
						field.Append('"');
						i++;
					}
					else if (c == '"')
						quoted = false;
					else
						field.Append(c);
				}
				else if (c == '"')
					quoted = true;
				else if (c == ';')
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else
					field.Append(c);
			}
			fields.Add(field.ToString());
			return fields;
		}
	}
}
