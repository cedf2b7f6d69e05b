/*
 * Builds one table element in the shared xmlDocument, with series "kHQ", and hangs it under
 * rootNode; both fields are shared by the SectionTables partials. The element is created detached
 * and tagged with its series and a title from ResourceHelper. It then gets 92 AddRow calls and
 * only after that is appended, so the table joins rootNode once its rows are in place. FindEntry
 * in the lookup part later reaches it by matching the series attribute in an XPath query.
 */
using System.Xml;
using FenviVan.MelvaTix;

namespace FenviVan.MelvaTix.Sections
{
    partial class SectionTables
    {
        /// <summary>
        /// Needs xmlDocument and rootNode set, since both are dereferenced here. A second call adds
        /// another table with the same series, and FindEntry then returns null for any size found
        /// in both, because it rejects more than one match.
        /// </summary>
        void AddKhqTable()
        {
            XmlNode node;
            // CreateElement gives a node owned by xmlDocument but outside its tree. AppendChild
            // accepts only nodes of rootNode's own document, so xmlDocument must be the document
            // rootNode belongs to.
            node = xmlDocument.CreateElement("Table");
            // The series value is the key FindEntry puts into Table[@series=...], so changing it
            // here breaks lookups that pass "kHQ".
            SetAttribute(node, "series", "kHQ");
            SetAttribute(node, "title", ResourceHelper.GetString("strSectional_kHQ"));
            // All 92 AddRow calls below target this table while it is still detached from
            // rootNode.
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");
            AddRow(node, "");

            // AppendChild adds the finished table after any tables already under rootNode.
            rootNode.AppendChild(node);
        }
    }
}
