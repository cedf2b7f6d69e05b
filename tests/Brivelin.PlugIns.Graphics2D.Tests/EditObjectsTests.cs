/*
 * Exercises everyday editing of objects drawn with the Graphics2D plug-in's tools: saving and
 * reopening, undo and redo, the clipboard, moving, mirroring, click selection and Zoom All. Each
 * test starts its own document through the shared program from Graphics2DFixture. It draws by
 * clicking a tool's button and handing points, runs commands by clicking buttons by name, and
 * closes its documents at the end. Ends compares both end points in order with NearEqual at z = 0,
 * so a reversed line does not match.
 */
using System.IO;
using System.Linq;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Graphics2D.Tests
{
    /// <summary>The document's everyday work on objects drawn with the plug-in's tools.</summary>
    [Collection("Graphics2D")]
    public class EditObjectsTests
    {
        private readonly ProgramFixture m_program;

        public EditObjectsTests(Graphics2DFixture fixture)
        {
            m_program = fixture.Program;
            m_program.EnsureWindow();
        }

        private BaseLine DrawLine(double x1, double y1, double x2, double y2)
        {
            m_program.Click(ResourceHelper.GetGuid("LineHow1").ToString());
            m_program.HandPoint(x1, y1);
            m_program.HandPoint(x2, y2);
            return Application.ActiveView.ActiveFoil.BaseObjectList.OfType<BaseLine>().Last();
        }

        /// <summary>Clicks the point with the select tool (What > Select).</summary>
        private void SelectAt(double x, double y)
        {
            m_program.Click("Select");
            m_program.HandPoint(x, y);
        }

        private static bool Ends(BaseLine line, double x1, double y1, double x2, double y2)
        {
            return line.StartPoint.NearEqual(new Vector3(x1, y1, 0)) && line.EndPoint.NearEqual(new Vector3(x2, y2, 0));
        }

        [Fact]
        public void LinesAndARectangleSavedClosedAndOpenedAgainLieWhereTheyWere()
        {
            m_program.NewDocument();
            DrawLine(0, 0, 4, 0);
            DrawLine(1, 1, 3, 2);
            m_program.Click(ResourceHelper.GetGuid("RectHow1").ToString());
            m_program.HandPoint(5, 1);
            m_program.HandPoint(7, 2);
            string fileName = Path.Combine(m_program.TempFolder, "Lines.cyc");
            // Save As gets the file name from the answered dialog; Close then closes the document,
            // so Open has to read it back from disk.
            Dialogs.Answer(() => m_program.Click("SaveAs"), Dialogs.FileName(fileName));
            m_program.Click("Close");

            Dialogs.Answer(() => m_program.Click("Open"), Dialogs.FileName(fileName));
            Document opened = Application.DocList.Single(d => d.DocumentFileName == fileName);
            BFoil foil = Application.ActiveView.ActiveFoil;
            BaseLine[] lines = foil.BaseObjectList.OfType<BaseLine>().ToArray();
            Assert.Equal(2, lines.Length);
            // Both lines come back in the order they were drawn, with their line properties set.
            Assert.True(Ends(lines[0], 0, 0, 4, 0) && Ends(lines[1], 1, 1, 3, 2));
            Assert.NotNull(lines[0].LineProps);
            BaseRect rect = foil.BaseObjectList.OfType<BaseRect>().Single();
            // The corners are compared as sorted "x y" strings, so the order in which the
            // rectangle stores them does not matter; (5, 1) and (7, 2) span all four.
            Assert.Equal(new[] { "5 1", "5 2", "7 1", "7 2" }, rect.Corners.Select(c => c.x + " " + c.y).OrderBy(s => s));
            // The reopened objects belong to the opened document.
            Assert.Same(opened, lines[0].Document);
            Application.DocManager.CloseDocument(opened);
        }

        [Fact]
        public void ALineIsUndoneRedoneCopiedCutPastedMovedAndMirrored()
        {
            Document document = m_program.NewDocument();
            BFoil foil = Application.ActiveView.ActiveFoil;
            BaseLine line = DrawLine(1, 1, 3, 1);
            m_program.Click("Select");

            // Undo removes the drawn line and Redo brings one back, which is looked up again from
            // the foil.
            m_program.Click("Undo");
            Assert.Empty(foil.BaseObjectList.OfType<BaseLine>());
            m_program.Click("Redo");
            line = foil.BaseObjectList.OfType<BaseLine>().Single();
            Assert.True(Ends(line, 1, 1, 3, 1));

            // (2, 1) is the midpoint of the line from (1, 1) to (3, 1), so the click selects it.
            SelectAt(2, 1);
            m_program.Click("Copy");
            m_program.Click("Paste");
            Assert.Equal(2, foil.BaseObjectList.OfType<BaseLine>().Count());
            Assert.True(Ends(foil.BaseObjectList.OfType<BaseLine>().Last(), 1, 1, 3, 1));
            SelectAt(2, 1);
            m_program.Click("Cut");
            Assert.Single(foil.BaseObjectList.OfType<BaseLine>());
            m_program.Click("Paste");
            line = foil.BaseObjectList.OfType<BaseLine>().Last();
            Assert.True(Ends(line, 1, 1, 3, 1));

            SelectAt(2, 1);
            // The line to move is taken from the selection, because after the cut and paste it may
            // be a different object.
            line = (BaseLine)document.SelectedObjects[0];
            m_program.Click("MoveSelection");
            m_program.HandPoint(1, 1);
            m_program.HandPoint(2, 3);
            // The move from (1, 1) to (2, 3) shifts it by (1, 2): from (1, 1)-(3, 1) to (2, 3)-(4,
            // 3).
            Assert.True(Ends(line, 2, 3, 4, 3));
            // Mirrored on the vertical line x = 5.
            m_program.Click("MirrorAxis");
            m_program.HandPoint(5, 0);
            m_program.HandPoint(5, 1);
            // Mirroring on x = 5 maps x to 10 − x: 2 becomes 8 and 4 becomes 6, with the order of
            // the ends kept.
            Assert.True(Ends(line, 8, 3, 6, 3));
            m_program.Click("Undo");
            // Undo puts the line back where it was before the mirror.
            Assert.Contains(foil.BaseObjectList.OfType<BaseLine>(), l => Ends(l, 2, 3, 4, 3));
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void AClickSelectsTheLineUnderItOneOnEmptySpaceClearsAndCtrlAddsASecond()
        {
            Document document = m_program.NewDocument();
            BaseLine first = DrawLine(0, 0, 4, 0);
            BaseLine second = DrawLine(0, 2, 4, 2);
            m_program.Click("Select");

            m_program.HandPoint(2, 0);
            Assert.Equal(new IBaseObject[] { first }, document.SelectedObjects.Cast<IBaseObject>());
            // (2, 1) lies between the lines at y = 0 and y = 2 and hits neither, so the selection
            // clears.
            m_program.HandPoint(2, 1);
            Assert.Empty(document.SelectedObjects);
            m_program.HandPoint(2, 0);
            // Ctrl pressed in the view: the click adds the second line.
            ((ViewMap)Application.ActiveView.ViewMap).HandKey(System.Windows.Forms.Keys.ControlKey | System.Windows.Forms.Keys.Control);
            m_program.HandPoint(2, 2);
            Assert.Equal(new IBaseObject[] { first, second }, document.SelectedObjects.Cast<IBaseObject>());
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void ZoomAllShowsBothEndsOfALine()
        {
            Document document = m_program.NewDocument();
            DrawLine(0, 0, 10, 5);
            m_program.Click("ZoomAll");

            var viewMap = (ViewMap)Application.ActiveView.ViewMap;
            System.Drawing.Rectangle client = viewMap.ViewControl.ClientRectangle;
            Assert.True(client.Contains(viewMap.WCtoDC(new Vector3(0, 0, 0))) && client.Contains(viewMap.WCtoDC(new Vector3(10, 5, 0))));
            // The line fills the window's width or height, a tenth left free.
            System.Drawing.Point start = viewMap.WCtoDC(new Vector3(0, 0, 0)), end = viewMap.WCtoDC(new Vector3(10, 5, 0));
            // Device Y grows downward, so the end at y = 5 has the smaller pixel Y; 0.85 leaves
            // room beyond the tenth kept free.
            Assert.True(end.X - start.X >= 0.85 * client.Width || start.Y - end.Y >= 0.85 * client.Height);
            Application.DocManager.CloseDocument(document);
        }
    }
}
