using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Controls;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.PlugIns.SolarPlants.PartsList;
using Brivelin.PlugIns.SolarPlants.Plants;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.PlugIn;
using Brivelin.ZenlaFen.Tests;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolarPlants.Tests
{
    /// <summary>The mounting of a roof plant and the parts lists with their prices.</summary>
    [Collection("Program")]
    public class SolarPlantsMountingTests : SolarPlantsTest
    {
        public SolarPlantsMountingTests(ProgramFixture program) : base(program)
        {
        }

        /// <summary>A plant of two modules side by side laid by the "on roof" how-tool on the south surface (both on its hip-narrowed surface), its dialogs answered.</summary>
        private BaseSolarPlant Plant(Action<Control> beforeClick = null)
        {
            Roof();
            var defaults = (BaseSolarPlantProperties)Application.BaseProps.FindBaseProperties(typeof(BaseSolarPlant), 0, typeof(BaseSolarPlantProperties));
            int count = defaults.CountX;
            defaults.CountX = 2;
            try
            {
                Dialogs.Answer(() => Start("NewSolarPlantClick"), f => DialogResult.OK);
                beforeClick?.Invoke(m_document.ToolStack.Peek().OptionsControl);
                Points(3, 1);
            }
            finally
            {
                defaults.CountX = count;
            }
            return Objects<BaseSolarPlant>().Single();
        }

        [Fact]
        public void RailsHooksAndClampsAreLaidFromTheMountingSystem()
        {
            BaseSolarPlant plant = Plant();
            RoofMountingResult result = plant.PlantProps.MountingResult;
            double width = plant.PlantProps.GetPlantWidth(plant.PanelProps, false);

            // The rail system's single rail: two rails across the row of two modules, each over both.
            Assert.Equal(2, result.ProfileAxesH.Count);
            Assert.Empty(result.ProfileAxesV);
            Assert.All(result.ProfileAxesH, rail => Assert.True(rail.Length > width));
            // Roof hooks on the rafters under each rail (at most the rafter spacing of 0.8 apart).
            foreach (Line3 rail in result.ProfileAxesH)
            {
                List<double> hooks = result.AnchorPositions.Where(a => Math.Abs(a.y - rail.p1.y) < 1e-6).Select(a => a.x).OrderBy(x => x).ToList();
                Assert.True(hooks.Count >= 2);
                Assert.All(hooks.Zip(hooks.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 0.1, 0.8));
            }
            // End clamps at the row's ends, mid clamps between the modules, on both rails.
            Assert.Equal(4, result.EndClampPositions.Count);
            Assert.Equal(2, result.MidClampPositions.Count);

            // The plant's parts list counts them: two rails of 4 m, the hooks, the clamps and the modules.
            Dictionary<string, double> list = plant.PartsListProps.PartsList.ItemList.ToDictionary(i => i.ArticleNumber, i => i.Amount);
            Assert.Equal(2, list["4536"]);
            Assert.Equal(result.AnchorPositions.Count, list["3536"]);
            Assert.Equal(4, list["1536"]);
            Assert.Equal(2, list["2536"]);
            Assert.Equal(2, list["5537"]);
        }

        [Fact]
        public void ModulesUnderAHoleGetNoMountingNorListEntries()
        {
            // The hole tool's rectangle over the left corners of the first of the two modules takes it out.
            BaseSolarPlant plant = Plant();
            Poly3 first = plant.GetPanelPolys(true).OrderBy(p => p.GetBBox().min.x).First();
            BBox3 box = first.GetBBox();
            Dialogs.Answer(() =>
            {
                Start("PlantHoleHowRectangle");
                m_program.HandPoint(box.min.x + 0.1, (box.min.y + box.max.y) / 2);
                m_program.HandPoint(box.min.x - 0.2, box.min.y - 0.2);
                m_program.HandPoint(box.min.x + 0.2, box.max.y + 0.2);
            }, f => DialogResult.OK);
            Assert.Single(plant.GetPanelPolys(true));
            Assert.Equal(1, plant.PlantProps.GetNumberOfModules());

            // The remaining module's mounting: two rails, its two end clamps on each, no mid clamp.
            RoofMountingResult result = plant.PlantProps.MountingResult;
            Assert.Equal(2, result.ProfileAxesH.Count);
            Assert.Equal(4, result.EndClampPositions.Count);
            Assert.Empty(result.MidClampPositions);
            // The hole tool's change has built the plant's list anew: one module.
            Assert.Equal(1, plant.PartsListProps.PartsList.ItemList.Single(i => i.ArticleNumber == "5537").Amount);

            // Edit > Properties on the plant, confirmed: its list is built anew for the one module.
            m_document.Select(plant, false);
            Menu("EditMenu", "EditProperties", f => DialogResult.OK);
            Dictionary<string, double> list = plant.PartsListProps.PartsList.ItemList.ToDictionary(i => i.ArticleNumber, i => i.Amount);
            Assert.Equal(1, list["5537"]);
            Assert.Equal(4, list["1536"]);
            Assert.False(list.ContainsKey("2536") && list["2536"] > 0);
        }

        [Fact]
        public void PricesEditedInTheCalculationDialogPriceThePlantsListAndTheToolboxSum()
        {
            // The calculation button of the mounting panel in the running tool's options window: the roof hooks at 12.50, end clamps at 3.
            Plant(_ => Dialogs.Answer(() => ((Button)ProgramFixture.Field(All(System.Windows.Forms.Application.OpenForms.OfType<Brivelin.CyCore.Tools.ToolOptionsWindow>().Single()).OfType<MountingOptionsControl>().Single(), "btnCalculation")).PerformClick(), dialog =>
            {
                ((NumericEditor)ProgramFixture.Field(dialog, "_numRoofHookPrice")).Value = 12.5;
                ((NumericEditor)ProgramFixture.Field(dialog, "_numEndClampsPrice")).Value = 3.0;
                return DialogResult.OK;
            }));
            BaseSolarPlant plant = Objects<BaseSolarPlant>().Single();

            List<PartsListItem> items = plant.PartsListProps.PartsList.ItemList.ToList();
            PartsListItem hooks = items.Single(i => i.ArticleNumber == "3536");
            Assert.Equal(12.5, hooks.DisplayPrice);
            Assert.Equal(12.5 * plant.PlantProps.MountingResult.AnchorPositions.Count, hooks.Price, 6);
            Assert.Equal(3.0 * 4, items.Single(i => i.ArticleNumber == "1536").Price, 6);

            // The toolbox's parts-list pane: its first entry sums the lists of all plants.
            var pane = All(m_program.Window).OfType<PartsListHandlingControl>().Single();
            m_program.Window.ActivateToolboxItem(pane);
            var plants = (ComboBox)ProgramFixture.Field(pane, "cboPlantList");
            plants.SelectedIndex = 0;
            var grid = (DataGridView)ProgramFixture.Field(pane, "dataGridPartsList");
            Assert.Equal(items.Count, grid.Rows.Count);
            Assert.Equal(items.Sum(i => i.Price).ToString("C"), ((Label)ProgramFixture.Field(pane, "lblSumValue")).Text);
        }

        [Fact]
        public void AFlatAreasListFollowsItsModuleRows()
        {
            // A 10 x 6 area, module rows laid into it, their origin set: the list is built anew from the rows.
            Start("ToolAreaRectangleClick");
            Points(0, 0, 0, 0, 10, 6);
            BaseSolarArea area = Objects<BaseSolarArea>().Single();
            Start("ToolModuleClick");
            Points(5, 3, 0, 0);
            Start("PlantOriginSetIconClick");
            Points(5, 3, 2, 1);

            int modules = area.Props.Grid.ModuleCntCommon;
            Assert.True(modules > 0);
            var listProps = (SolarPlantPartsListProperties)area.Properties.GetTypedObject(typeof(SolarPlantPartsListProperties));
            Dictionary<string, double> list = listProps.PartsList.ItemList.ToDictionary(i => i.ArticleNumber, i => i.Amount);
            // The area's module (its file *\Flat\...\SV-235-2.cyg is the article SV-235-2), the flat roof rails, the stands and the clamps.
            Assert.Equal(modules, list["5538"]);
            Assert.Contains("4537", list.Keys);
            Assert.Contains("6536", list.Keys);
            Assert.Contains("1536", list.Keys);
            Assert.Contains("2536", list.Keys);

            // The toolbox pane shows it as its only plant.
            var pane = All(m_program.Window).OfType<PartsListHandlingControl>().Single();
            m_program.Window.ActivateToolboxItem(pane);
            Assert.Equal(list.Count, ((DataGridView)ProgramFixture.Field(pane, "dataGridPartsList")).Rows.Count);
        }
    }
}
