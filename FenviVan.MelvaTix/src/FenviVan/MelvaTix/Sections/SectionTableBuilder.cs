/*
 * Adds six section tables to the XML document under construction, one method per series, by the
 * same steps as HeIpeSectionTables. Each method creates a Table element from xmlDocument, sets its
 * series and localized title through SetAttribute, makes a fixed number of AddRow calls, then
 * appends the table to rootNode. Tables sit under rootNode in the order the methods are called.
 * Each call adds a new table even if that series is already present.
 */
#region Using directives

using System.Xml;
using System.Diagnostics;  // Debug.assert
using System.Windows.Forms;

using Brivelin.CyUtil;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyAEC;
using Brivelin.CyGUI;
using Brivelin.CyNcStruct;
#endregion



namespace FenviVan.MelvaTix.Sections
{
    internal partial class SectionTableBuilder
    {

        /// <summary>
        /// Adds the 1/2 HEA table with 20 AddRow calls.
        /// </summary>
        private void AddHalfHeaTable()
        {
            System.Xml.XmlNode table;
            // The element is created by xmlDocument because AppendChild on rootNode throws
            // ArgumentException for a node from another XmlDocument.
            table = this.xmlDocument.CreateElement("Table");
            // The series text, slash and space included, is stored as the attribute value exactly
            // as written.
            this.SetAttribute(table, "series", "1/2 HEA");
            // Full qualification pins the lookup to the ResourceHelper of FenviVan.MelvaTix,
            // whatever the using directives bring in. The key is resolved each time the table is
            // built.
            this.SetAttribute(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfHEA"));
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            // Appended last, so an AddRow call that throws leaves no half-built table under
            // rootNode.
            this.rootNode.AppendChild(table);
        }
        /// <summary>
        /// Adds the 1/2 HEB table with 20 AddRow calls, by the same steps as AddHalfHeaTable.
        /// </summary>
        private void AddHalfHebTable()
        {
            System.Xml.XmlNode table;
            table = this.xmlDocument.CreateElement("Table");
            this.SetAttribute(table, "series", "1/2 HEB");
            this.SetAttribute(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfHEB"));
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.rootNode.AppendChild(table);
        }
        /// <summary>
        /// Adds the 1/2 HEM table, also with 20 AddRow calls.
        /// </summary>
        private void AddHalfHemTable()
        {
            System.Xml.XmlNode table;
            table = this.xmlDocument.CreateElement("Table");
            this.SetAttribute(table, "series", "1/2 HEM");
            this.SetAttribute(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfHEM"));
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.rootNode.AppendChild(table);
        }
        /// <summary>
        /// Adds the U table with 24 AddRow calls, as many as the HEA, HEB and HEM tables of
        /// HeIpeSectionTables.
        /// </summary>
        private void AddUTable()
        {
            System.Xml.XmlNode table;
            table = this.xmlDocument.CreateElement("Table");
            this.SetAttribute(table, "series", "U");
            this.SetAttribute(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_U"));
            // The AddRow calls run in the order written, so a new row belongs at its place in this
            // run, not at the end of the method.
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.rootNode.AppendChild(table);
        }
        /// <summary>
        /// Adds the T table with 10 AddRow calls.
        /// </summary>
        private void AddTTable()
        {
            System.Xml.XmlNode table;
            table = this.xmlDocument.CreateElement("Table");
            this.SetAttribute(table, "series", "T");
            this.SetAttribute(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_T"));
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.rootNode.AppendChild(table);
        }
        /// <summary>
        /// Adds the Z table with 9 AddRow calls, the shortest of the six.
        /// </summary>
        private void AddZTable()
        {
            System.Xml.XmlNode table;
            table = this.xmlDocument.CreateElement("Table");
            this.SetAttribute(table, "series", "Z");
            this.SetAttribute(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_Z"));
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.AddRow(table, "");
            this.rootNode.AppendChild(table);
        }
    }
}
