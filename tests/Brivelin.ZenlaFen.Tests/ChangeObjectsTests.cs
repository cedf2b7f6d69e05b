/*
 * Tests of the move, mirror, rotate, multi-copy, group and ungroup commands, and of selecting with
 * a click. Each test opens a new document, clicks command keys and feeds plan points through
 * HandPoint, then checks positions or counts in the active foil. Every command step selects the
 * chair again through Only, which looks it up by name. Each test closes its document at the end,
 * so the next test starts without it.
 */
using System.Linq;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen.Tests
{
    /// <summary>
    /// Tests in the "Program" collection run one at a time and receive the ProgramFixture through
    /// their constructor.
    /// </summary>
    [Collection("Program")]
    public class ChangeObjectsTests
    {
        private readonly ProgramFixture m_program;

        public ChangeObjectsTests(ProgramFixture program)
        {
            m_program = program;
            // xUnit builds a new instance for every test, so each test passes through this call
            // before it runs.
            m_program.EnsureWindow();
        }

        /// <summary>
        /// Single throws when no mesh object or more than one has the name, so a command that drops
        /// or duplicates the object fails here.
        /// </summary>
        private static BMeshObject Only(BFoil foil, string name)
        {
            return foil.BaseObjectList.OfType<BMeshObject>().Single(m => m.Name == name);
        }

        [Fact]
        public void MoveMirrorRotateGroupAndMultiCopyChangeTheModel()
        {
            Document document = m_program.NewDocument();
            BFoil foil = Application.ActiveView.ActiveFoil;
            BMeshObject chair = m_program.PlaceObject("Chair", 2, 1);

            document.Select(chair, false);
            m_program.Click("MoveSelection");
            m_program.HandPoint(2, 1);
            m_program.HandPoint(4, 1);
            // The move from (2, 1) to (4, 1) shifts x by 2, from 2 to 4. The last argument
            // compares to 6 decimal places.
            Assert.Equal(4, Only(foil, "Chair").Position.x, 6);

            // Mirror about the vertical line x = 3.
            document.Select(Only(foil, "Chair"), false);
            m_program.Click("MirrorAxis");
            m_program.HandPoint(3, 0);
            m_program.HandPoint(3, 5);
            // Mirroring x = 4 about x = 3 gives 2 × 3 − 4 = 2.
            Assert.Equal(2, Only(foil, "Chair").Position.x, 6);

            // A quarter turn about the origin: (2, 1) goes to (-1, 2).
            document.Select(Only(foil, "Chair"), false);
            m_program.Click("RotateSelectionZAxis");
            // The origin comes first, then a point on +x and a point on +y, which makes the
            // quarter turn named above.
            m_program.HandPoint(0, 0);
            m_program.HandPoint(1, 0);
            m_program.HandPoint(0, 1);
            Assert.Equal(-1, Only(foil, "Chair").Position.x, 6);
            Assert.Equal(2, Only(foil, "Chair").Position.y, 6);

            // Two copies placed from one base point.
            document.Select(Only(foil, "Chair"), false);
            m_program.Click("MultiCopySelection");
            m_program.HandPoint(0, 0);
            m_program.HandPoint(1, 0);
            // The base point (0, 0) with copies at (1, 0) and (2, 0) copies the chair at x = −1 by
            // +1 and +2, which gives 0 and 1.
            m_program.HandPoint(2, 0);
            // Ends the multi-copy tool, so no further point is taken as another copy.
            document.ToolStack.AbortAllTools();
            // Positions are rounded and sorted, so the check holds whatever order the copies take
            // in the list.
            Assert.Equal(new[] { -1.0, 0.0, 1.0 }, foil.BaseObjectList.OfType<BMeshObject>().Select(m => System.Math.Round(m.Position.x, 6)).OrderBy(x => x).ToArray());

            document.Select(foil.BaseObjectList[0], false);
            // Passing true adds to the selection, so two of the three objects are selected.
            document.Select(foil.BaseObjectList[1], true);
            m_program.Click("GroupObjects");
            // The two grouped objects become one BGroup, leaving 3 − 2 + 1 = 2 entries, with the
            // group at index 1.
            Assert.Equal(2, foil.BaseObjectList.Count);
            Assert.IsType<BGroup>(foil.BaseObjectList[1]);
            m_program.Click("UngroupObjects");
            Assert.Equal(3, foil.BaseObjectList.Count);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void ALibraryObjectIsSelectedByAClickOnItsPlanAndMoved()
        {
            Document document = m_program.NewDocument();
            m_program.WriteCube("Box");
            BMeshObject box = m_program.PlaceObject("Box", 2, 1);
            // With nothing selected, only the click below can make the selection.
            document.ClearSelection();

            // A click inside its outline (the cube covers 1.5 to 2.5, 0.5 to 1.5).
            m_program.HandPoint(2.3, 1.2);
            // Exactly one object must be selected, and it must be the placed box.
            Assert.Same(box, document.SelectedObjects.Cast<object>().Single());
            m_program.Click("MoveSelection");
            m_program.HandPoint(2, 1);
            m_program.HandPoint(5, 1);
            // Moving from (2, 1) to (5, 1) shifts x by 3, from 2 to 5.
            Assert.Equal(5, Only(Application.ActiveView.ActiveFoil, "Box").Position.x, 6);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void AClickOnALineOfAGroupSelectsTheGroupWhichIsUngrouped()
        {
            Document document = m_program.NewDocument();
            BFoil foil = Application.ActiveView.ActiveFoil;
            foreach (double y in new[] { 0.0, 2.0 })
            {
                // Draws two horizontal lines from x = 0 to x = 4, one at y = 0 and one at y = 2.
                // Each is started by the line how-tool's key and ended before the next.
                m_program.Click(Brivelin.PlugIns.Graphics2D.ResourceHelper.GetGuid("LineHow1").ToString());
                m_program.HandPoint(0, y);
                m_program.HandPoint(4, y);
                document.ToolStack.AbortAllTools();
            }
            document.Select(foil.BaseObjectList[0], false);
            document.Select(foil.BaseObjectList[1], true);
            m_program.Click("GroupObjects");
            document.ClearSelection();

            // (2, 2) lies on the line at y = 2, so the click hits a member of the group, and the
            // group is what gets selected.
            m_program.HandPoint(2, 2);
            Assert.IsType<BGroup>(document.SelectedObjects.Cast<object>().Single());
            m_program.Click("UngroupObjects");
            // Ungrouping returns the two lines as separate BaseLine objects.
            Assert.Equal(2, foil.BaseObjectList.OfType<Brivelin.CyCore.Graphics2D.BaseLine>().Count());
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void WithoutASelectionNoChangeToolStarts()
        {
            Document document = m_program.NewDocument();
            document.ClearSelection();

            m_program.Click("MoveSelection");

            // With nothing to move, the click leaves the tool stack empty.
            Assert.True(document.ToolStack.IsEmpty);
            Application.DocManager.CloseDocument(document);
        }
    }
}
