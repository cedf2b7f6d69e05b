/*
 * Lets a page edit the product name, product link, company name and company link kept in a
 * symbol's info chunk. ReadChunk parses the chunk bytes as UTF-8 XML and stores the four root
 * attributes in fields. InitGraphics2D copies those fields into the text boxes, so it must run
 * after ReadChunk to show loaded values. WriteChunk builds a fresh ProductData element from the
 * text boxes, not from the fields.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Brivelin.CyUtil.IO;

namespace Brivelin.CyCatalog.ChunkData
{
    /// <summary>
    /// Data page for the info chunk of a symbol: product and company with their links, stored as
    /// a ProductData element with the attributes of the catalogue's Images.xml.
    /// </summary>
    public class InfoChunkPage : ChunkDataPage
    {
        static readonly FourCC InfoChunkID = new FourCC("INFO");

        /// <summary>
        /// Values last read by ReadChunk; they start empty, so InitGraphics2D before any read
        /// clears the boxes.
        /// </summary>
        string fProduct = string.Empty;
        string fProductLink = string.Empty;
        string fCompany = string.Empty;
        string fCompanyLink = string.Empty;

        TextBox txtProduct;
        TextBox txtProductLink;
        TextBox txtCompany;
        TextBox txtCompanyLink;

        public InfoChunkPage()
            : base(InfoChunkID, ResourceHelper.GetString("strInfoChunk"))
        {
            this.txtProduct = this.AddRow("txtProduct", "strProduct", 0);
            this.txtProductLink = this.AddRow("txtProductLink", "strProductLink", 1);
            this.txtCompany = this.AddRow("txtCompany", "strCompany", 2);
            this.txtCompanyLink = this.AddRow("txtCompanyLink", "strCompanyLink", 3);
            // Height 4 * 28 + 8 = 120 fits four 28-pixel rows plus a margin.
            this.Size = new System.Drawing.Size(360, 4 * 28 + 8);
        }

        TextBox AddRow(string name, string caption, int row)
        {
            Label label = new Label();
            label.Text = ResourceHelper.GetString(caption);
            // The label sits 4 pixels below its text box, for example at y 92 against the box's 88
            // for row 3, so the caption lines up with the box text.
            label.SetBounds(4, 8 + row * 28, 100, 20);
            TextBox textBox = new TextBox();
            textBox.Name = name;
            textBox.SetBounds(108, 4 + row * 28, 244, 20);
            this.Controls.Add(label);
            this.Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// Shows the values read from the chunk in the page's text boxes.
        /// </summary>
        public void InitGraphics2D()
        {
            this.txtProduct.Text = this.fProduct;
            this.txtProductLink.Text = this.fProductLink;
            this.txtCompany.Text = this.fCompany;
            this.txtCompanyLink.Text = this.fCompanyLink;
        }

        public override void ReadChunk(FileChunk fileChunk)
        {
            XmlDocument doc = new XmlDocument();
            // Malformed XML makes LoadXml throw before any field is assigned, so the earlier
            // values remain.
            doc.LoadXml(Encoding.UTF8.GetString(fileChunk.ChunkData));
            // The root element's name is not checked; only its attributes are read.
            XmlElement element = doc.DocumentElement;
            // GetAttribute returns an empty string for a missing attribute, so absent values
            // become empty rather than null.
            this.fProduct = element.GetAttribute("ProductName");
            this.fProductLink = element.GetAttribute("ProductUrl");
            this.fCompany = element.GetAttribute("CompanyName");
            this.fCompanyLink = element.GetAttribute("Url");
        }

        public override FileChunk WriteChunk()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement("ProductData");
            element.SetAttribute("ProductName", this.txtProduct.Text);
            element.SetAttribute("ProductUrl", this.txtProductLink.Text);
            element.SetAttribute("CompanyName", this.txtCompany.Text);
            element.SetAttribute("Url", this.txtCompanyLink.Text);
            doc.AppendChild(element);
            // No XML declaration is added, so the chunk holds only the ProductData element as
            // UTF-8 bytes.
            return new FileChunk(InfoChunkID, Encoding.UTF8.GetBytes(doc.OuterXml));
        }
    }
}
