// Stand-in for the program's missing core framework.
using System.IO;
using System.Linq;
using System.Text;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCore.Export
{
    /// <summary>Writes a report as a text file of separated values (title, header line, one line per row).</summary>
    public class ReportWriter : IFileWriter
    {
        private readonly ReportData m_data;
        private readonly bool m_withTitle;

        public ReportWriter(ReportData data, bool withTitle)
        {
            m_data = data;
            m_withTitle = withTitle;
        }

        public string[] Extensions
        {
            get { return new[] { ".csv" }; }
        }

        public string Description
        {
            get { return "Report"; }
        }

        /// <summary>Writes the given report data, or the writer's own when none is given.</summary>
        public void Write(string fileName, object data)
        {
            var report = data as ReportData ?? m_data;
            var text = new StringBuilder();
            if (m_withTitle && !string.IsNullOrEmpty(report.Title))
            {
                text.AppendLine(report.Title);
            }
            if (report.Columns.Count > 0)
            {
                text.AppendLine(string.Join(";", report.Columns.Select(Quote)));
            }
            foreach (string[] row in report.Rows)
            {
                text.AppendLine(string.Join(";", row.Select(Quote)));
            }
            File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
        }

        private static string Quote(string value)
        {
            value = value ?? string.Empty;
            return value.IndexOfAny(new[] { ';', '"', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }
}
