// Stand-in for the program's missing core framework.
using System.IO;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCore.Export
{
    /// <summary>Reads a report template (a text file) as its text.</summary>
    public class ReportTemplateLoader : IFileLoader
    {
        public string[] Extensions
        {
            get { return new[] { ".rpt" }; }
        }

        public string Description
        {
            get { return "Report template"; }
        }

        public object Load(string fileName)
        {
            return File.ReadAllText(fileName);
        }
    }
}
