using System.Xml;
using FenviVan.MelvaTix;

namespace FenviVan.MelvaTix.Sections
{
    partial class SectionTables
    {
        void AddKhqTable()
        {
            XmlNode node;
            node = jg.CreateElement("Table");
            jm(node, "series", "kHQ");
            jm(node, "title", ResourceHelper.GetString("strSectional_kHQ"));
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");
            jl(node, "");

            jh.AppendChild(node);
        }
    }
}
