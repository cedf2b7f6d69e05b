/*
 * Drives the solar plug-in's parts-list pane through the program window. Each test lays out an
 * area, sometimes fills it with module rows through the base class's tool helpers, and activates
 * the pane in the toolbox. It then checks either the pane's list and controls, read by reflection,
 * or the CSV report written through the pane's report dialog. Report is the shared route to the
 * report: it clicks the button, types the file name into the dialog's report control, accepts, and
 * reads the file back. The pane is looked up once per test, so the window must hold exactly one
 * such control.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.PlugIn;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.PlugIns.SolarPlants.PartsList;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolarPlants.Tests
{
    /// <summary>The parts lists of plants and areas in the plug-in's toolbox pane, their prices and their report.</summary>
    [Collection("Program")]
    public class SolarPlantsPartsListTests : SolarPlantsTest
    {
        /// <summary>
        /// The window's only parts-list pane, taken when the test class is built and used by every
        /// test.
        /// </summary>
        private readonly PartsListHandlingControl m_pane;

        public SolarPlantsPartsListTests(ProgramFixture program) : base(program)
        {
            // Single throws when the window holds no pane or several, so a test fails here rather
            // than working on the wrong control.
            m_pane = All(m_program.Window).OfType<PartsListHandlingControl>().Single();
        }

        /// <summary>Clicks the pane's report button; its dialog is answered with the file, whose lines are read.</summary>
        private string[] Report(string file)
        {
            // The pane must be the active toolbox item before its button is clicked.
            m_program.Window.ActivateToolboxItem(m_pane);
            var button = (Button)ProgramFixture.Field(m_pane, "btnStartReport");
            // Dialogs.Answer runs the click and answers each dialog it opens with the callback;
            // the returned dialog texts serve only as the failure message below.
            List<string> shown = Dialogs.Answer(() => button.PerformClick(), dialog =>
            {
                All(dialog).OfType<ReportDataControl>().Single().Controls["fileName"].Text = file;
                return DialogResult.OK;
            });
            // If no file appears, the joined texts of the shown dialogs tell what came up instead
            // of the report.
            Assert.True(File.Exists(file), string.Join(" | ", shown));
            return File.ReadAllLines(file);
        }

        [Fact]
        public void ReportIsPrintedToAFileWithTheYieldValuesAndThePlantsLists()
        {
            RectangleArea();
            string file = Path.Combine(m_program.TempFolder, "partslist.csv");
            string[] lines = Report(file);
            // The yield values, the view's picture written beside the report, the area's (empty) list.
            Assert.Contains(lines, l => l.StartsWith("strReportEnergyPerYear;"));
            // The picture's line ends in ".png;" and its path is the second field; Single fails
            // when there is no such line or more than one.
            string picture = lines.Single(l => l.EndsWith(".png;")).Split(';')[1];
            Assert.True(File.Exists(picture));
            // Both files are deleted so the shared temp folder stays as it was for other tests,
            // such as the one that compares its file list.
            File.Delete(picture);
            File.Delete(file);
            // With no rows laid, the area's list is empty and the report ends with its counter
            // heading.
            Assert.EndsWith(";strSolarPlantCounter;", lines.Last());
        }

        [Fact]
        public void AFlatAreaFilledWithModuleRowsShowsItsListAtOnce()
        {
            BaseSolarArea area = RectangleArea();
            Start("ToolModuleClick");
            Points(5, 3, 0, 0);

            m_program.Window.ActivateToolboxItem(m_pane);
            var listProps = (SolarPlantPartsListProperties)area.Properties.GetTypedObject(typeof(SolarPlantPartsListProperties));
            // The amount of the list item with article number 5538 must equal the grid's common
            // module count.
            Assert.Equal(area.Props.Grid.ModuleCntCommon, listProps.PartsList.ItemList.Single(i => i.ArticleNumber == "5538").Amount);
            // The pane's grid shows one row per item of the area's list.
            Assert.Equal(listProps.PartsList.ItemList.Count(), ((DataGridView)ProgramFixture.Field(m_pane, "dataGridPartsList")).Rows.Count);
        }

        [Fact]
        public void AFlatAreaFilledWithModuleRowsIsReportedWithItsModules()
        {
            BaseSolarArea area = RectangleArea();
            Start("ToolModuleClick");
            Points(5, 3, 0, 0);
            Start("PlantOriginSetIconClick");
            // The origin is set after the rows are laid, and the report must still list the area's
            // modules.
            Points(5, 3, 2, 1);

            // The views' pictures show the rows (their stands and modules); the area's list names its modules.
            string[] lines = Report(Path.Combine(m_program.TempFolder, "arealist.csv"));
            // Trim allows leading blanks; the line starts with the module count and names the
            // module with its article number.
            Assert.Contains(lines, l => l.Trim().StartsWith(area.Props.Grid.ModuleCntCommon + ";") && l.Contains(";SV-235-2;5538;"));
        }

        [Fact]
        public void AnAreaChangedByItsRowsKeepsItsOneEntryInThePane()
        {
            RectangleArea();
            Start("ToolModuleClick");
            Points(5, 3, 0, 0);

            // Laying the rows changes the area: the pane lists all plants and the area, once.
            m_program.Window.ActivateToolboxItem(m_pane);
            // Two entries: the plant and the area. Changing the area must not add a second entry
            // for it.
            Assert.Equal(2, ((ComboBox)ProgramFixture.Field(m_pane, "cboPlantList")).Items.Count);
        }

        [Fact]
        public void ReportWithoutAFileIsNotWritten()
        {
            RectangleArea();
            m_program.Window.ActivateToolboxItem(m_pane);
            var button = (Button)ProgramFixture.Field(m_pane, "btnStartReport");
            string[] before = Directory.GetFiles(m_program.TempFolder);
            // The dialog is accepted without a file name being typed.
            Dialogs.Answer(() => button.PerformClick(), dialog => DialogResult.OK);
            // The same listing before and after shows that nothing was written to the temp folder.
            Assert.Equal(before, Directory.GetFiles(m_program.TempFolder));
        }
    }
}
