namespace FenviVan.MelvaTix {
    using Brivelin.CyUtil;
    using System.Windows.Forms;

    internal partial class HeIpeSectionTables {
        private void AddHeaTable() {
            System.Xml.XmlNode el = this.jg.CreateElement("Table");
            this.jm(el, "series", "HEA");
            this.jm(el, "title", ResourceHelper.GetString("strSectional_HEA"));
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jh.AppendChild(el);
        }

        private void AddHebTable() {
            System.Xml.XmlNode el = this.jg.CreateElement("Table");
            this.jm(el, "series", "HEB");
            this.jm(el, "title", ResourceHelper.GetString("strSectional_HEB"));
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jh.AppendChild(el);
        }

        private void AddHemTable() {
            System.Xml.XmlNode el = this.jg.CreateElement("Table");
            this.jm(el, "series", "HEM");
            this.jm(el, "title", ResourceHelper.GetString("strSectional_HEM"));
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jh.AppendChild(el);
        }

        private void AddHalfIpeTable() {
            System.Xml.XmlNode el = this.jg.CreateElement("Table");
            this.jm(el, "series", "1/2 IPE");
            this.jm(el, "title", ResourceHelper.GetString("strSectional_halfIPE"));
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jh.AppendChild(el);
        }

        private void AddHalfIpeoTable() {
            System.Xml.XmlNode el = this.jg.CreateElement("Table");
            this.jm(el, "series", "1/2 IPEo");
            this.jm(el, "title", ResourceHelper.GetString("strSectional_halfIPEo"));
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jl(el, "");
            this.jh.AppendChild(el);
        }
    }
}
