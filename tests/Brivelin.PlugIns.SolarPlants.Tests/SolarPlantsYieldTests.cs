using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.ViewVisibilities;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil.Configuration;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard;
using Brivelin.ZenlaFen.Tests;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolarPlants.Tests
{
    /// <summary>
    /// The yield jobs: the evaluation with the yield picked on the map and a country's tariff, the yield widget, modules
    /// hidden in a view, the plant builder; and the rules of the yield and the tariffs.
    /// </summary>
    [Collection("Program")]
    public class SolarPlantsYieldTests : SolarPlantsTest
    {
        public SolarPlantsYieldTests(ProgramFixture program) : base(program)
        {
        }

        [Fact]
        public void EvaluationShowsItsThreePagesTakesTheYieldPickedOnTheMapAndTheChosenCountrysTariff()
        {
            string[] pages = null;
            double picked = 0;
            SolarResultProperties data = null;
            Dialogs.Answer(() => Start("EvaluationToolClick"), form =>
            {
                TabControl tabs = form.Controls.OfType<TabControl>().Single();
                // (A window opened anew initialises the plug-ins again, which registers their defaults once more.)
                pages = tabs.TabPages.Cast<TabPage>().Select(t => t.Controls[0].GetType().Name).Distinct().ToArray();
                TabPage settings = tabs.TabPages.Cast<TabPage>().First(t => t.Controls[0] is SolarResultParameterPage);
                tabs.SelectedTab = settings;
                data = (SolarResultProperties)((SolarResultParameterPage)settings.Controls[0]).Data;

                // The map opens from its button; a double click on it picks the yield of the region under the mouse.
                Button mapButton = Find<SolarYieldDropDownButton>(settings, "solarYieldDropDownButton");
                mapButton.PerformClick();
                var map = (Control)ProgramFixture.Field(mapButton, "picker");
                ProgramFixture.Invoke(map, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 240, 240, 0));
                ProgramFixture.Invoke(map, "OnDoubleClick", EventArgs.Empty);
                picked = Find<NumericEditor>(settings, "numRegionalSolarYield").Value;

                // Austria's tariff, its first tier changed.
                Find<UniqueStringObjectComboBox>(settings, "cboLocale").SelectedIdentifier = "AT";
                Control tariff = Find<Panel>(settings, "paramsPanel").Controls.Cast<Control>().Single();
                Find<NumericEditor>(tariff, "numLevel1").Value = 0.10;
                return DialogResult.OK;
            });

            Assert.Equal(new[] { "SolarResultPropertiesPage", "SolarResultPlantPage", "SolarResultParameterPage" }, pages);
            // The blank map's one region stands for 950 to 1050 kWh per kWp: its middle is taken.
            Assert.Equal(1.0e6, picked, 6);
            Assert.Equal(1.0e6, data.RegionalSolarYields, 6);
            Assert.Equal("AT", data.ReimbursementData.Locale);
            Assert.Equal(0.10, data.ReimbursementData.Levels[0], 6);
        }

        [Fact]
        public void AnAreasModulesYieldByTheirSlopeAndAzimuthLessThePerformanceRatiosLosses()
        {
            BaseSolarArea area = RectangleArea();
            Start("ToolModuleClick");
            Points(5, 3, 0, 0);
            var result = new SolarResultProperties { RegionalSolarYields = 1.0e6 };

            // The rows of the standard system stand at 19.8 degrees: the table's 10 and 20 degree rows interpolated,
            // facing south 93 % and 97 %, facing east (90 degrees off south) 86 % and 85 %.
            var south = new PlantSection(result, area, new Vector3(0, -1, 0));
            double share = Util.RadiansToDegrees(south.Slope) / 10 - 1;
            Assert.InRange(share, 0.9, 1.0);
            Assert.Equal(0.93 + share * 0.04, south.Effectivity, 6);
            Assert.Equal(0.86 - share * 0.01, new PlantSection(result, area, new Vector3(1, 0, 0)).Effectivity, 6);
            // The performance ratio (95 % inverter, 20 % losses) of 0.75 loses a quarter of the regional yield.
            Assert.Equal((south.Effectivity - 0.25) * 1.0e6, south.EffectiveYield, 3);
        }

        [Fact]
        public void AnEastWestAreasModulesYieldAsTheirTwoFacesDo()
        {
            BaseSolarArea area = RectangleArea();
            Start("ToolModuleOppositeClick");
            Points(5, 3, 0, 0);

            // The opposed rows at 10 degrees facing east and west, both 90 degrees off south: 86 % each.
            var section = new PlantSection(new SolarResultProperties { RegionalSolarYields = 1.0e6 }, area, new Vector3(1, 0, 0));
            Assert.True(section.IsFlatOpposed);
            Assert.Equal(0.86, section.Effectivity, 6);
        }

        [Fact]
        public void EachCountrysTariffPaysEachTierForItsShareOfThePeakPower()
        {
            Assert.Equal(new[] { "DE", "AT", "GB" }, SolarReimbursementData.LocalDataTypes.Keys);
            foreach (string country in SolarReimbursementData.LocalDataTypes.Keys)
            {
                SolarReimbursementData tariff = SolarReimbursementData.CreateDefaultData(country);
                Assert.Equal(country, tariff.Locale);
                double[] limits = { 5, 10, 100, 1000 }, prices = { 0.10, 0.08, 0.06, 0.04 };
                for (int i = 0; i < 4; i++)
                {
                    tariff.Boundaries[i] = limits[i];
                    tariff.Levels[i] = prices[i];
                }
                // 7.5 kWp giving 7500 kWh: two thirds at the first tier's price, a third at the second's.
                Assert.Equal(7500 * (5 / 7.5 * 0.10 + 2.5 / 7.5 * 0.08), tariff.ComputeReimbursementPerYear(7500, 7.5e6), 6);
                // 200 kWp: the tiers up to 5, 10 and 100 kWp and the rest above.
                Assert.Equal(200000 * (5 * 0.10 + 5 * 0.08 + 90 * 0.06 + 100 * 0.04) / 200, tariff.ComputeReimbursementPerYear(200000, 2.0e8), 6);
            }
        }

        [Fact]
        public void TheModulesButtonOfThe3DViewBarHidesTheModulesInTheActiveViewAndShowsThemAgain()
        {
            var tools = (System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, ToolsData>>)ProgramFixture.Field(m_program.Window, "m_ToolStateToolCollection");
            string key = tools.Single(t => t.Value.ToolClickHandler?.Method.Name == "ModulesOnOffClick").Key;
            ViewVisibility shown = Application.ActiveView.ViewMap.ViewMan.ViewVisibilities;

            m_program.Click(key);
            Assert.Contains(typeof(BaseSolarPanel), shown.ExcludedBaseObjectTypes);
            Assert.True(shown.ExcludedSubTypes.Single(s => s.BaseObjectType == typeof(BaseSolarPlant)).Flags[0]);

            m_program.Click(key);
            Assert.DoesNotContain(typeof(BaseSolarPanel), shown.ExcludedBaseObjectTypes);
            Assert.DoesNotContain(shown.ExcludedSubTypes, s => s.BaseObjectType == typeof(BaseSolarPlant));
        }

        [Fact]
        public void ThePlantBuilderThatThePlugInHandsTheCorePutsAFlatRoofAreaWithModuleRowsIntoTheActiveFoil()
        {
            // No entry of the program calls the builder (004's solar panel tools and 022 do not): called as the core hands it out.
            var outline = new Poly3Ex();
            outline.AddContour(new Poly3(new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 6, 0), new Vector3(0, 6, 0) }));
            BaseSolarPlant.SolarPlantbuilder.BuildFlatRoofPlant(m_document, outline, null, null, null);

            BaseSolarArea area = m_document.GetAllObjects(m_document.DocumentGroup).OfType<BaseSolarArea>().Single();
            Assert.Contains(area, Application.ActiveView.ActiveFoil.BaseObjectList.Cast<IBaseObject>());
            Assert.Equal(60.0, Math.Abs(area.Props.Contour[0].Area), 6);
            // Its grid starts at the outline's lowest corner along the world axes, with the standard system's rows.
            Assert.IsType<GenericFlatGrid>(area.Props.Grid);
            Assert.True(area.Props.Grid.Pos.NearEqual(new Vector3(0, 0, 0)));
            Assert.Contains(area.Properties.OfType<SolarModulRowProperties>(), p => Math.Abs(p.DistanceToNext - 0.9973) < 1e-9);
        }

        [Fact]
        public void ThePlantBuilderThatThePlugInHandsTheCoreLaysARoofPlantOfXByYModulesLessTheRemovedOnesOnACrease()
        {
            // No entry of the program calls the builder (004's solar panel tools and 022 do not): called as the core hands it out,
            // on the crease of the roof's south surface as the roof tool picks it. It sets the plant defaults that the roof tool
            // takes too: they are put back afterwards.
            BasePropertiesCollList defaults = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarPlant), 0);
            BaseProperties[] saved = defaults.Select(p => (BaseProperties)p.Clone()).ToArray();
            try
            {
                FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof = Roof();
                Brivelin.CyAEC.Elements.Roof.RoofCrease crease = roof.GetRoofCreaseAtPos(new Vector3(5, 1, 0));
                BaseSolarPlant.SolarPlantbuilder.BuildRoofPlant(m_document, crease, 3, 2, 1);

                BaseSolarPlant plant = Objects<BaseSolarPlant>().Single();
                Assert.Same(crease, plant.ParentRoofCrease);
                Assert.Same(roof, Brivelin.CyAEC.Elements.Roof.AECRoofElement.TopRoofElement(plant.Parent as AECElement));
                // 3 x 2 fields, the last of the first row left out; counted are the modules the plant lays on the crease.
                Assert.Equal(new[] { 3, 2 }, new[] { plant.PlantProps.CountX, plant.PlantProps.CountY });
                Assert.Equal(MountingGridFieldFlags.AttachmentOfflimits, plant.PlantProps.MountingGrid[2, 0]);
                Assert.Equal(plant.GetPanelPolys(true).Count, plant.PlantProps.GetNumberOfModules());
            }
            finally
            {
                defaults.Clear();
                defaults.AddRange(saved);
            }
        }

        /// <summary>The yield widget's entry in the main window's view menu, as the user clicks it.</summary>
        private void ClickWidgetEntry()
        {
            Menu("ViewMenu", SolarPlants.SolarWidgetEntryKey, null);
        }

        [Fact]
        public void TheYieldWidgetOfTheViewMenuShowsTheYearsKWhAndStaysOnForTheNextDocument()
        {
            ClickWidgetEntry();
            try
            {
                SolarWidget widget = System.Windows.Forms.Application.OpenForms.OfType<SolarWidget>().Single();
                Assert.True(widget.Visible);
                Assert.EndsWith(" kWh", ((Label)ProgramFixture.Field(widget, "lblValue")).Text);

                // The last document closed hides the widget and keeps its state in the plug-in's settings (read at the
                // plug-in's start); the next document shows it again.
                Dispose();
                Assert.Empty(System.Windows.Forms.Application.OpenForms.OfType<SolarWidget>());
                var settings = (CyConfigCategory)typeof(SolarPlants).GetField("configCategory", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                Assert.True(settings.GetValue("ShowWidget", false));
                m_program.NewDocument();
                Assert.True(System.Windows.Forms.Application.OpenForms.OfType<SolarWidget>().Single().Visible);
            }
            finally
            {
                ClickWidgetEntry();
                Dispose();
            }
            Assert.Empty(System.Windows.Forms.Application.OpenForms.OfType<SolarWidget>());
        }
    }
}
