using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Controls;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.ZenlaFen.Tests;
using FenviVan.MelvaTix.Elements.Roof;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolarPlants.Tests
{
    /// <summary>
    /// What the plug-in's tests share: a new document in the fixture's main window, the plug-in's tools started by
    /// clicking their entries in the window, points handed through the view.
    /// </summary>
    public abstract class SolarPlantsTest : IDisposable
    {
        protected static readonly Guid RoofCategory = new Guid("{BE556621-0999-4459-87D1-B2B834912D68}");
        protected readonly ProgramFixture m_program;
        protected readonly Document m_document;

        protected SolarPlantsTest(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
            m_document = m_program.NewDocument();
        }

        /// <summary>Closes every open document (a test may open more than its own).</summary>
        public void Dispose()
        {
            foreach (Document document in Application.DocList.ToArray())
                Application.DocManager.CloseDocument(document);
        }

        protected CategoryToolsData Category
        {
            get { return ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryID == RoofCategory); }
        }

        protected IEnumerable<T> Objects<T>()
        {
            return new IBaseObject[] { m_document.DocumentGroup, m_document.FoilShell }.SelectMany(m_document.GetAllObjects).OfType<T>().Distinct();
        }

        /// <summary>A 10 x 6 rectangle roof at 30 degrees by 004's rectangle roof tool, clicked in the window.</summary>
        protected BaseRoofShape Roof()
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

        /// <summary>A 10 x 6 flat-roof area drawn by rectangle on the plane chosen by the first click.</summary>
        protected BaseSolarArea RectangleArea()
        {
            Start("ToolAreaRectangleClick");
            Points(0, 0, 0, 0, 10, 6);
            return Objects<BaseSolarArea>().Single();
        }

        /// <summary>A module file that can't be read as a model: text where the model's data should be.</summary>
        protected string UnreadableModule()
        {
            string file = System.IO.Path.Combine(m_program.TempFolder, "Unreadable.cyg");
            System.IO.File.WriteAllText(file, "no model");
            return file;
        }

        /// <summary>A scene node that notes its disposal, as a node loaded from a model file frees its resources.</summary>
        [Serializable]
        protected class DisposableNode : Brivelin.CyVisu.SceneGraph.GroupNode, IDisposable
        {
            public bool Disposed;

            public void Dispose() { Disposed = true; }
        }

        private static IEnumerable<ToolsData> Entries(ToolsData tool)
        {
            return new[] { tool }.Concat(tool.SubOrHowTools ?? new ToolsDataList());
        }

        /// <summary>
        /// Starts the plug-in's tool whose handler has the name as a user does: its category, its tool and its how-tool
        /// clicked in the main window (which hands a how-tool the id of the tool it belongs to).
        /// </summary>
        protected void Start(string handler)
        {
            Func<ToolsData, bool> named = t => t.ToolClickHandler?.Method.Name == handler;
            ToolsData tool = Category.CategoryTools.First(t => Entries(t).Any(named));
            ToolsData how = Entries(tool).First(named);
            m_program.Click(RoofCategory.ToString());
            m_program.Click(tool.ToolID.ToString());
            if (how != tool)
                m_program.Click(how.ToolID.ToString());
        }

        /// <summary>Clicks the points in the view; the dialogs shown get the answer (OK when none) and are listed.</summary>
        protected List<string> Points(Func<Form, DialogResult> answer, params double[] xy)
        {
            return Dialogs.Answer(() =>
            {
                for (int i = 0; i + 1 < xy.Length; i += 2)
                    m_program.HandPoint(xy[i], xy[i + 1]);
            }, answer ?? (f => DialogResult.OK));
        }

        protected List<string> Points(params double[] xy)
        {
            return Points(null, xy);
        }

        /// <summary>Clicks the entry of the main window's menu; the dialogs shown get the answer and are listed.</summary>
        protected List<string> Menu(string menu, string key, Func<Form, DialogResult> answer)
        {
            var manager = (UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            var item = (ToolStripMenuItem)manager.Toolbars["MainMenubar"].ToolStrip.Items[menu];
            return Dialogs.Answer(item.DropDownItems[key].PerformClick, answer);
        }

        protected static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        protected static T Find<T>(Control control, string name) where T : Control
        {
            return All(control).OfType<T>().First(c => c.Name == name);
        }
    }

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
