using System.Xml;

namespace f
{
    internal partial class q
    {
        private void ke()
        {
            XmlNode table = jg.CreateElement("Table");
            jm(table, "series", "GL");
            jm(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_GL"));
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jh.AppendChild(table);
        }

        private void kf()
        {
            XmlNode table = jg.CreateElement("Table");
            jm(table, "series", "UGL");
            jm(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_UGL"));
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jl(table, "");
            jh.AppendChild(table);
        }
    }
}
