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

        private void AddHalfHeaTable()
        {
            System.Xml.XmlNode table;
            table = this.jg.CreateElement("Table");
            this.jm(table, "series", "1/2 HEA");
            this.jm(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfHEA"));
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jh.AppendChild(table);
        }
        private void AddHalfHebTable()
        {
            System.Xml.XmlNode table;
            table = this.jg.CreateElement("Table");
            this.jm(table, "series", "1/2 HEB");
            this.jm(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfHEB"));
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jh.AppendChild(table);
        }
        private void AddHalfHemTable()
        {
            System.Xml.XmlNode table;
            table = this.jg.CreateElement("Table");
            this.jm(table, "series", "1/2 HEM");
            this.jm(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfHEM"));
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jh.AppendChild(table);
        }
        private void AddUTable()
        {
            System.Xml.XmlNode table;
            table = this.jg.CreateElement("Table");
            this.jm(table, "series", "U");
            this.jm(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_U"));
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jh.AppendChild(table);
        }
        private void AddTTable()
        {
            System.Xml.XmlNode table;
            table = this.jg.CreateElement("Table");
            this.jm(table, "series", "T");
            this.jm(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_T"));
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jh.AppendChild(table);
        }
        private void AddZTable()
        {
            System.Xml.XmlNode table;
            table = this.jg.CreateElement("Table");
            this.jm(table, "series", "Z");
            this.jm(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_Z"));
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jl(table, "");
            this.jh.AppendChild(table);
        }
    }
}
