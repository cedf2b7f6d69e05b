using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.WindowList.Tests
{
    [Collection("Program")]
    public partial class WindowListTests
    {
        private readonly ProgramFixture m_program;

        public WindowListTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
        }

        [Fact]
        public void PlugInLoadsAndRegistersTheWindowListMenuEntry()
        {
            Assert.Contains(Application.PlugIns, p => p is WindowList);
            Assert.Equal("strMenuEntryName", WindowListItem().Text);
        }

        /// <summary>The window list's entry: the Model menu of the plug-in menu bar.</summary>
        private ToolStripItem WindowListItem()
        {
            var manager = (Infragistics.Win.UltraWinToolbars.UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            var menu = (ToolStripDropDownItem)manager.Toolbars["PlugInMenubar"].ToolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Model");
            return menu.DropDownItems.Cast<ToolStripItem>().Single();
        }

        [Fact]
        public void WindowScheduleIsWrittenToTheFileChosenInItsDialogWithTheWindowsCounted()
        {
            string file = Path.Combine(Path.GetTempPath(), "Windows" + Guid.NewGuid().ToString("N") + ".csv");
            Document document = m_program.NewDocument();
            // A wall drawn by 016's wall tool, then two windows placed into it by its window tool, of the default
            // construction (one casement) in the size a user sets by a right click on the tool's entry: 1.2 m by 1.4 m.
            var template = (WindowConstructionProperties)Application.BaseProps.FindBaseProperties(typeof(BaseWindowConstruction), 0, typeof(WindowConstructionProperties));
            double[] kept = { template.Width, template.Height };
            var bars = (Infragistics.Win.UltraWinToolbars.UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            var dropDown = (ToolStripDropDownItem)bars.Toolbars["What"].ToolStrip.Items[ConstructionalParts.ResourceHelper.GetGuid("WindowTool").ToString()];
            ToolStripItem entry = dropDown.DropDownItems[ConstructionalParts.ResourceHelper.GetGuid("WindowToolConstruction").ToString()];
            Dialogs.Answer(() => ProgramFixture.Invoke(entry, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)), form =>
            {
                foreach (var editor in All(form).OfType<ConstructionalParts.OpeningConstruction.WindowConstructionPropertiesPage>().SelectMany(All).OfType<Brivelin.CyGUI.Controls.NumericEditor>())
                    editor.Value = editor.Name == "edtWidth" ? 1.2 : editor.Name == "edtHeight" ? 1.4 : editor.Value;
                return DialogResult.OK;
            });
            Dialogs.Answer(() =>
            {
                m_program.Click(ConstructionalParts.ResourceHelper.GetGuid("WallHow2").ToString());
                m_program.HandPoint(0, 0);
                m_program.HandPoint(8, 0);
                document.ToolStack.AbortAllTools();
                m_program.Click(ConstructionalParts.ResourceHelper.GetGuid("WindowToolConstruction").ToString());
                m_program.HandPoint(2, 0);
                m_program.HandPoint(6, 0);
                document.ToolStack.AbortAllTools();
            }, form => DialogResult.OK);
            // The template is the program's: set back for the other tests.
            template.Width = kept[0];
            template.Height = kept[1];
            // The dialog answered as a user does: the file typed into the report settings, OK.
            List<string> shown = Dialogs.Answer(() => WindowListItem().PerformClick(), dialog =>
            {
                All(dialog).OfType<ReportDataControl>().Single().Controls["fileName"].Text = file;
                return DialogResult.OK;
            });

            Application.DocManager.CloseDocument(document);
            Assert.True(File.Exists(file), string.Join(" | ", shown));
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            // The two alike windows are one row of two: width, height, quantity.
            Assert.StartsWith("1.2;1.4;2;", lines[0]);
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
