using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Support;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.ConstructionalParts.Tests
{
    /// <summary>The pages of the properties dialogs of objects made with the plug-in's tools, and picking those objects in the plan.</summary>
    [Collection("Constructional parts program")]
    public class PageLayoutTests : IDisposable
    {
        private readonly ProgramFixture m_program;
        private readonly Document m_document;

        public PageLayoutTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
            m_document = m_program.NewDocument();
        }

        public void Dispose()
        {
            Application.DocManager.CloseDocument(m_document);
        }

        private ViewMap View
        {
            get { return (ViewMap)Application.ActiveView.ViewMap; }
        }

        /// <summary>Ends the running tools (Escape), clicks the entry of the key in the main window and then the points in the view; the dialogs shown are answered with OK.</summary>
        private void Use(string key, params double[] xy)
        {
            if (xy.Length > 0)
                m_document.ToolStack.AbortAllTools();
            Dialogs.Answer(() =>
            {
                m_program.Click(ResourceHelper.GetGuid(key).ToString());
                // An entry left ticked by an earlier job is unticked by the click: the user clicks it once more.
                if (xy.Length > 0 && m_document.ToolStack.Count == 0)
                    m_program.Click(ResourceHelper.GetGuid(key).ToString());
                for (int i = 0; i + 1 < xy.Length; i += 2)
                    View.HandPoint(new Vector3(xy[i], xy[i + 1], 0));
            }, f => DialogResult.OK);
        }

        /// <summary>What a click at the point selects, after the running tools are ended.</summary>
        private object Picked(double x, double y)
        {
            m_document.ToolStack.AbortAllTools();
            View.HandPoint(new Vector3(x, y, 0));
            return m_document.SelectedObjects.Cast<object>().SingleOrDefault();
        }

        /// <summary>The pages shown and the places where a control can't be read, of the dialog that the action opens (answered with Cancel).</summary>
        private void Look(Action open, List<Type> pages, List<string> faults)
        {
            Dialogs.Answer(open, form =>
            {
                pages.AddRange(All(form).OfType<Brivelin.CyGUI.Base.CyDialogPage>().Select(p => p.GetType()));
                faults.AddRange(Dialogs.LayoutFaults(form).Select(f => form.Text + ": " + f));
                return DialogResult.Cancel;
            });
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void ThePagesOfThePartsDialogsShowEachControlInsideThemAndOverNoOther()
        {
            // Each kind, then how it is placed, as a user clicks them (a how entry clicked unticks the how entries of the other kinds).
            Use("SupportRectTool");
            Use("SupportHowFree", 20, 0);
            Use("WallDivideRoom");
            Use("WallHow2", 20, 10, 26, 10);
            Use("WallOuter");
            Use("WallHow2", 0, 0, 6, 0);
            Use("CeilingHowRect", 0, 10, 6, 14);
            Use("FoundationToolRect", 10, 0, 12, 2);
            Use("FoundationToolSingleStrip", 10, 10, 14, 10);
            Use("WallHow2", 0, 20, 8, 20);
            Use("WindowToolConstruction", 4, 20);
            var pages = new List<Type>();
            var faults = new List<string>();
            // Each object picked in the plan, then Edit > Properties.
            foreach (double[] at in new[] { new[] { 3.0, 0 }, new[] { 3.0, 12 }, new[] { 11.0, 1 }, new[] { 12.0, 10 }, new[] { 20.0, 0 }, new[] { 23.0, 10 }, new[] { 4.0, 20 } })
            {
                Assert.True(Picked(at[0], at[1]) != null, "nothing picked at " + at[0] + ", " + at[1]);
                Look(() => m_program.Click("EditProperties"), pages, faults);
            }
            // The hole tool's options: its Properties button.
            Use("HoleWallTool");
            Use("HoleHowFree");
            Button properties = System.Windows.Forms.Application.OpenForms.OfType<Brivelin.CyCore.Tools.ToolOptionsWindow>().Where(w => w.Visible)
                .SelectMany(w => w.Controls.OfType<Brivelin.CyCore.Tools.ToolOptionsControl>()).Single(c => c.ParentTool == m_document.ToolStack.Peek()).Controls.OfType<Button>().Single();
            Look(properties.PerformClick, pages, faults);
            // Each of the pages laid out from their resources was shown.
            Assert.Empty(new[] { typeof(Layer.LayoutPropertiesPage), typeof(Ceiling.CeilingPropertiesPage), typeof(Foundation.FoundationPropertiesPage),
                typeof(Foundation.StripFoundationPropertiesPage), typeof(Support.SupportPropertyPage), typeof(Wall.DivideRoomWallPropertyPage),
                typeof(OpeningConstruction.WindowConstructionPropertiesPage), typeof(Openings.HolePropertiesPage), typeof(Openings.HoleRepTopViewPage) }.Except(pages));
            Assert.Empty(faults);
        }

        [Fact]
        public void AClickInThePlanPicksASupportAChimneyAndAWindowByConstruction()
        {
            Use("SupportRectTool", 3, 3);
            Use("Chimney1", 10, 3);
            Use("WallHow2", 0, 10, 8, 10);
            Use("WindowToolConstruction", 4, 10);
            Assert.IsAssignableFrom<BaseSupport>(Picked(3, 3));
            Assert.IsType<BaseChimney>(Picked(10, 3));
            Assert.IsType<BaseWindowConstruction>(Picked(4, 10));
        }
    }
}
