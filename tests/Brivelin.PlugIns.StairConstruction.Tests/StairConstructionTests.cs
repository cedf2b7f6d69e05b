/*
 * Drives the stair plug-in end to end inside the shared program fixture. Each test opens a fresh
 * document and starts a how-tool by clicking the category, tool and how-tool ids in the main
 * window. It then hands model points to the active view and answers the modal stair dialog through
 * a timer armed before the click that opens it. Results are read back from the document's object
 * tree, the tool stack and the stair's typed properties. The program and its default stair
 * properties are shared by every test in the collection, so a test that changes a default puts it
 * back in a finally block, and Dispose closes the document the constructor opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.StairConstruction.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one after another on one fixture, so the window, plug-ins
    /// and registered defaults they touch carry over from test to test.
    /// </summary>
    [Collection("Stair program")]
    public class StairConstructionTests : IDisposable
    {
        private readonly ProgramFixture m_program;
        private readonly Document _document;

        public StairConstructionTests(ProgramFixture program)
        {
            m_program = program;
            // xUnit builds a new instance per test, so every test gets its own new document, which
            // Dispose closes again.
            m_program.EnsureWindow();
            _document = m_program.NewDocument();
        }

        /// <summary>The plug-in's category in the main window.</summary>
        private CategoryToolsData Category
        {
            // Fetches the window's m_categories field through the fixture, treats it as a
            // dictionary and keeps the single CategoryToolsData whose CategoryPlugIn is a
            // StairConstruction; Single throws when there is none or more than one.
            get { return ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryPlugIn is StairConstruction); }
        }

        public void Dispose()
        {
            // Runs after a failing test too, so the next test never finds this document open.
            Application.DocManager.CloseDocument(_document);
        }

        [Fact]
        public void PlugInLoadsAndRegistersTheStairToolsTypeAndProperties()
        {
            Assert.Contains(Application.PlugIns, p => p is StairConstruction);
            CategoryToolsData category = Category;
            // The plug-in offers exactly one tool with three how-tools in this order; Start
            // indexes them, 0 for the two-point stair and 1 for the polygonal one.
            ToolsData tool = category.CategoryTools.Single();
            Assert.Equal("StairConObject", tool.ToolName);
            Assert.Equal(new[] { "StairConObjectHow1", "StairConObjectHow2", "StairConObjectHow3" }, tool.SubOrHowTools.Select(t => t.ToolName));
            // Besides the tools, the stair type and its default properties must be registered,
            // since the other tests read those defaults through FindBaseProperties.
            Assert.Contains(Application.BaseObjectTypes, t => t.ObjectType == typeof(BaseStair));
            Assert.IsType<BaseStairProperties>(Application.BaseProps.FindBaseProperties(typeof(BaseStair)));
        }

        [Fact]
        public void TwoPointStairIsInsertedWithItsWalkingLineAndLabelAfterTheDialog()
        {
            List<string> pages = null;
            string title = null;
            Start(0);
            // Answer only arms a timer, so it is called before the second click that opens the
            // dialog; the timer fires in the dialog's modal loop, the look keeps the title and tab
            // texts, and OK closes it.
            Answer(DialogResult.OK, dialog => { title = dialog.Text; pages = Tabs(dialog); });

            Click(new Vector3(1, 2, 0));
            Click(new Vector3(4, 6, 0));

            // The second point ends a two-point stair, and with the dialog confirmed exactly one
            // stair exists.
            BaseStair stair = Stairs().Single();
            Assert.Equal("StairConObjectHow1", title);
            // Another part's tests may have initialised the plug-ins before: each Initialize adds the pages once more.
            Assert.Equal(new[] { "BaseStairPropertiesPage", "StairStructurePage", "StairHandrailPage", "StairHandrailPage", "StairAperturePage" }, pages.Take(5));
            // Worked length: from (1, 2) to (4, 6) the differences are 3 and 4, so the length is
            // sqrt(9 + 16) = 5; the origin keeps the first point's x of 1.
            Assert.Equal(5.0, ((BaseStairProperties)stair.Properties.GetTypedObject(typeof(BaseStairProperties))).StairLength, 9);
            Assert.Equal(1.0, stair.Transformation.Matrix.Origin.x, 9);
            Assert.IsType<BStairText>(stair.BaseObjectList.Single());
            Assert.Equal("strUndoTextStair2Points", stair.Name);
            // After inserting, the tool stays on top of the stack with its polygon emptied for the
            // next stair.
            Assert.Equal(0, ((StairTool)_document.ToolStack.Peek()).Poly.PointCount);
        }

        [Fact]
        public void PolygonalStairWaitsForEnterShowsLandingsForOtherTypesAndCancelInsertsNothing()
        {
            var defaults = (BaseStairProperties)Application.BaseProps.FindBaseProperties(typeof(BaseStair));
            // Changes the registered defaults so the dialog is built for the Other type; the
            // finally block restores WithHandrail for later tests in the shared program.
            defaults.StairType = eStairType.Other;
            List<string> pages = null;
            try
            {
                Start(1);
                Click(new Vector3(0, 0, 0));
                Click(new Vector3(3, 0, 0));
                // Two points do not end the polygonal tool, unlike the two-point one, so nothing
                // is inserted yet.
                Assert.Empty(Stairs());
                // Armed before the key below opens the dialog; the timer records the tabs and
                // answers Cancel.
                Answer(DialogResult.Cancel, dialog => pages = Tabs(dialog));

                var tool = (StairTool)_document.ToolStack.Peek();
                // Enter is handed straight to the tool on top of the stack with the active view
                // map, and it reports End although the dialog was cancelled.
                Assert.Equal(Tool.Result.End, tool.OnKeyDown(this, new KeyEventArgs(Keys.Return), (IViewMapGeo)Application.ActiveViewMap));
            }
            finally
            {
                defaults.StairType = eStairType.WithHandrail;
            }
            // With the Other type the dialog includes the strLandings page, and the cancelled
            // dialog left no stair behind.
            Assert.Contains("strLandings", pages);
            Assert.Empty(Stairs());
        }

        [Fact]
        public void AStairClickedInThePlanIsPickedAndItsPagesShowEachControlInPlace()
        {
            Start(0);
            Answer(DialogResult.OK, dialog => { });
            Click(new Vector3(1, 2, 0));
            Click(new Vector3(4, 6, 0));
            // With all tools aborted the next click selects instead of adding a point to a stair.
            _document.ToolStack.AbortAllTools();
            // Beside the middle of its walking line, within its width of 1 m.
            Click(new Vector3(2.26, 4.18, 0));
            Assert.IsType<BaseStair>(_document.SelectedObjects.Cast<object>().Single());
            var faults = new List<string>();
            var pages = new List<string>();
            // Dialogs.Answer runs the EditProperties click and answers the properties form it
            // opens with Cancel, after taking its tab texts and the layout faults of its controls.
            Dialogs.Answer(() => m_program.Click("EditProperties"), form =>
            {
                pages = Tabs(form);
                faults = Dialogs.LayoutFaults(form);
                return DialogResult.Cancel;
            });
            Assert.Contains("StairAperturePage", pages);
            Assert.Empty(faults);
        }

        /// <summary>Clicks the stair category, its tool and the how-tool in the main window.</summary>
        private void Start(int howTool)
        {
            ToolsData tool = Category.CategoryTools.Single();
            // Clicks the ids in order (category, its single tool, then the chosen how-tool);
            // Category is looked up afresh for each use.
            foreach (Guid id in new[] { Category.CategoryID, tool.ToolID, tool.SubOrHowTools[howTool].ToolID })
                m_program.Click(id.ToString());
        }

        /// <summary>A click in the active view at that point of the model.</summary>
        private static void Click(Vector3 point)
        {
            ((ViewMap)Application.ActiveViewMap).HandPoint(point);
        }

        private IEnumerable<BaseStair> Stairs()
        {
            // The tool inserts into the view's active foil (in the main window the document's foil shell).
            return new IBaseObject[] { _document.DocumentGroup, _document.FoilShell }.SelectMany(_document.GetAllObjects).OfType<BaseStair>();
        }

        private static List<string> Tabs(Form dialog)
        {
            // Expects exactly one TabControl directly on the form and returns the page texts in
            // tab order.
            return dialog.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(t => t.Text).ToList();
        }

        /// <summary>Answers the next modal dialog with the result, after looking at it.</summary>
        private static void Answer(DialogResult result, Action<Form> look)
        {
            // A Windows Forms timer ticks on the UI thread, also inside the modal loop of
            // ShowDialog, which is how the dialog is answered while the test's click call is still
            // blocked in it.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The last visible modal form is taken as the dialog; until one appears the tick
                // returns and the timer keeps polling every 50 ms.
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                // Disposed before looking, so one Answer handles exactly one dialog even if look
                // takes longer than an interval.
                timer.Dispose();
                look(dialog);
                // Setting DialogResult on a modal form closes it, and ShowDialog returns that
                // result.
                dialog.DialogResult = result;
            };
            timer.Start();
        }
    }
}
