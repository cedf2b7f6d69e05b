using System.Xml;
using FenviVan.MelvaTix;

namespace FenviVan.MelvaTix.Sections
{
	internal partial class SectionTables
	{
		private void AppendSectionalWhrTable()
		{
			XmlNode newChild = jg.CreateElement("Table");
			jm(newChild, "series", "wHR");
			jm(newChild, "title", ResourceHelper.GetString("strSectional_wHR"));
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jl(newChild, "");
			jh.AppendChild(newChild);
		}
	}
}
