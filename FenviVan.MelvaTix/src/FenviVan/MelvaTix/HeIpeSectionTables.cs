/*
 * Builds five section tables into an XML document, one method per series. Each method creates a
 * Table element from the shared xmlDocument, sets its series and localized title attributes
 * through SetAttribute, makes a fixed run of AddRow calls, and appends the table to rootNode. The
 * methods share only xmlDocument and rootNode, so both must be set before any of them is called.
 * Each call adds one more Table child, so the tables sit under rootNode in the order the methods
 * are called. Calling a method twice adds a second table with the same series.
 */
namespace FenviVan.MelvaTix {
    using Brivelin.CyUtil;
    using System.Windows.Forms;

    internal partial class HeIpeSectionTables {
        /// <summary>
        /// Adds the HEA table with 24 AddRow calls, run in the order written below.
        /// </summary>
        private void AddHeaTable() {
            // The element must come from the same XmlDocument that owns rootNode, because
            // System.Xml's AppendChild rejects a node created by another document.
            System.Xml.XmlNode el = this.xmlDocument.CreateElement("Table");
            this.SetAttribute(el, "series", "HEA");
            // The title is looked up by resource key when the table is built, so it follows the
            // resource strings loaded at that moment; the series attribute stays fixed text.
            this.SetAttribute(el, "title", ResourceHelper.GetString("strSectional_HEA"));
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            // The table is attached only after all rows are in, so if an AddRow call throws, no
            // partial table reaches rootNode.
            this.rootNode.AppendChild(el);
        }

        /// <summary>
        /// Adds the HEB table with 24 AddRow calls, by the same steps as the HEA table.
        /// </summary>
        private void AddHebTable() {
            System.Xml.XmlNode el = this.xmlDocument.CreateElement("Table");
            this.SetAttribute(el, "series", "HEB");
            this.SetAttribute(el, "title", ResourceHelper.GetString("strSectional_HEB"));
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.rootNode.AppendChild(el);
        }

        /// <summary>
        /// Adds the HEM table with 24 AddRow calls, by the same steps.
        /// </summary>
        private void AddHemTable() {
            System.Xml.XmlNode el = this.xmlDocument.CreateElement("Table");
            this.SetAttribute(el, "series", "HEM");
            this.SetAttribute(el, "title", ResourceHelper.GetString("strSectional_HEM"));
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.rootNode.AppendChild(el);
        }

        /// <summary>
        /// Adds the 1/2 IPE table with 15 AddRow calls, fewer than the HE tables.
        /// </summary>
        private void AddHalfIpeTable() {
            System.Xml.XmlNode el = this.xmlDocument.CreateElement("Table");
            this.SetAttribute(el, "series", "1/2 IPE");
            this.SetAttribute(el, "title", ResourceHelper.GetString("strSectional_halfIPE"));
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.rootNode.AppendChild(el);
        }

        /// <summary>
        /// Adds the 1/2 IPEo table with 14 AddRow calls, again appended last.
        /// </summary>
        private void AddHalfIpeoTable() {
            System.Xml.XmlNode el = this.xmlDocument.CreateElement("Table");
            this.SetAttribute(el, "series", "1/2 IPEo");
            this.SetAttribute(el, "title", ResourceHelper.GetString("strSectional_halfIPEo"));
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.AddRow(el, "");
            this.rootNode.AppendChild(el);
        }
    }
}
