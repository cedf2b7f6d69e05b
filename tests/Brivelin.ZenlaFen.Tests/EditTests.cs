/*
 * Undo and redo through the Standard toolbar's split buttons, their drop-down lists and the
 * command keys. Button fetches a split button from the window's toolbars manager. Press opens a
 * button's drop-down list and sends a pointer move and a left press at a height inside it.
 * Application.DoEvents runs after every drop-down action, so the drop-down's handlers finish
 * before the next step reads the list boxes or the model.
 */
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen.Tests
{
    [Collection("Program")]
    public class EditTests
    {
        private readonly ProgramFixture m_program;

        public EditTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
        }

        [Fact]
        public void UndoAndRedoTakeBackAndRepeatAModelChange()
        {
            Document document = m_program.NewDocument();
            BFoil foil = Application.ActiveView.ActiveFoil;
            BMeshObject chair = m_program.PlaceObject("Chair", 1, 1);

            // The Standard toolbar's buttons.
            Button("Undo").PerformButtonClick();
            Assert.DoesNotContain(chair, foil.BaseObjectList);
            Button("Redo").PerformButtonClick();
            Assert.Contains(chair, foil.BaseObjectList);
            // Both rows of the undo list (the pointer below its last row selects every row) undo two steps; the first row
            // of the redo list redoes one.
            m_program.PlaceObject("Desk", 5, 5);
            Press("Undo", "_listBox1", list => list.GetItemRectangle(1).Bottom + 4);
            Assert.Empty(foil.BaseObjectList);
            // Two pixels below the top of row 0 is inside the first row, so exactly one step is
            // redone. That step is the older one, the chair's insert, which Assert.Same checks.
            Press("Redo", "_listBox2", list => list.GetItemRectangle(0).Y + 2);
            Assert.Same(chair, foil.BaseObjectList.Single());
            // Undoing the move of an element restores its place.
            document.Select(chair, false);
            m_program.Click("MoveSelection");
            m_program.HandPoint(1, 1);
            // Moving from (1, 1) to (3, 2) changes x from 1 to 3.
            m_program.HandPoint(3, 2);
            Assert.Equal(3, ((BMeshObject)foil.BaseObjectList.Single()).Position.x, 6);
            // The command key reaches the same undo as the toolbar button.
            m_program.Click("Undo");
            Assert.Equal(1, ((BMeshObject)foil.BaseObjectList.Single()).Position.x, 6);
            // The object's insert, undone after the move, takes it out; redone, it is back in its place, then moved.
            m_program.Click("Undo");
            Assert.Empty(foil.BaseObjectList);
            m_program.Click("Redo");
            Assert.Equal(1, ((BMeshObject)foil.BaseObjectList.Single()).Position.x, 6);
            m_program.Click("Redo");
            Assert.Equal(3, ((BMeshObject)foil.BaseObjectList.Single()).Position.x, 6);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void OpeningTheUndoAndRedoListsPreselectsTheirNewestRow()
        {
            Document document = m_program.NewDocument();
            m_program.PlaceObject("Chair", 1, 1);
            m_program.PlaceObject("Desk", 5, 5);
            // One undo leaves the chair's insert in the undo list and the desk's insert in the
            // redo list, so each list has a row.
            m_program.Click("Undo");
            Button("Undo").ShowDropDown();
            System.Windows.Forms.Application.DoEvents();
            Assert.Equal(new[] { 0 }, ((ListBox)ProgramFixture.Field(m_program.Window, "_listBox1")).SelectedIndices.Cast<int>());
            Assert.NotEmpty(((TextBox)ProgramFixture.Field(m_program.Window, "_textBox1")).Text);
            Button("Undo").HideDropDown();
            System.Windows.Forms.Application.DoEvents();
            // Hiding the drop-down clears the list's selection.
            Assert.Empty(((ListBox)ProgramFixture.Field(m_program.Window, "_listBox1")).SelectedIndices);
            Button("Redo").ShowDropDown();
            System.Windows.Forms.Application.DoEvents();
            Assert.Equal(new[] { 0 }, ((ListBox)ProgramFixture.Field(m_program.Window, "_listBox2")).SelectedIndices.Cast<int>());
            Assert.NotEmpty(((TextBox)ProgramFixture.Field(m_program.Window, "_textBox2")).Text);
            Button("Redo").HideDropDown();
            Application.DocManager.CloseDocument(document);
        }

        /// <summary>
        /// Items[key] looks the button up by its item name on the Standard toolbar of the window's
        /// "utmMDIParentManagerBasis" manager.
        /// </summary>
        private ToolStripSplitButton Button(string key)
        {
            var manager = (UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            return (ToolStripSplitButton)manager.Toolbars["Standard"].ToolStrip.Items[key];
        }

        /// <summary>Drops down the button's list, moves the pointer to the height in it and presses the left button there.</summary>
        private void Press(string key, string list, System.Func<ListBox, int> height)
        {
            Button(key).ShowDropDown();
            System.Windows.Forms.Application.DoEvents();
            var listBox = (ListBox)ProgramFixture.Field(m_program.Window, list);
            int y = height(listBox);
            // The arguments are button, clicks, x = 2, y and wheel delta. The move comes before
            // the press, so the list sees the pointer at y before it is pressed there.
            ProgramFixture.Invoke(listBox, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 2, y, 0));
            ProgramFixture.Invoke(listBox, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, y, 0));
            // Lets the press's undo or redo finish before the caller checks the model.
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
