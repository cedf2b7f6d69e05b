using System.Linq;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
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

            m_program.Click("Undo");
            Assert.DoesNotContain(chair, foil.BaseObjectList);
            m_program.Click("Redo");
            Assert.Contains(chair, foil.BaseObjectList);
            // Undoing the move of an element restores its place.
            document.Select(chair, false);
            m_program.Click("MoveSelection");
            m_program.HandPoint(1, 1);
            m_program.HandPoint(3, 2);
            Assert.Equal(3, ((BMeshObject)foil.BaseObjectList.Single()).Position.x, 6);
            m_program.Click("Undo");
            Assert.Equal(1, ((BMeshObject)foil.BaseObjectList.Single()).Position.x, 6);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void CutCopyAndPasteMoveSelectedElementsThroughTheClipboard()
        {
            Document document = m_program.NewDocument();
            BFoil foil = Application.ActiveView.ActiveFoil;
            BMeshObject chair = m_program.PlaceObject("Chair", 1, 1);
            document.Select(chair, false);

            m_program.Click("Copy");
            m_program.Click("Paste");
            Assert.Equal(2, foil.BaseObjectList.Count);
            Assert.NotEqual(chair.ObjectGuid, foil.BaseObjectList[1].ObjectGuid);

            document.Select(chair, false);
            m_program.Click("Cut");
            Assert.Single(foil.BaseObjectList);
            m_program.Click("Paste");
            Assert.Equal(2, foil.BaseObjectList.Count);
            Assert.Equal("Chair", foil.BaseObjectList[1].Name);
            Application.DocManager.CloseDocument(document);
        }
    }
}
