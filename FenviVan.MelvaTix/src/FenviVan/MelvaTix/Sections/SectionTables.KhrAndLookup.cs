/*
 * Adds the series "kHR" table to the section document and looks up single entries by series and
 * size. AddKhrTable follows the same build-then-append pattern as the other table builders: 92
 * AddRow calls go to a detached Table element, which is added to rootNode at the end. FindEntry
 * queries xmlDocument with XPath and turns every failure into a logged error and a null result, so
 * callers test for null instead of catching. XmlTable hands out the same document that the
 * builders fill and FindEntry searches.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyNcStruct;
using Brivelin.CyAEC;
using Brivelin.CyUtil;

namespace FenviVan.MelvaTix.Sections
{
    internal partial class SectionTables
    {
        /// <summary>
        /// Needs xmlDocument and rootNode set. A second call adds a duplicate kHR table, after
        /// which FindEntry gives null for sizes present in both.
        /// </summary>
        private void AddKhrTable()
        {
            XmlNode _node = xmlDocument.CreateElement("Table");
            SetAttribute(_node, "series", "kHR");
            SetAttribute(_node, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_kHR"));

            // The 92 rows are added while the table is still outside the tree.
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");
            AddRow(_node, "");

            // The table becomes the last child of rootNode.
            rootNode.AppendChild(_node);
        }

        public XmlNode FindEntry(String series, String size)
        {
            try
            {
                string xmlpath = "";
                // The path starts at the document element, so it matches only when the root
                // element is named Stuctural-Steel-Sections and the tables are its direct
                // children. A series or size containing a double quote ends the quoted literal
                // early, which makes the expression invalid; SelectNodes then throws and the
                // method returns null.
                xmlpath = "/Stuctural-Steel-Sections/Table[@series=\"" + series + "\"]";
                xmlpath = xmlpath + "/Type[@size=\"" + size + "\"]";
                XmlNodeList xList = xmlDocument.SelectNodes(xmlpath);
                // No match and more than one match are both thrown only to be caught below, so
                // both end as null. More than one match arises when two tables share a series, or
                // when one table holds two Types of the same size.
                if (xList.Count == 0)
                {
                    throw new Exception(FenviVan.MelvaTix.ResourceHelper.GetString("strErrSectionalSteelNotFound"));
                }
                if (xList.Count > 1)
                {
                    throw new Exception(FenviVan.MelvaTix.ResourceHelper.GetString("strErrSectionalSteelToMutchTypes"));
                }

                return (xList[0]);

            }
            catch (Exception cEx)
            {
                // Only the stack trace is logged, at error level. The caller gets null whatever
                // the cause, including a null xmlDocument.
                Brivelin.CyUtil.Logging.Log(this, cEx.StackTrace, LoggingType.Error);
                return (null);
            }
        }

        /// <summary>
        /// Returns the live document, not a copy, so changes made through it are seen by FindEntry
        /// and by later table builders.
        /// </summary>
        public XmlDocument XmlTable
        {
            get
            {
                return xmlDocument;
            }

        }

   }
}
