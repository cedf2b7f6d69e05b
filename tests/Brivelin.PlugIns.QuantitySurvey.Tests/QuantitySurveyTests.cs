using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.ZenlaFen.Tests;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.QuantitySurvey.Tests
{
    /// <summary>The quantity survey plug-in as the program loaded it, behind the licence check.</summary>
    [Collection("Program")]
    public class QuantitySurveyTests : IDisposable
    {
        private readonly ProgramFixture _program;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "QuantitySurveyTests" + Guid.NewGuid().ToString("N"));
        private readonly Document _document;
        private readonly BStory _story;

        public QuantitySurveyTests(ProgramFixture program)
        {
            _program = program;
            _program.EnsureWindow();
            Directory.CreateDirectory(_folder);
            _document = _program.NewDocument();
            _story = AECManager.GetEnvironment(_document).Buildings[0].Stories[0];
        }

        public void Dispose()
        {
            Application.DocManager.CloseDocument(_document);
            Directory.Delete(_folder, true);
        }

        private static QuantitySurvey PlugIn
        {
            get { return Application.PlugIns.OfType<QuantitySurvey>().Single(); }
        }

        [Fact]
        public void PlugInLoadsAndPutsItsReportsOnThePlugInMenuBar()
        {
            Assert.Single(Application.PlugIns.OfType<QuantitySurvey>());
            Assert.Equal(new[] { "Floor areas", "Wall and room areas", "Facade areas", "Action roofs" }, MenuEntries().Select(e => e.Text));
        }

        [Fact]
        public void FloorAreasWritesTheBuildingsStoriesAndRooms()
        {
            Room("Kitchen", 4, 5);

            string[] lines = Report("Floor areas", Path.Combine(_folder, "floor.csv"), form => DialogResult.OK);

            // Height, area, (ceiling area,) volume of the building, its story and the room of 4 m by 5 m.
            // (lengths in cm, areas in m², volumes in m³: the program's display units)
            Assert.Equal(new[] { "Building 1;250.0;20.00;50.000;", "  Story 1 (Building 1);250.0;20.00;50.000;",
                                 "    Kitchen (Building 1 / Story 1);250.0;20.00;20.00;50.000;" }, lines.Take(3));
        }

        [Fact]
        public void FacadeAreasWritesTheOutsideWallsOfTheBuilding()
        {
            var wall = new BaseWall { CenterLine = new Line3(new Vector3(0, 0, 0), new Vector3(6, 0, 0)), Thickness = 0.3, Height = 2.5 };
            _document.Insert(wall, _story.CurrentFoil);

            string[] lines = Report("Facade areas", Path.Combine(_folder, "facade.csv"), form => DialogResult.OK);

            Assert.StartsWith("Building 1;", lines[0]);
            Assert.Contains(lines, l => l.Contains(";15;"));
        }

        /// <summary>The menu entries of the plug-in's menu on the plug-in menu bar.</summary>
        private List<MenuEntry> MenuEntries()
        {
            return MenuData().GetType().GetField("toolMenuEntryMap").GetValue(MenuData()) is System.Collections.IEnumerable map
                ? map.Cast<object>().Select(pair => (MenuEntry)pair.GetType().GetProperty("Value").GetValue(pair)).ToList()
                : null;
        }

        private object MenuData()
        {
            return ((System.Collections.IEnumerable)ProgramFixture.Field(_program.Window, "m_MenuAllData")).Cast<object>()
                .Single(m => (string)m.GetType().GetField("menuText").GetValue(m) == "Area calculation");
        }

        /// <summary>
        /// Clicks the entry in the plug-in's menu as the user does, keeps the buildings checked, answers
        /// the other dialogs, types the file on the report's page and accepts; returns the file's lines.
        /// </summary>
        private string[] Report(string entry, string file, Func<Form, DialogResult> answer)
        {
            object menuData = MenuData();
            var menuID = (Guid)menuData.GetType().GetField("menuID").GetValue(menuData);
            var map = (System.Collections.IEnumerable)menuData.GetType().GetField("toolMenuEntryMap").GetValue(menuData);
            var tool = (ToolBase)map.Cast<object>()
                .Where(pair => ((MenuEntry)pair.GetType().GetProperty("Value").GetValue(pair)).Text == entry)
                .Select(pair => pair.GetType().GetProperty("Key").GetValue(pair)).Single();
            MethodInfo clicked = typeof(ToolBase).GetMethod("ItemClicked", BindingFlags.Instance | BindingFlags.NonPublic);
            // The entry as the user clicks it: in the drop-down of the plug-in's menu on the plug-in menu bar.
            var menuBar = (UltraToolbar)ProgramFixture.Field(_program.Window, "_plugInMenuBar");
            var menuItem = new ToolStripMenuItem { Tag = menuBar.Tools[menuID.ToString()] };
            var entryItem = new ToolStripMenuItem();
            menuItem.DropDownItems.Add(entryItem);
            List<string> shown = Brivelin.ZenlaFen.Tests.Dialogs.Answer(() => clicked.Invoke(((PopupMenuTool)menuItem.Tag).Tools[tool.Key], new object[] { entryItem, null }), form =>
            {
                ReportDataControl report = All(form).OfType<ReportDataControl>().SingleOrDefault();
                if (report == null)
                    return answer(form);
                report.Controls["fileName"].Text = file;
                return DialogResult.OK;
            });
            Assert.True(File.Exists(file), string.Join(" | ", shown));
            return File.ReadAllLines(file);
        }

        private BRoom Room(string name, double width, double depth)
        {
            var room = new BRoom(_document, _story);
            room.Props.ObjectName = name;
            room.Contour = new Poly3(new[] { new Vector3(0, 0, 0), new Vector3(width, 0, 0), new Vector3(width, depth, 0), new Vector3(0, depth, 0) });
            _document.Insert(room, _story.CurrentFoil);
            return room;
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
