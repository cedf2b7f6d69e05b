using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PlugIns.RoofConsEx.Pages;
using Brivelin.PlugIns.RoofConsEx.RoofProfile;
using Brivelin.ZenlaFen.Tests;
using DortaRo.Elements.BarElements;
using DortaRo.Elements.Pages;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using Brivelin.CyAEC.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.RoofConsEx.Tests
{
    /// <summary>Edit > Properties on 002's objects (made by the tools): its pages show the values, and OK writes them back.</summary>
    [Collection("Program")]
    public class RoofConsExPagesTests : IDisposable
    {
        private static readonly Guid RoofCategory = new Guid("{3f85afbc-7ff9-45c3-8b01-71a14d08c6e4}");
        private readonly ProgramFixture m_program;
        private readonly Document _document;

        public RoofConsExPagesTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
            _document = m_program.NewDocument();
            InsertRoof();
        }

        public void Dispose()
        {
            _document.ToolStack.AbortAllTools();
            Application.DocManager.CloseDocument(_document);
        }

        [Fact]
        public void BarsSectionTypedOnItsSizePageReachesTheBar()
        {
            Start("howBarEle2P");
            Click(new Vector3(2, 2, 0));
            Click(new Vector3(1, 1, 0));
            Click(new Vector3(8, 1, 0.5));
            _document.ToolStack.AbortAllTools();
            m_program.Click("Select");
            Click(new Vector3(7.5, 1, 0));

            var faults = new List<string>();
            EditProperties(form =>
            {
                faults.AddRange(Dialogs.LayoutFaults(form));
                // The bar placed by the two-point tool keeps it as its 3D tool: its position page is shown.
                Assert.Single(All(form).OfType<BarElePositionPage>());
                Editor(form, "numWidth").Value = 0.12m;
                Editor(form, "numHeight").Value = 0.24m;
            });

            BarBaseElement bar = Objects<BarBaseElement>().Single();
            Assert.Empty(faults);
            Assert.Equal(0.12, bar.CrossSectionWidth, 9);
            Assert.Equal(0.24, bar.CrossSectionHeight, 9);
        }

        [Fact]
        public void WindZonesWidthsAreShownAndWrittenBack()
        {
            // The plan picks the roof first; clicking again where it lies steps through what lies there, to the wind zone.
            RoofWindZoneElement zone = ClickUntilSelected<RoofWindZoneElement>(new Vector3(3, 4, 0));
            double width90 = zone.WindProperties.Width_90;
            Assert.True(width90 > 0);

            var faults = new List<string>();
            decimal shown = 0;
            EditProperties(form =>
            {
                faults.AddRange(Dialogs.LayoutFaults(form));
                shown = Editor(form, "numWidth90").Value;
                All(form).OfType<CheckBox>().Single(c => c.Name == "chkAutomatic").Checked = false;
                Editor(form, "numWidth0").Value = 7m;
            });

            Assert.Empty(faults);
            Assert.Equal(width90, (double)shown, 3);
            Assert.False(zone.WindProperties.Automatic);
            Assert.Equal(7.0, zone.WindProperties.Width_0, 9);
        }

        [Fact]
        public void SheetCladdingTickedInTheRoofsDialogIsTheRoofsAndShownAgain()
        {
            m_program.Click("Select");
            Click(new Vector3(3, 4, 0));
            var faults = new List<string>();
            EditProperties(form =>
            {
                faults.AddRange(PageFaults(form));
                TrapezProfileCladdingPage page = All(form).OfType<TrapezProfileCladdingPage>().Single();
                page.Controls.OfType<CheckBox>().Single().Checked = true;
                Editor(page, "numLedgeHeight").Value = 0.05m;
            });
            Assert.Empty(faults);

            // Each roof surface (none of the wind zones laid over them) gets a cladding area of trapezoidal sheets.
            Assert.Equal(4, Objects<SheetCladdingAreaElement>().Count(a => a.Parent.GetType() == typeof(BaseRoofSurface) && a.FindChildren(typeof(TrapezoidaleElement), false).Count > 0));
            Assert.Equal(4, Objects<SheetCladdingAreaElement>().Count());

            // The roof is clad with the profile ticked; a cladding area clicked in the plan (clicking again where it lies)
            // shows it again in its Edit > Properties (its roof's dialog), and a value changed there is the roof's.
            var crease = (Crease)Objects<BaseRoofShape>().Single().ShapeProps.DefaultCrease;
            Assert.Same(crease.TrapezCladding, crease.CurrentSheetProfileData);
            Assert.Equal(0.05, crease.TrapezCladding.LedgeHeight, 9);
            ClickUntilSelected<SheetCladdingAreaElement>(new Vector3(3, 4, 0));
            bool ticked = false;
            decimal height = 0;
            EditProperties(form =>
            {
                TrapezProfileCladdingPage page = All(form).OfType<TrapezProfileCladdingPage>().Single();
                ticked = page.Controls.OfType<CheckBox>().Single().Checked;
                height = Editor(page, "numLedgeHeight").Value;
                Editor(page, "numLedgeHeight").Value = 0.06m;
            });
            Assert.True(ticked);
            Assert.Equal(0.05m, height);
            Assert.Equal(0.06, ((Crease)Objects<BaseRoofShape>().Single().ShapeProps.DefaultCrease).TrapezCladding.LedgeHeight, 9);
        }

        [Fact]
        public void ProfilePairOfEachSectionIsShownUnderItsSectionAndWrittenBack()
        {
            m_program.Click("Select");
            Click(new Vector3(3, 4, 0));
            var shown = new List<decimal>();
            EditProperties(form =>
            {
                List<RoofProfilePairPage> pairs = All(form).OfType<RoofProfilePairPage>().ToList();
                Assert.Equal(new[] { 0, 1, 2, 3 }, pairs.Select(p => p.Index));
                foreach (RoofProfilePairPage pair in pairs)
                {
                    ((TabControl)pair.Parent.Parent).SelectedTab = (TabPage)pair.Parent;
                    shown.Add(Editor(pair, "numOppositeSection").Value);
                }
                Editor(pairs[0], "numOppositeSection").Value = 2m;
            });

            // No section of the new roof has an opposite one yet; the one typed is the first section's. The roof keeps it and is
            // picked where it is: after OK, moved 10 m (its outline on the sections its dialog gave it) and back by Undo.
            Action<double> pairedAt = y =>
            {
                List<RoofSection> sections = Objects<BaseRoofShape>().Single().ShapeProps.RoofSections;
                Assert.Same(sections[1], sections[0].OppositeSection);
                Assert.Contains(((ViewMap2D)Application.ActiveViewMap).ObjectsAtPoint(new Vector3(3, y, 0)), s => s.BaseObject is BaseRoofShape);
            };
            Assert.Equal(new decimal[4], shown);
            pairedAt(4);
            m_program.Click("MoveSelection");
            Click(new Vector3(0, 0, 0));
            Click(new Vector3(0, 10, 0));
            pairedAt(14);
            m_program.Click("Undo");
            pairedAt(4);
        }

        [Fact]
        public void FlatRoofWarningShowsItsMessageBoxAndButtonEachInPlace()
        {
            // No part of the program opens the warning: it is shown as its callers would, with a message and caption.
            var faults = new List<string> { "not shown" };
            using (var warning = new FenviVan.MelvaTix.Elements.FlatRoof.FlatRoofWarning1055("The roof is steeper than the standard's wind zones cover.", "DIN 1055"))
                Dialogs.Answer(() => warning.ShowDialog(m_program.Window), form =>
                {
                    faults = Dialogs.LayoutFaults(form);
                    return DialogResult.OK;
                });
            Assert.Empty(faults);
        }

        /// <summary>Edit > Properties in the main window; the dialog is looked at, then answered.</summary>
        private void EditProperties(Action<Form> look, DialogResult answer = DialogResult.OK)
        {
            // A failed look cancels the dialog, so that it does not stay open for the tests that follow.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo failed = null;
            Dialogs.Answer(() => m_program.Click("EditProperties"), form =>
            {
                try
                {
                    look(form);
                    return answer;
                }
                catch (Exception e)
                {
                    failed = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e);
                    return DialogResult.Cancel;
                }
            });
            if (failed != null)
                failed.Throw();
        }

        /// <summary>The layout faults of 002's pages in a dialog that shows other parts' pages too, each tab shown as a user clicks it.</summary>
        private static List<string> PageFaults(Form form)
        {
            var faults = new List<string>();
            foreach (CyDialogPage page in All(form).OfType<CyDialogPage>().Where(p => p.GetType().Assembly == typeof(RoofConsEx).Assembly))
            {
                var tab = (TabPage)page.Parent;
                ((TabControl)tab.Parent).SelectedTab = tab;
                System.Windows.Forms.Application.DoEvents();
                if (string.IsNullOrEmpty(tab.Text) || tab.Text.StartsWith("$"))
                    faults.Add("tab without text: " + tab.Text);
                faults.AddRange(Dialogs.LayoutFaults(page));
            }
            return faults;
        }

        private static NumericUpDown Editor(Control parent, string name)
        {
            return All(parent).OfType<NumericUpDown>().Single(e => e.Name == name);
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>A roof over (0,0)-(6,5) drawn by 004's rectangle tool, its dialog answered.</summary>
        private void InsertRoof()
        {
            CategoryToolsData roofs = ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryPlugIn != null && c.CategoryPlugIn.GetType().Name == "RoofConstruction");
            ToolsData tool = roofs.CategoryTools[0], rectangle = tool.SubOrHowTools[0];
            Dialogs.Answer(() =>
            {
                foreach (Guid id in new[] { roofs.CategoryID, tool.ToolID, rectangle.ToolID, rectangle.SubOrHowTools[0].ToolID })
                    m_program.Click(id.ToString());
                Click(new Vector3(0, 0, 0));
                Click(new Vector3(6, 5, 0));
            }, form => DialogResult.OK);
        }

        /// <summary>Clicks the entry in the window: its category, then each tool down to it.</summary>
        private void Start(string name)
        {
            m_program.Click(RoofCategory.ToString());
            CategoryToolsData category = ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryID == RoofCategory);
            foreach (ToolsData tool in PathTo(category.CategoryTools, name))
                m_program.Click(tool.ToolID.ToString());
        }

        /// <summary>The entries from the list down to the (last) tool of that name, or null.</summary>
        private static List<ToolsData> PathTo(ToolsDataList tools, string name)
        {
            foreach (ToolsData tool in tools.Cast<ToolsData>().Reverse())
            {
                List<ToolsData> below = tool.ToolName == name ? new List<ToolsData>() : tool.SubOrHowTools == null ? null : PathTo(tool.SubOrHowTools, name);
                if (below != null)
                {
                    below.Insert(0, tool);
                    return below;
                }
            }
            return null;
        }

        /// <summary>The select tool clicked at the point until it selects an object of the kind (a click again steps to the next object there).</summary>
        private T ClickUntilSelected<T>(Vector3 point)
        {
            m_program.Click("Select");
            for (int i = 0; i < 8 && !(_document.SelectedObjects.SingleOrDefault() is T); i++)
                Click(point);
            return Assert.IsType<T>(_document.SelectedObjects.Single());
        }

        private static void Click(Vector3 point)
        {
            ((ViewMap)Application.ActiveViewMap).HandPoint(point);
        }

        private IEnumerable<T> Objects<T>()
        {
            return new IBaseObject[] { _document.DocumentGroup, _document.FoilShell }.SelectMany(_document.GetAllObjects).OfType<T>().Distinct();
        }
    }
}
