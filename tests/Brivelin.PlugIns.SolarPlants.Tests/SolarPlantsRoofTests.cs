using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.ZenlaFen.Tests;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolarPlants.Tests
{
    /// <summary>The roof jobs: a solar plant laid on a roof surface of a roof that 004's roof tool inserted.</summary>
    [Collection("Program")]
    public class SolarPlantsRoofTests : IDisposable
    {
        private static readonly Guid RoofCategory = new Guid("{BE556621-0999-4459-87D1-B2B834912D68}");
        private readonly ProgramFixture m_program;
        private readonly Document m_document;

        public SolarPlantsRoofTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
            m_document = m_program.NewDocument();
        }

        public void Dispose()
        {
            Application.DocManager.CloseDocument(m_document);
        }

        private CategoryToolsData Category
        {
            get { return ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "cx")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryID == RoofCategory); }
        }

        private IEnumerable<T> Objects<T>()
        {
            return new IBaseObject[] { m_document.DocumentGroup, m_document.FoilShell }.SelectMany(m_document.GetAllObjects).OfType<T>().Distinct();
        }

        /// <summary>A 10 x 6 rectangle roof at 30 degrees by 004's rectangle roof tool, clicked in the window.</summary>
        private BaseRoofShape Roof()
        {
            var defaults = (RoofShapeProperties)Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape), 0, typeof(RoofShapeProperties));
            double pitch = defaults.DefaultCrease.Pitch;
            defaults.DefaultCrease.Pitch = Math.PI / 6;
            try
            {
                ToolsData parent = Category.CategoryTools[0].SubOrHowTools[0];
                Dialogs.Answer(() =>
                {
                    foreach (Guid id in new[] { RoofCategory, Category.CategoryTools[0].ToolID, parent.ToolID, parent.SubOrHowTools[0].ToolID })
                        m_program.Click(id.ToString());
                    m_program.HandPoint(0, 0);
                    m_program.HandPoint(10, 6);
                }, f => DialogResult.OK);
            }
            finally
            {
                defaults.DefaultCrease.Pitch = pitch;
            }
            return Objects<BaseRoofShape>().Single();
        }

        [Fact]
        public void PlantIsLaidOnTheClickedRoofSurfaceAsAChildOfItsRoof()
        {
            BaseRoofShape roof = Roof();

            // The plug-in's "on roof" entry in the roof category, as its how-tool.
            ToolsData onRoof = Category.CategoryTools.Single(t => t.SubOrHowTools != null && t.SubOrHowTools.Any(h => h.ToolClickHandler != null && h.ToolClickHandler.Method.Name == "NewSolarPlantClick"));
            Dialogs.Answer(() =>
            {
                foreach (Guid id in new[] { RoofCategory, onRoof.ToolID, onRoof.SubOrHowTools[0].ToolID })
                    m_program.Click(id.ToString());
                m_program.HandPoint(5, 1);
            }, f => DialogResult.OK);

            BaseSolarPlant plant = Objects<BaseSolarPlant>().Single();
            Assert.Same(roof, AECRoofElementOf(plant));
            Assert.True(plant.PlantProps.GetNumberOfModules() > 0);
            // The modules lie in the roof's plane: the south surface rises at 30 degrees.
            Assert.Equal(Math.PI / 6, plant.RefNormalRotationXY, 6);
        }

        private static object AECRoofElementOf(BaseSolarPlant plant)
        {
            return Brivelin.CyAEC.Elements.Roof.AECRoofElement.TopRoofElement(plant.Parent as AECElement);
        }
    }
}
