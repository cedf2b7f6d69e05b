using System.Linq;
using System.Xml;
using FenviVan.MelvaTix.Sections;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class SectionTableTests
    {
        static string[] Series(XmlDocument table)
        {
            return table.SelectNodes("/Stuctural-Steel-Sections/Table").Cast<XmlNode>()
                .Select(node => node.Attributes["series"].Value).ToArray();
        }

        [Fact]
        public void SteelSectionTablesAreBuiltAndLookedUp()
        {
            SectionTables sections = new SectionTables();

            Assert.Equal(new[] { "GL", "UGL", "HK", "wHQ", "kHQ", "wHR", "kHR" }, Series(sections.XmlTable));
            XmlNode khr = sections.XmlTable.SelectSingleNode("/Stuctural-Steel-Sections/Table[@series=\"kHR\"]");
            Assert.Equal("strSectional_kHR", khr.Attributes["title"].Value);
            // The rows carry blank values in the source: each is a Type row of blank size.
            Assert.Equal(92, khr.SelectNodes("Type").Count);
            Assert.All(khr.SelectNodes("Type").Cast<XmlNode>(), row => Assert.Equal("", row.Attributes["size"].Value));
        }

        [Fact]
        public void FindEntryReturnsNullWhenNoneOrSeveralRowsMatch()
        {
            SectionTables sections = new SectionTables();

            Assert.Null(sections.FindEntry("kHR", "100"));
            Assert.Null(sections.FindEntry("IPE", ""));
            // All blank rows of a series share the size "", so the look-up is ambiguous.
            Assert.Null(sections.FindEntry("GL", ""));
        }
    }
}
