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
    public class SolarPlantsPartsListTests : IDisposable
    {
        private readonly ProgramFixture m_program;
        private readonly Document m_document;
        private readonly PartsListHandlingControl m_pane;

        public SolarPlantsPartsListTests(ProgramFixture program)
        {
            m_program = program;
            m_pane = All(m_program.EnsureWindow()).OfType<PartsListHandlingControl>().Single();
            m_document = m_program.NewDocument();
        }

        public void Dispose()
        {
            Application.DocManager.CloseDocument(m_document);
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>A 10 x 6 flat-roof area drawn by rectangle from the plug-in's entry.</summary>
        private void Area()
        {
            var categories = (System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "cx");
            ToolsData tool = categories.Values.OfType<CategoryToolsData>().SelectMany(c => c.CategoryTools)
                .Single(t => t.SubOrHowTools != null && t.SubOrHowTools.Any(h => h.ToolClickHandler != null && h.ToolClickHandler.Method.Name == "ToolAreaRectangleClick"));
            tool.SubOrHowTools.First(h => h.ToolClickHandler.Method.Name == "ToolAreaRectangleClick").ToolClickHandler(Application.ActiveView, tool.ToolID);
            Dialogs.Answer(() =>
            {
                m_program.HandPoint(0, 0);
                m_program.HandPoint(0, 0);
                m_program.HandPoint(10, 6);
            }, f => DialogResult.OK);
        }

        [Fact]
        public void ReportIsPrintedToAFileWithTheYieldValuesAndThePlantsLists()
        {
            Area();
            string file = Path.Combine(m_program.TempFolder, "partslist.csv");
            m_program.Window.ActivateToolboxItem(m_pane);
            var button = (Button)ProgramFixture.Field(m_pane, "btnStartReport");
            List<string> shown = Dialogs.Answer(() => button.PerformClick(), dialog =>
            {
                All(dialog).OfType<ReportDataControl>().Single().Controls["fileName"].Text = file;
                return DialogResult.OK;
            });

            Assert.True(File.Exists(file), string.Join(" | ", shown));
            string[] lines = File.ReadAllLines(file);
            // The yield values, the view's picture written beside the report, the area's (empty) list.
            Assert.Contains(lines, l => l.StartsWith("strReportEnergyPerYear;"));
            string picture = lines.Single(l => l.EndsWith(".png;")).Split(';')[1];
            Assert.True(File.Exists(picture));
            File.Delete(picture);
            File.Delete(file);
            Assert.EndsWith(";strSolarPlantCounter;", lines.Last());
        }

        [Fact]
        public void ReportWithoutAFileIsNotWritten()
        {
            Area();
            m_program.Window.ActivateToolboxItem(m_pane);
            var button = (Button)ProgramFixture.Field(m_pane, "btnStartReport");
            string[] before = Directory.GetFiles(m_program.TempFolder);
            Dialogs.Answer(() => button.PerformClick(), dialog => DialogResult.OK);
            Assert.Equal(before, Directory.GetFiles(m_program.TempFolder));
        }
    }
}
