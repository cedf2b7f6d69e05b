// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore.Export
{
    /// <summary>The data of a report: a title, column headers and rows of values.</summary>
    public class ReportData
    {
        public string Title { get; set; }
        public List<string> Columns { get; } = new List<string>();
        public List<string[]> Rows { get; } = new List<string[]>();
    }
}
