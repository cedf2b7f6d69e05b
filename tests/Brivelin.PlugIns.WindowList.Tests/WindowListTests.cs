using System;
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
    public class WindowListTests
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
            BStory story = AECManager.GetEnvironment(document).Buildings[0].Stories[0];
            for (int i = 0; i < 2; i++)
            {
                var props = new WindowConstructionProperties();
                var casement = new CasementRectangle(props.Construction);
                casement.NodeRightTop.NodeX = 1;
                casement.NodeRightTop.NodeY = 1;
                props.Construction.Casements.Add(casement);
                props.Width = 1.2;
                props.Height = 1.4;
                var window = new BaseWindowConstruction(document, null, null, Vector3.zeroVector, new BasePropertiesCollList { props }, false);
                document.Insert(window, story.CurrentFoil);
            }
            // The dialog answered as a user does: the file typed into the report settings, OK.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                timer.Dispose();
                All(dialog).OfType<ReportDataControl>().Single().Controls["fileName"].Text = file;
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();

            WindowListItem().PerformClick();

            timer.Dispose();
            Application.DocManager.CloseDocument(document);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            // The two alike windows are one row of two: width, height, quantity.
            Assert.StartsWith("1.2;1.4;2;", lines[0]);
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
