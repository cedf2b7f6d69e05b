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
        protected readonly XmlDocument jg;
        protected readonly XmlNode jh;

        protected SteelSectionTable()
        {
            jg = new XmlDocument();
            jh = jg.CreateElement("Stuctural-Steel-Sections");
            jg.AppendChild(jh);
        }

        /// <summary>
        /// Sets the attribute <paramref name="name"/> of the node.
        /// </summary>
        protected void jm(XmlNode node, string name, string value)
        {
            XmlAttribute attribute = jg.CreateAttribute(name);
            attribute.Value = value;
            node.Attributes.Append(attribute);
        }

        /// <summary>
        /// Appends one "Type" row to the table. The row holds its values separated by ';', the
        /// first of them the size by which FindEntry looks the row up; the row text is kept as the
        /// element's text.
        /// </summary>
        protected void jl(XmlNode table, string row)
        {
            XmlNode type = jg.CreateElement("Type");
            jm(type, "size", row.Split(';')[0].Trim());
            type.InnerText = row;
            table.AppendChild(type);
        }
    }
}
