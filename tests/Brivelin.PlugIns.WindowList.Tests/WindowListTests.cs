using Brivelin.PlugIns.DxfExport.Tests;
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
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.WindowList.Tests
{
    public class WindowListTests
    {
        private static TestHost s_host;

        public WindowListTests()
        {
            // What Main does behind the licence check: the core, the plug-ins of the program's folder, the main window.
            if (s_host == null)
                s_host = TestHost.Start(Path.Combine(Path.GetTempPath(), "WindowListTests" + Guid.NewGuid().ToString("N")));
            Application.MDIParent = s_host;
        }

        [Fact]
        public void PlugInLoadsAndRegistersTheWindowListMenuEntry()
        {
            Assert.Contains(Application.PlugIns, p => p is WindowList);
            PlugInMenuEntry entry = s_host.MenuEntries.Single(e => e.PlugIn is WindowList);
            Assert.Equal("strMenuEntryName", entry.Name);
        }

        [Fact]
        public void WindowScheduleIsWrittenToTheFileChosenInItsDialogWithTheWindowsCounted()
        {
            string file = Path.Combine(Path.GetTempPath(), "Windows" + Guid.NewGuid().ToString("N") + ".csv");
            Document document = Application.DocManager.NewDocument();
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

            PlugInMenuEntry entry = s_host.MenuEntries.Single(e => e.PlugIn is WindowList);
            entry.EventHandler(Application.ActiveView, entry.Name);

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
