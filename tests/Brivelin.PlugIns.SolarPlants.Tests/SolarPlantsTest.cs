using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.ZenlaFen.Tests;
using FenviVan.MelvaTix.Elements.Roof;
using Infragistics.Win.UltraWinToolbars;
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
            get { return ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "cx")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryID == RoofCategory); }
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
}
