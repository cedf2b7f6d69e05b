// Stand-in for the program's missing core framework.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Brivelin.CyCore.Export
{
	/// <summary>
	/// Writes a report's list to its export file: one line an item with the item's plain values
	/// (text and numbers) separated by semicolons, the lists that an item holds below it, indented; pictures among the
	/// report's variables are written beside its file.
	/// </summary>
	public class AECReportWriter
	{
		public AECReportWriter()
		{
		}

		public AECReportWriter(ReportData reportProps, bool oldVersion)
		{
			Props = reportProps;
			OldVersion = oldVersion;
		}

		/// <summary>The report's data.</summary>
		public virtual ReportData Props { get; set; }

		public bool OldVersion { get; private set; }

		/// <summary>Named values written at the head of the report.</summary>
		public System.Collections.Generic.Dictionary<string, object> ExportVariables { get; } = new System.Collections.Generic.Dictionary<string, object>();

		/// <summary>The items that <see cref="Write"/> writes.</summary>
		public virtual object genericExportList { get; set; }

		/// <summary>Makes sure the report has a file to go to, asking for one when it has none.</summary>
		public virtual bool GetExportFile()
		{
			ReportData data = Props as ReportData;
			if (data == null)
				return false;
			if (string.IsNullOrEmpty(data.FileName))
			{
				using (SaveFileDialog dialog = new SaveFileDialog())
				{
					dialog.Filter = "CSV (*.csv)|*.csv";
					if (dialog.ShowDialog() != DialogResult.OK)
						return false;
					data.FileName = dialog.FileName;
				}
			}
			return true;
		}

		/// <summary>Adds the project's data to the export variables: the active document's name and today's date.</summary>
		protected void CreateProjectData()
		{
			Document document = Brivelin.CyCore.Application.ActiveDocument;
			ExportVariables["ProjectName"] = document == null ? string.Empty : document.Name;
			ExportVariables["ProjectDate"] = DateTime.Today.ToString("d", System.Globalization.CultureInfo.CurrentCulture);
		}

		public ExportError Write()

		{
			return Write(ExportMode.Mode_Default);
		}

		public virtual ExportError Write(ExportMode exportMode)
		{
			ReportData data = Props as ReportData;
			bool toClipboard = exportMode == ExportMode.ExportToClipboard;
			if (data == null || (string.IsNullOrEmpty(data.FileName) && !toClipboard))
				return ExportError.CannotGetExportFile;
			StringWriter text = new StringWriter();
			int images = 0;
			foreach (System.Collections.Generic.KeyValuePair<string, object> variable in ExportVariables)
			{
				object value = variable.Value;
				// A picture is written beside the report's file (as PNG), the report names that file.
				if (value is System.Drawing.Image image && !string.IsNullOrEmpty(data.FileName))
				{
					value = Path.ChangeExtension(data.FileName, null) + "_" + ++images + ".png";
					image.Save((string)value, System.Drawing.Imaging.ImageFormat.Png);
				}
				text.WriteLine(variable.Key + ";" + Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) + ";");
			}
			WriteItems(text, genericExportList as IEnumerable, 0);
			if (!string.IsNullOrEmpty(data.FileName))
				File.WriteAllText(data.FileName, text.ToString(), Encoding.UTF8);
			if (toClipboard && text.ToString().Length > 0)
				Clipboard.SetText(text.ToString());
			return ExportError.NoError;
		}

		private static void WriteItems(TextWriter writer, IEnumerable items, int depth)
		{
			if (items == null)
				return;
			foreach (object item in items)
			{
				StringBuilder line = new StringBuilder(new string(' ', depth * 2));
				ArrayList lists = new ArrayList();
				foreach (MemberInfo member in item.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
				{
					object value;
					if (member is FieldInfo field)
						value = field.GetValue(item);
					else if (member is PropertyInfo property && property.GetIndexParameters().Length == 0 && property.CanRead)
						value = property.GetValue(item, null);
					else
						continue;
					if (value is string || (value != null && value.GetType().IsPrimitive))
						line.Append(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)).Append(';');
					else if (value is IEnumerable)
						lists.Add(value);
				}
				writer.WriteLine(line.ToString());
				foreach (IEnumerable list in lists)
					WriteItems(writer, list, depth + 1);
			}
		}
	}
}
