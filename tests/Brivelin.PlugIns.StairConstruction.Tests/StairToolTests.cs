/*
 * Exercises how the polygonal stair tool ends. Its how-tool is clicked in the main window and
 * points go through the view. Enter or a double click ends the polygon and opens the stair dialog,
 * which Dialogs.Answer confirms, while Escape must abort without any dialog. The collection
 * definition gives these tests and the stair construction tests one shared program fixture.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.StairConstruction.Tests
{
    /// <summary>
    /// Binds the collection name to ProgramFixture, so xUnit creates one fixture for all classes
    /// marked with this collection and passes it to their constructors.
    /// </summary>
    [CollectionDefinition("Stair program")]
    public class StairProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    /// <summary>The polygonal stair from its how-tool in the main window, its points, keys and double click handed through the view.</summary>
    [Collection("Stair program")]
    public class StairToolTests
    {
        private readonly ProgramFixture m_program;

        public StairToolTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
        }

        [Fact]
        public void APolygonalStairIsEndedWithEnter()
        {
            Document document = m_program.NewDocument();
            // The three clicked points make up the input polygon; Enter adds none, so the stair's
            // InputPolygon holds 3.
            ViewMap view = StartPolygonalStair(new Vector3(0, 0, 0), new Vector3(3, 0, 0), new Vector3(3, 2, 0));
            Dialogs.Answer(() => view.HandKey(Keys.Enter), f => DialogResult.OK);
            Assert.Equal(3, ((BaseStairProperties)Stairs(document).Single().Properties.GetTypedObject(typeof(BaseStairProperties))).InputPolygon.PointCount);
            // The tool stays for the next stair, its polygon empty.
            Assert.Equal(0, ((StairTool)document.ToolStack.Peek()).Poly.PointCount);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void APolygonalStairIsEndedWithADoubleClick()
        {
            Document document = m_program.NewDocument();
            ViewMap view = StartPolygonalStair(new Vector3(0, 0, 0));
            // The double click at (4, 0) adds its point to the one clicked before, giving 2.
            Dialogs.Answer(() => view.HandDoubleClick(new Vector3(4, 0, 0)), f => DialogResult.OK);
            Assert.Equal(2, ((BaseStairProperties)Stairs(document).Single().Properties.GetTypedObject(typeof(BaseStairProperties))).InputPolygon.PointCount);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void AToolAbortedWithEscapeLeavesNothingBehind()
        {
            Document document = m_program.NewDocument();
            ViewMap view = StartPolygonalStair(new Vector3(0, 0, 0), new Vector3(3, 0, 0));
            // Escape shows no dialog, so the list of shown dialogs stays empty, and the tool
            // leaves the stack entirely.
            List<string> shown = Dialogs.Answer(() => view.HandKey(Keys.Escape), f => DialogResult.OK);
            Assert.Empty(shown);
            Assert.Empty(Stairs(document));
            Assert.True(document.ToolStack.IsEmpty);
            Application.DocManager.CloseDocument(document);
        }

        private ViewMap StartPolygonalStair(params Vector3[] points)
        {
            // The how-tool is clicked directly by its resource guid, without clicking the category
            // and tool first.
            m_program.Click(ResourceHelper.GetGuid("StairConObjectHow2").ToString());
            var view = (ViewMap)Application.ActiveView.ViewMap;
            foreach (Vector3 point in points)
            {
                view.HandPoint(point);
            }
            return view;
        }

        private static IEnumerable<BaseStair> Stairs(Document document)
        {
            return new IBaseObject[] { document.DocumentGroup, document.FoilShell }.SelectMany(document.GetAllObjects).OfType<BaseStair>();
        }
    }
}
