using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Controls;
using Brivelin.ZenlaFen.Tests;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolarPlants.Tests
{
    /// <summary>The roof jobs: a solar plant laid on a roof surface of a roof that 004's roof tool inserted.</summary>
    [Collection("Program")]
    public class SolarPlantsRoofTests : SolarPlantsTest
    {
        public SolarPlantsRoofTests(ProgramFixture program) : base(program)
        {
        }

        /// <summary>A plant laid by the plug-in's "on roof" how-tool, clicked on the south surface, its dialogs answered.</summary>
        private BaseSolarPlant Plant()
        {
            Dialogs.Answer(() =>
            {
                Start("NewSolarPlantClick");
                m_program.HandPoint(5, 1);
            }, f => DialogResult.OK);
            return Objects<BaseSolarPlant>().Single();
        }

        [Fact]
        public void PlantIsLaidOnTheClickedRoofSurfaceAsAChildOfItsRoof()
        {
            BaseRoofShape roof = Roof();

            BaseSolarPlant plant = Plant();
            Assert.Same(roof, AECRoofElementOf(plant));
            Assert.True(plant.PlantProps.GetNumberOfModules() > 0);
            // The modules lie in the roof's plane: the south surface rises at 30 degrees.
            Assert.Equal(Math.PI / 6, plant.RefNormalRotationXY, 6);
        }

        [Fact]
        public void HolesAreCutIntoARoofPlantByPolygonAndRectangle()
        {
            Roof();
            // One module, 5.8 to 7.4 across and 0.57 to 1.43 up in plan.
            BaseSolarPlant plant = Plant();
            Assert.Single(plant.GetPanelPolys(true));

            // The plant is picked, then the hole drawn: a triangle on the module (no corner of it inside) keeps it.
            Dialogs.Answer(() =>
            {
                Start("PlantHoleHowPoly");
                m_program.HandPoint(6.5, 1);
                foreach (double[] p in new[] { new[] { 6.2, 0.8 }, new[] { 6.8, 0.8 }, new[] { 6.5, 1.2 }, new[] { 6.2, 0.8 } })
                    m_program.HandPoint(p[0], p[1]);
            }, f => DialogResult.OK);
            Assert.Single(plant.UserPlantHoles);
            Assert.Single(plant.GetPanelPolys(true));

            // A rectangle over the whole module takes it out.
            Dialogs.Answer(() =>
            {
                Start("PlantHoleHowRectangle");
                m_program.HandPoint(6.5, 1);
                m_program.HandPoint(5.5, 0.4);
                m_program.HandPoint(7.6, 1.6);
            }, f => DialogResult.OK);
            Assert.Equal(2, plant.UserPlantHoles.Count);
            Assert.Empty(plant.GetPanelPolys(true));
        }

        /// <summary>A plant whose one module a rectangle hole took out.</summary>
        private BaseSolarPlant PlantWithHole()
        {
            Roof();
            BaseSolarPlant plant = Plant();
            Dialogs.Answer(() =>
            {
                Start("PlantHoleHowRectangle");
                m_program.HandPoint(6.5, 1);
                m_program.HandPoint(5.5, 0.4);
                m_program.HandPoint(7.6, 1.6);
            }, f => DialogResult.OK);
            Assert.Empty(plant.GetPanelPolys(true));
            return plant;
        }

        [Fact]
        public void HoleIsRemovedFromARoofPlantByClickingIt()
        {
            BaseSolarPlant plant = PlantWithHole();

            Dialogs.Answer(() =>
            {
                Start("PlantHoleHowRemove");
                m_program.HandPoint(6.5, 1);
            }, f => DialogResult.OK);
            Assert.Empty(plant.UserPlantHoles);
            Assert.Single(plant.GetPanelPolys(true));
        }

        [Fact]
        public void SingleModuleIsRemovedByThePlantsModuleLayoutTask()
        {
            Roof();
            BaseSolarPlant plant = Plant();

            // The plant's task (its menu in the document tree) starts the module tool; a click on the module switches it off.
            var tasks = new CustomTaskList();
            Assert.True(plant.AddCustomTasks(tasks));
            tasks.Single().OnClick(plant, EventArgs.Empty);
            m_program.HandPoint(6.5, 1);
            Assert.Empty(plant.GetPanelPolys(true));
            Assert.Single(plant.GetPanelPolys(false));
        }

        [Fact]
        public void EvaluationOfAPlantLaidFromTheRoofToolShowsItsYield()
        {
            Roof();
            Plant();
            double energy = 0;
            Dialogs.Answer(() => Start("EvaluationToolClick"), form =>
            {
                Control page = form.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(t => t.Controls[0]).First(c => c is SolarResultPropertiesPage);
                energy = ((NumericEditor)page.Controls.Find("numEnergyPerYear", true).Single()).Value;
                return DialogResult.OK;
            });
            Assert.True(energy > 0, energy.ToString());
        }

        [Fact]
        public void ClicksBesideTheModulesOrBesideAHoleChangeNothing()
        {
            Roof();
            BaseSolarPlant plant = Plant();

            // The module tool on the roof beside the plant: the module stays on.
            var tasks = new CustomTaskList();
            plant.AddCustomTasks(tasks);
            tasks.Single().OnClick(plant, EventArgs.Empty);
            m_program.HandPoint(2, 1);
            Assert.Single(plant.GetPanelPolys(true));
            m_document.ToolStack.AbortAllTools();

            // Beside a hole: it stays.
            Dialogs.Answer(() =>
            {
                Start("PlantHoleHowRectangle");
                m_program.HandPoint(6.5, 1);
                m_program.HandPoint(5.5, 0.4);
                m_program.HandPoint(7.6, 1.6);
                Start("PlantHoleHowRemove");
                m_program.HandPoint(2, 1);
            }, f => DialogResult.OK);
            Assert.Single(plant.UserPlantHoles);

            // The document group lists the story's foil once, beside its children, and no walk of the model meets it twice.
            Assert.Single(m_document.DocumentGroup.BaseObjectList.OfType<BFoil>().Where(f => f.BaseObjectList.Contains(plant)));
            Assert.Single(m_document.GetAllObjects(m_document.DocumentGroup).OfType<BaseSolarPlant>());
        }

        private static object AECRoofElementOf(BaseSolarPlant plant)
        {
            return Brivelin.CyAEC.Elements.Roof.AECRoofElement.TopRoofElement(plant.Parent as AECElement);
        }
    }
}
