using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard;
using Brivelin.ZenlaFen.Tests;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolarPlants.Tests
{
    /// <summary>The flat-roof jobs: areas, their holes, module rows and the grid origin, from the plug-in's entries in the main window.</summary>
    [Collection("Program")]
    public class SolarPlantsFlatTests : SolarPlantsTest
    {
        public SolarPlantsFlatTests(ProgramFixture program) : base(program)
        {
        }

        /// <summary>Right-clicks the area tool's polygon entry in its drop-down of the What bar: its distance dialog is answered with the distance.</summary>
        private void SetDistance(double distance)
        {
            Func<ToolsData, bool> polygon = t => t.ToolClickHandler != null && t.ToolClickHandler.Method.Name == "ToolAreaPolygonClick";
            ToolsData area = Category.CategoryTools.First(t => t.SubOrHowTools != null && t.SubOrHowTools.Any(polygon));
            var bars = (UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            var dropDown = (ToolStripDropDownItem)bars.Toolbars["What"].ToolStrip.Items[area.ToolID.ToString()];
            ToolStripItem entry = dropDown.DropDownItems[area.SubOrHowTools.First(polygon).ToolID.ToString()];
            Dialogs.Answer(() => ProgramFixture.Invoke(entry, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)), f =>
            {
                f.Controls.Find("txtValue", true)[0].Text = distance.ToString(System.Globalization.CultureInfo.CurrentCulture);
                return DialogResult.OK;
            });
        }

        private List<BaseSolarArea> Areas()
        {
            return Objects<BaseSolarArea>().ToList();
        }

        [Fact]
        public void AreaIsDrawnByRectangleAndTakesAHoleDrawnAsPolygon()
        {
            BaseSolarArea area = RectangleArea();
            Assert.Equal(60.0, Math.Abs(area.Props.Contour[0].Area), 6);

            Start("ToolAreaHolePolyClick");
            Points(5, 3, 2, 2, 4, 2, 4, 4, 2, 4, 2, 2);

            Assert.Equal(2, area.Props.Contour.ContourCount);
            Assert.Equal(4.0, Math.Abs(area.Props.Contour[1].Area), 6);
        }

        [Fact]
        public void AreaIsDrawnByPolygonAtTheEdgeDistanceSetByARightClick()
        {
            Start("ToolAreaPolygonClick");
            Points(0, 0);
            SetDistance(0.5);
            Points(0, 0, 10, 0, 10, 6, 0, 6, 0, 0);
            // The distance is kept: the next area tool starts with it.
            Start("ToolAreaRectangleClick");
            Points(20, 0, 20, 0, 30, 6);
            SetDistance(0);

            Assert.Equal(new[] { 45.0, 45.0 }, Areas().Select(a => Math.Round(Math.Abs(a.Props.Contour[0].Area), 6)));
        }

        [Fact]
        public void AreaIsDrawnOnAPickedCeilingContour()
        {
            m_program.Click(ConstructionalParts.ResourceHelper.GetGuid("CeilingHowRect").ToString());
            Points(0, 0, 8, 5);
            Start("ToolAreaChooseOutlineClick");
            Points(4, 2);

            Assert.Equal(40.0, Math.Abs(Areas().Single().Props.Contour[0].Area), 6);
        }

        [Fact]
        public void AreaIsDrawnOnAPickedPolyline()
        {
            m_program.Click(Graphics2D.ResourceHelper.GetGuid("PolygonHow1").ToString());
            Points(0, 0, 6, 0, 6, 4, 0, 0);
            Start("ToolAreaChoosePolyClick");
            Points(3, 0);

            Assert.Equal(12.0, Math.Abs(Areas().Single().Props.Contour[0].Area), 6);
        }

        [Fact]
        public void HolesAreAddedByRectangleAndRemoved()
        {
            BaseSolarArea area = RectangleArea();
            Start("ToolAreaHoleRectangleClick");
            Points(5, 3, 1, 1, 3, 3);
            Assert.Equal(2, area.Props.Contour.ContourCount);

            Start("ToolAreaHoleRemoveClick");
            Points(2, 2);
            Assert.Equal(1, area.Props.Contour.ContourCount);
        }

        [Fact]
        public void HoleAndDistanceRulesHold()
        {
            BaseSolarArea area = RectangleArea();

            // A hole reaching out of the area is refused and the tool waits for the next rectangle.
            Start("ToolAreaHoleRectangleClick");
            Points(5, 3, 8, 4, 12, 5, 1, 1, 2, 2);
            Assert.Equal(2, area.Props.Contour.ContourCount);

            // A click beside every hole removes none.
            Start("ToolAreaHoleRemoveClick");
            Points(6, 5);
            Assert.Equal(2, area.Props.Contour.ContourCount);
            m_document.ToolStack.AbortAllTools();

            // The distance panel's default button keeps its distance for the next area tool.
            Start("ToolAreaPolygonClick");
            Points(0, 10, 0, 10);
            Control panel = m_document.ToolStack.Peek().OptionsControl;
            ((Brivelin.CyGUI.Controls.NumericEditor)panel.Controls.Find("numDistance", true)[0]).Value = 0.25;
            ProgramFixture.Invoke(panel.Controls.Find("btnDefault", true)[0], "OnClick", EventArgs.Empty);
            m_document.ToolStack.AbortAllTools();
            Start("ToolAreaRectangleClick");
            Points(0, 10, 0, 10, 10, 16);
            SetDistance(0);
            Assert.Equal(9.5 * 5.5, Math.Abs(Areas().Last().Props.Contour[0].Area), 6);
        }

        [Fact]
        public void AreaIsFilledWithModuleRowsAndOpensItsProperties()
        {
            BaseSolarArea area = RectangleArea();

            Start("ToolModuleClick");
            // The fill tool's own dialog: vertical mounting chosen, stands between the modules ticked.
            Points(f =>
            {
                Find<ComboBox>(f, "cboMounting").SelectedIndex = 1;
                Find<CheckBox>(f, "cBStandBetweenModul").Checked = true;
                return DialogResult.OK;
            }, 5, 3, 0, 0);

            // Confirmed: the rows are laid, vertical modules on the vertical stand, stands on the ends.
            var props = area.Properties.OfType<GenericFlatProperties>().Single();
            Assert.Equal("vertical", ProgramFixture.Field(props, "moduleOrientation").ToString());
            Assert.Equal("VerticalPedestal.cyg", props.StandFile);
            Assert.True(props.StandOnTheEnds);
            Assert.IsType<GenericFlatGrid>(area.Props.Grid);
            int modules = area.Props.Grid.ModuleCntCommon;
            Assert.True(modules > 0);

            // Its properties from Edit > Properties: a row distance typed switches the automatic shadow distance off; ticked
            // again, it stays on and the rows are laid again at 3 x the modules' projection height.
            m_document.Select(area, false);
            Dialogs.Answer(() => m_program.Click("EditProperties"), f =>
            {
                Find<Brivelin.CyGUI.Controls.NumericEditor>(f, "numRowDistance").Value = 0.5;
                return DialogResult.OK;
            });
            Assert.False(props.ShadowDistAuto);
            Assert.True(area.Props.Grid.ModuleCntCommon > modules);
            List<string> shown = Dialogs.Answer(() => m_program.Click("EditProperties"), f =>
            {
                Find<CheckBox>(f, "cbShaddowDistAuto").Checked = true;
                return DialogResult.OK;
            });
            Assert.Single(shown);
            Assert.True(props.ShadowDistAuto);
            Assert.All(area.FindChildren(typeof(SolarModulRowElement), false).Cast<SolarModulRowElement>(),
                r => Assert.Equal(3 * props.ModulProjectionHeight, r.RowProps.DistanceToNext, 6));
            Assert.Equal(modules, area.Props.Grid.ModuleCntCommon);
        }

        [Fact]
        public void AStandOfAnotherNameTiltsTheModulesFromItsLowToItsHighEnd()
        {
            BaseSolarArea area = RectangleArea();
            Start("ToolModuleClick");
            Points(5, 3, 0, 0);
            var props = area.Properties.OfType<GenericFlatProperties>().Single();

            // A stand of a name the plug-in does not list (as an older drawing names it), confirmed in Edit > Properties:
            // the modules' slope rises from the stand's low to its high end over its depth.
            props.StandFile = "Stand.cyg";
            m_document.Select(area, false);
            Dialogs.Answer(() => m_program.Click("EditProperties"), f => DialogResult.OK);
            Assert.Equal("Stand.cyg", props.StandFile);
            Assert.Equal(props.StandHeight2 - props.StandHeight1, Math.Tan(props.ModuleSlope * Math.PI / 180) * props.StandLengthY, 6);
        }

        [Fact]
        public void AnUnreadableModuleChosenInThePropertiesLeavesTheStand()
        {
            // An area too small for a module: its rows hold none.
            Start("ToolAreaRectangleClick");
            Points(0, 0, 0, 0, 1, 0.5);
            BaseSolarArea area = Areas().Single();
            Start("ToolModuleClick");
            Points(0.5, 0.25, 0, 0);
            var props = area.Properties.OfType<GenericFlatProperties>().Single();
            string stand = props.StandFile;

            // A module file that can't be read, chosen in Edit > Properties: the stand stays.
            m_document.Select(area, false);
            string module = UnreadableModule();
            Dialogs.Answer(() => m_program.Click("EditProperties"), f =>
            {
                Find<Brivelin.CyGUI.Controls.CatalogFileSelector>(f, "catalogFileSelector").File = module;
                return DialogResult.OK;
            });
            Assert.Equal(stand, props.StandFile);
        }

        [Fact]
        public void AModuleChosenInACancelledPropertiesDialogLeavesTheAreasModule()
        {
            Start("ToolAreaRectangleClick");
            Points(0, 0, 0, 0, 1, 0.5);
            BaseSolarArea area = Areas().Single();
            Start("ToolModuleClick");
            Points(0.5, 0.25, 0, 0);
            var props = area.Properties.OfType<GenericFlatProperties>().Single();
            var module = new DisposableNode();
            props.SolarModule = module;

            // The dialog's copy loads another module and is cancelled: the area's module node is still whole.
            m_document.Select(area, false);
            string file = UnreadableModule();
            Dialogs.Answer(() => m_program.Click("EditProperties"), f =>
            {
                Find<Brivelin.CyGUI.Controls.CatalogFileSelector>(f, "catalogFileSelector").File = file;
                return DialogResult.Cancel;
            });
            Assert.Same(module, props.SolarModule);
            Assert.False(module.Disposed);
        }

        [Fact]
        public void GridOriginIsSetAtTheClickedPoint()
        {
            BaseSolarArea area = RectangleArea();

            Start("PlantOriginSetIconClick");
            Points(5, 3, 2, 1);

            Assert.Equal(2.0, area.Props.Grid.Pos.x, 6);
            Assert.Equal(1.0, area.Props.Grid.Pos.y, 6);
        }
    }
}
