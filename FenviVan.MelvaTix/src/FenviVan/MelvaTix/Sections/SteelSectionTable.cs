using System.Xml;

namespace FenviVan.MelvaTix.Sections
{
    /// <summary>
    /// XML table of structural steel sections: one "Table" element a series (attributes "series"
    /// and "title"), one "Type" element a row, under the root "Stuctural-Steel-Sections".
    /// The section table builders fill it with their series.
    /// </summary>
    internal abstract class SteelSectionTable
    {
        protected readonly XmlDocument xmlDocument;
        protected readonly XmlNode rootNode;

        protected SteelSectionTable()
        {
            xmlDocument = new XmlDocument();
            rootNode = xmlDocument.CreateElement("Stuctural-Steel-Sections");
            xmlDocument.AppendChild(rootNode);
        }

        /// <summary>
        /// Sets the attribute <paramref name="name"/> of the node.
        /// </summary>
        protected void SetAttribute(XmlNode node, string name, string value)
        {
            XmlAttribute attribute = xmlDocument.CreateAttribute(name);
            attribute.Value = value;
            node.Attributes.Append(attribute);
        }

        /// <summary>
        /// Appends one "Type" row to the table. The row holds its values separated by ';', the
        /// first of them the size by which FindEntry looks the row up; the row text is kept as the
        /// element's text.
        /// </summary>
        protected void AddRow(XmlNode table, string row)
        {
            XmlNode type = xmlDocument.CreateElement("Type");
            SetAttribute(type, "size", row.Split(';')[0].Trim());
            type.InnerText = row;
            table.AppendChild(type);
        }
    }
}
