/*
 * File commands from start to finish: save as, save, the recent files list, close, open, opening
 * from the command line and from a drop, and refusing a file that is not a document. Dialogs are
 * answered through Dialogs.Answer. Files are written to the fixture's TempFolder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen.Tests
{
    [Collection("Program")]
    public class FileTests
    {
        private readonly ProgramFixture m_program;

        public FileTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
        }

        [Fact]
        public void ASavedDocumentOpensAgainWithItsBuildingsStoriesAndElements()
        {
            Document document = m_program.NewDocument();
            Assert.IsType<View2D>(Application.ActiveView);
            BBuilding building = AECManager.GetEnvironment(document).CurrentBuilding;
            // The document tree leaves the new view drawing on the story's foil, not on the document's free foils.
            Assert.Same(building.CurrentStory.CurrentFoil, Application.ActiveView.ActiveFoil);
            // A second story is added and made current, and the view's active foil is set to its
            // foil, so the chair below is placed on that story.
            building.AddStory(new StoryProperties { ObjectName = "Upper floor", Height = 2.8 });
            building.CurrentStory = building.Stories[1];
            Application.ActiveView.ViewMap.ActiveFoil = building.CurrentStory.CurrentFoil;
            m_program.PlaceObject("Chair", 2.5, 1.5);

            string fileName = Path.Combine(m_program.TempFolder, "House.cyc");
            // The dialog that SaveAs shows is answered with Dialogs.FileName for the path. The
            // file must then exist, and the document must no longer be modified.
            Dialogs.Answer(() => m_program.Click("SaveAs"), Dialogs.FileName(fileName));
            Assert.True(File.Exists(fileName));
            Assert.False(document.Modified);
            // A document with its file is saved without asking.
            Assert.Empty(Dialogs.Answer(() => m_program.Click("Save"), null));
            // The saved file is at the top of the recent files.
            var recentFiles = (ListTool)m_program.Tool("MRUFiles");
            // Item 0 is the top of the recent files list.
            Assert.Equal(fileName, recentFiles.ListToolItems[0].Key);

            // The document was just saved and is unmodified, so this close is not answered by
            // anything.
            m_program.Click("Close");
            Assert.DoesNotContain(document, Application.DocList);

            Dialogs.Answer(() => m_program.Click("Open"), Dialogs.FileName(fileName));
            Document opened = Application.DocList.Single(d => d.DocumentFileName == fileName);
            BBuilding openedBuilding = AECManager.GetEnvironment(opened).CurrentBuilding;
            // The first story's name and the added story's name, in story order.
            Assert.Equal(new[] { "Story 1", "Upper floor" }, openedBuilding.Stories.Select(s => s.Name));
            Assert.Equal(2.5, openedBuilding.Stories[1].Level, 6);
            var chair = (BMeshObject)openedBuilding.Stories[1].CurrentFoil.BaseObjectList.Single();
            Assert.Equal("Chair", chair.Name);
            Assert.Equal(2.5, chair.Position.x, 6);
            // The chair's z matches the upper story's level of 2.5 checked above. Its x is the
            // placed plan x.
            Assert.Equal(2.5, chair.Position.z, 6);
            // The reopened chair must belong to the opened document, not to the closed one.
            Assert.Same(opened, chair.Document);
            Application.DocManager.CloseDocument(opened);
        }

        [Fact]
        public void SaveAsAsksForTheFileAndCancellingKeepsTheDocumentUnsaved()
        {
            Document document = m_program.NewDocument();
            var shown = Dialogs.Answer(() => m_program.Click("SaveAs"), f => DialogResult.Cancel);

            // Exactly one dialog, the file dialog, was shown.
            Assert.Single(shown);
            Assert.Null(document.DocumentFileName);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void ClosingAModifiedDocumentAsksAndCancelKeepsItOpen()
        {
            Document document = m_program.NewDocument();
            m_program.PlaceObject("Table", 1, 1);

            // The placed table leaves the document modified, so closing shows one prompt, which is
            // cancelled here.
            var shown = Dialogs.Answer(() => m_program.Click("Close"), f => DialogResult.Cancel);

            Assert.Single(shown);
            Assert.Contains(document, Application.DocList);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void AFileThatIsNoDocumentIsNotOpened()
        {
            string fileName = Path.Combine(m_program.TempFolder, "Other.cyc");
            File.WriteAllText(fileName, "not a document");

            // ThrowsAny accepts any exception type, including derived ones.
            Assert.ThrowsAny<System.Exception>(() => Application.DocManager.OpenDocument(fileName));
            Assert.DoesNotContain(Application.DocList, d => d.DocumentFileName == fileName);
        }

        [Fact]
        public void ADocumentNamedOnTheCommandLineOpens()
        {
            Document document = m_program.NewDocument();
            string fileName = Path.Combine(m_program.TempFolder, "Named.cyc");
            // Saved through DocManager directly, so no dialog is involved.
            Application.DocManager.SaveDocument(document, fileName);
            Application.DocManager.CloseDocument(document);

            // Named relative to the working folder: the window takes arguments that begin with '/' or '-' for switches.
            string current = Environment.CurrentDirectory;
            // The relative name "Named.cyc" then resolves in TempFolder. The finally block
            // restores the folder even if reopening throws, so later tests see the original
            // folder.
            Environment.CurrentDirectory = m_program.TempFolder;
            try
            {
                m_program.ReopenWindowWithArguments("-nosplash", "Named.cyc");
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }

            // Single throws unless exactly one open document has this path, which is what checks
            // that the argument was opened.
            Application.DocManager.CloseDocument(Application.DocList.Single(d => d.DocumentFileName == fileName));
        }

        [Fact]
        public void ADocumentDroppedOnTheWindowOpens()
        {
            Document document = m_program.NewDocument();
            string fileName = Path.Combine(m_program.TempFolder, "Dropped.cyc");
            Application.DocManager.SaveDocument(document, fileName);
            Application.DocManager.CloseDocument(document);

            var data = new DataObject(DataFormats.FileDrop, new[] { fileName });
            // The arguments are data, key state 0, pointer at (10, 10), allowed effect Copy and
            // current effect None.
            var args = new DragEventArgs(data, 0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);
            // DragEnter runs before DragDrop, as in a real drag, and is where the effect can
            // change from None.
            ProgramFixture.Invoke(m_program.Window, "MDIParent_DragEnter", m_program.Window, args);
            ProgramFixture.Invoke(m_program.Window, "MDIParent_DragDrop", m_program.Window, args);

            Assert.Equal(DragDropEffects.Copy, args.Effect);
            // The document is looked up by the full path of the dropped file.
            Document dropped = Application.DocList.Single(d => d.DocumentFileName == Path.GetFullPath(fileName));
            Application.DocManager.CloseDocument(dropped);
        }
    }
}
