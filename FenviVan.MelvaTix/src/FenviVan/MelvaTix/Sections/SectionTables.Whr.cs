/*
 * Adds the series "wHR" table to the shared xmlDocument in the same way as the other SectionTables
 * builders. A detached Table element gets its series and a ResourceHelper title, receives 90
 * AddRow calls and is appended to rootNode last.
 */
using System.Xml;
using FenviVan.MelvaTix;

namespace FenviVan.MelvaTix.Sections
{
	internal partial class SectionTables
	{
		/// <summary>
		/// Needs xmlDocument and rootNode set. FindEntry reaches this table through series "wHR",
		/// and a second call would add a duplicate that makes matching sizes ambiguous, giving
		/// null.
		/// </summary>
		private void AppendSectionalWhrTable()
		{
			XmlNode newChild = xmlDocument.CreateElement("Table");
			// The series string must match what callers pass to FindEntry exactly, since XPath
			// compares attribute values case-sensitively.
			SetAttribute(newChild, "series", "wHR");
			SetAttribute(newChild, "title", ResourceHelper.GetString("strSectional_wHR"));
			// 90 rows, two fewer than the kHQ and kHR tables.
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			AddRow(newChild, "");
			// Appending after the rows means the table enters rootNode complete, as its last
			// child.
			rootNode.AppendChild(newChild);
		}
	}
}
