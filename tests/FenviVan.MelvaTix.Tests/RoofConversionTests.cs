/*
 * Checks that a plain roof read in with a document is swapped for a shape roof once the document
 * finishes opening. The plain roof is queued for conversion first. A registered loader then hands
 * the same prepared document back for an empty temporary file, so opening that file sets off the
 * conversion without any real file content.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class RoofConversionTests
    {
        [Fact]
        public void PlainRoofsOfALoadedDocumentAreReplacedByShapeRoofs()
        {
            // Called before the document manager is used below.
            Application.Initialize();
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties(), 0.0);
            BaseRoof plain = new BaseRoof(doc, story, null, null);
            plain.RoofProps = new RoofStyleBaseProperties();
            plain.RoofProps.RoofSections = new List<RoofSection> {
                new RoofSection { ReferenceEdge = new Line3(new Vector3(0, 0, 0), new Vector3(8, 0, 0)) },
                new RoofSection { ReferenceEdge = new Line3(new Vector3(8, 0, 0), new Vector3(8, 5, 0)) },
                new RoofSection { ReferenceEdge = new Line3(new Vector3(8, 5, 0), new Vector3(0, 0, 0)) } };
            doc.Insert(plain, story.CurrentFoil);

            // What the roof plug-in does when the core reports a plain roof read from a file.
            BaseRoofShape.Add_DocumentLoaded_ToConvert(plain);
            // A fresh name per run keeps repeated runs from sharing the file, and the content
            // stays empty because the loader never reads it.
            string file = Path.Combine(Path.GetTempPath(), "roofs" + System.Guid.NewGuid().ToString("N") + ".tstroof");
            File.WriteAllText(file, "");
            // The loader claims the .tstroof extension, which is how the manager picks it for the
            // file above.
            IOManager.IORegistry[CyFileType.Cyc].Loaders.Add(new ReadBack(doc));
            // Opened without a main window: another test's window may still be registered with the core.
            var window = Application.MDIParent;
            Application.MDIParent = null;
            try
            {
                Application.DocManager.OpenDocument(file);
            }
            finally
            {
                Application.MDIParent = window;
                // The file is removed even when opening throws.
                File.Delete(file);
            }

            BaseRoofShape shape = story.CurrentFoil.BaseObjectList.Cast<object>().OfType<BaseRoofShape>().Single();
            Assert.DoesNotContain(plain, story.CurrentFoil.BaseObjectList.Cast<object>());
            // The triangle's three sections carry over in order, each recognised by its start
            // point.
            Assert.Equal(new[] { "0,0", "8,0", "8,5" }, shape.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>()
                .Select(s => (Vector3)s.SectionProperties.Data.ReferenceEdge.p1).Select(p => p.x + "," + p.y));
        }

        /// <summary>
        /// Loader that answers every request with the document given at construction, whatever file
        /// name it is asked for.
        /// </summary>
        private class ReadBack : IFileLoader
        {
            private readonly Document m_document;

            public ReadBack(Document document)
            {
                m_document = document;
            }

            public string[] Extensions
            {
                get { return new[] { ".tstroof" }; }
            }

            public string Description
            {
                get { return "Test documents"; }
            }

            public object Load(string fileName)
            {
                return m_document;
            }
        }
    }
}
