using System.Xml;

namespace FenviVan.MelvaTix.Sections
{
    internal partial class SectionTables
    {
        private void AddGlTable()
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

        private void AddUglTable()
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
