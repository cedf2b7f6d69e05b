/*
 * Adds the GL and UGL series tables to the shared xmlDocument under rootNode. Both methods repeat
 * one pattern: create a detached Table element, set its series key and localized title, add 44
 * rows through AddRow, then append it as the last child of rootNode. FindEntry later matches the
 * series strings in its XPath query, so each must be unique across all tables the class builds, or
 * lookups of shared sizes return null. The order in which the builders are called sets the order
 * of the tables under rootNode.
 */
using System.Xml;

namespace FenviVan.MelvaTix.Sections
{
    internal partial class SectionTables
    {
        /// <summary>
        /// Depends on xmlDocument and rootNode being set before the call. rootNode must belong to
        /// xmlDocument, or AppendChild throws because the node comes from another document.
        /// </summary>
        private void AddGlTable()
        {
            XmlNode table = xmlDocument.CreateElement("Table");
            // GL and UGL differ only in series, title key and rows; swapping the series strings
            // would make FindEntry return entries of the other table.
            SetAttribute(table, "series", "GL");
            SetAttribute(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_GL"));
            // 44 AddRow calls fill the table while it is still outside the tree.
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            // Appended only once filled, after any tables already present.
            rootNode.AppendChild(table);
        }

        /// <summary>
        /// Same preconditions as AddGlTable; calling both adds two separate tables.
        /// </summary>
        private void AddUglTable()
        {
            XmlNode table = xmlDocument.CreateElement("Table");
            // XPath matching is exact, so a query for "GL" never reaches this "UGL" table.
            SetAttribute(table, "series", "UGL");
            SetAttribute(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_UGL"));
            // 44 rows, as in the GL table.
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            rootNode.AppendChild(table);
        }
    }
}
