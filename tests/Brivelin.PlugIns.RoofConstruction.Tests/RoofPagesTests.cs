/*
 * UI tests that drive the roof construction plug-in through its real tool buttons, clicks and
 * property dialogs, then check the roofs, dormers, roof windows and solar panels these build. Each
 * test gets its own new document and first builds a rectangular roof with RectangleRoof. A dialog
 * opened by a click is handled by a callback passed to Dialogs.Answer, which types into named
 * editors on chosen pages and returns OK or Cancel. Helpers find pages by type, show their tab
 * before editing, walk nested controls and gather objects from the document group and foil shell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.PlugIns.RoofConstruction.Openings;
using Brivelin.PlugIns.RoofConstruction.RoofPanels;
using Brivelin.CyMath;
using Brivelin.ZenlaFen.Tests;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.RoofConstruction.Tests
{
    /// <summary>
    /// As members of the xUnit collection named Program, these tests run one after another with the
    /// others in it, not in parallel. This matters because they all drive the one window and the
    /// global Application state.
    /// </summary>
    [Collection("Program")]
    public class RoofPagesTests : IDisposable
    {
        /// <summary>
        /// The shared fixture that owns the program window and clicks its commands by name.
        /// </summary>
        private readonly ProgramFixture m_program;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test works in its own document,
        /// which Dispose closes.
        /// </summary>
        private readonly Document _document;

        public RoofPagesTests(ProgramFixture program)
        {
            m_program = program;
            // The window is ensured before the document is made, since every tool and dialog is
            // reached through it.
            m_program.EnsureWindow();
            _document = m_program.NewDocument();
        }

        public void Dispose()
        {
            // Closing the document through the global DocManager keeps documents from piling up
            // across tests.
            Application.DocManager.CloseDocument(_document);
        }

        /// <summary>The pitch of a new roof's creases (radians).</summary>
        private static readonly double Pitch = new FenviVan.MelvaTix.IxreTia.Crease().Pitch;

        // Roofs

        [Fact]
        public void RoofToolsInsertDialogShowsTheRoofPagesAndThePitchTypedIsTheBuiltRoofs()
        {
            // The form exists only while its dialog is open, so the callback records the pages and
            // faults here and the asserts run after it closes.
            List<Type> pages = null;
            List<string> faults = null;
            RectangleRoof(form =>
            {
                pages = All(form).OfType<CyDialogPage>().Select(p => p.GetType()).ToList();
                faults = Dialogs.LayoutFaults(form);
                Editor<NumericEditor>(form, typeof(RoofConstructionPage), "edtpgPitch").Value = Math.PI / 4;
                return DialogResult.OK;
            });

            Assert.Empty(faults);
            // Every listed page type must be among the shown pages; extra pages are allowed.
            Assert.Subset(new HashSet<Type>(pages), new HashSet<Type> { typeof(CommonPage), typeof(RoofMaterialsPropertiesPage), typeof(RoofCladdingPropertiesPage),
                typeof(WoodConstructionPage), typeof(WoodDimensionsPage), typeof(RafterPage), typeof(EavesDetails), typeof(VergeDetailsPropertiesPage),
                typeof(RoofConstructionPage), typeof(RoofSectionPage), typeof(JampSillPropertiesPage), typeof(JampSillInfPurlinPropertiesPage) });
            BaseRoofShape roof = Roof();
            Assert.All(Sections(roof), s => Assert.Equal(Math.PI / 4, s.SectionProperties.Data.RoofCreases[0].Pitch, 9));
            // The rectangle covers 10 × 6 = 60 in plan, and a plane at pitch p has true area plan
            // / cos p. With p = π/4 that is 60 / 0.7071 ≈ 84.85.
            Assert.Equal(60.0 / Math.Cos(Math.PI / 4), Surfaces(roof).Sum(s => s.RoofSurface.Area), 6);
        }

        [Fact]
        public void ASectionsPitchChangedInEditPropertiesRebuildsTheRoofOnOkAndCancelLeavesIt()
        {
            RectangleRoof(form => DialogResult.OK);
            PickRoof();
            // The first section's page: its pitch typed, the dialog cancelled.
            EditProperties(form =>
            {
                // Editor takes the first RoofSectionPage, so only one section's pitch is typed.
                Editor<NumericEditor>(form, typeof(RoofSectionPage), "edtpgPitch").Value = Math.PI / 4;
                return DialogResult.Cancel;
            });
            // After Cancel the total area still matches the default pitch on every section.
            Assert.Equal(60.0 / Math.Cos(Pitch), Surfaces(Roof()).Sum(s => s.RoofSurface.Area), 6);

            List<string> faults = null;
            EditProperties(form =>
            {
                faults = Dialogs.LayoutFaults(form);
                Editor<NumericEditor>(form, typeof(RoofSectionPage), "edtpgPitch").Value = Math.PI / 4;
                return DialogResult.OK;
            });

            Assert.Empty(faults);
            BaseRoofShape roof = Roof();
            List<double> pitches = Sections(roof).Select(s => s.SectionProperties.Data.RoofCreases[0].Pitch).ToList();
            // The rectangle roof has four sections: the typed pitch must appear on exactly one and
            // the default on the other three.
            Assert.Equal(1, pitches.Count(p => Math.Abs(p - Math.PI / 4) < 1e-9));
            Assert.Equal(3, pitches.Count(p => Math.Abs(p - Pitch) < 1e-9));
            // The surfaces are built anew: the steeper one is larger, its rafters are laid on it.
            Assert.True(Surfaces(roof).Sum(s => s.RoofSurface.Area) > 60.0 / Math.Cos(Pitch) + 0.1);
            // The search is recursive because rafters sit below the surfaces.
            Assert.All(Surfaces(roof), s => Assert.NotEmpty(s.FindChildren(typeof(BeamRafter), true)));
        }

        [Fact]
        public void TheRafterPagesSecondCutTypedReachesTheRoofsRafters()
        {
            RectangleRoof(form => DialogResult.OK);
            PickRoof();
            EditProperties(form =>
            {
                // The rafter page's tab is shown first so its radio buttons and check box act as
                // they would for a user.
                RafterPage page = All(form).OfType<RafterPage>().Single();
                SelectTab(page);
                // The vertical option is expected to give CutType1 Plumb, and the second-cut box
                // with the angle option gives CutType2 Angled. The angle then becomes CutAngle2
                // and the length becomes HeadDistance.
                Controls(page).OfType<RadioButton>().Single(r => r.Name == "optVertical").Checked = true;
                Controls(page).OfType<CheckBox>().Single(c => c.Name == "chkSectionTwo").Checked = true;
                Controls(page).OfType<RadioButton>().Single(r => r.Name == "optSectionAngle").Checked = true;
                Controls(page).OfType<NumericEditor>().Single(e => e.Name == "numSectionAngle").Value = 0.3;
                Controls(page).OfType<NumericEditor>().Single(e => e.Name == "numSectionLength").Value = 0.05;
                return DialogResult.OK;
            });

            // Every crease in the roof, found recursively, must carry all four values.
            Assert.All(Roof().FindChildren(typeof(BaseRoofCrease), true).Cast<BaseRoofCrease>(), c =>
            {
                RafterProperties rafter = c.CreaseProperties.Data.Rafter;
                // Object arrays let the enum values and the doubles be compared in one assertion.
                Assert.Equal(new object[] { eRafterCutType.Plumb, eRafterCutType.Angled, 0.3, 0.05 }, new object[] { rafter.CutType1, rafter.CutType2, rafter.CutAngle2, rafter.HeadDistance });
            });
        }

        [Fact]
        public void TheTrussTypedOnTheHallPageAndTheConstructionThicknessStayOnTheRoofAfterTheDialogsNextOk()
        {
            RectangleRoof(form => DialogResult.OK);
            PickRoof();
            EditProperties(form =>
            {
                // NumericUpDown takes a decimal, hence 0.3m.
                Editor<NumericUpDown>(form, typeof(RoofConsEx.Pages.RoofHallConsPage), "numTrussWidth").Value = 0.3m;
                Editor<NumericEditor>(form, typeof(WoodConstructionPage), "edtpgConstructionThickness").Value = 0.2;
                return DialogResult.OK;
            });
            // Opened again: another value typed.
            EditProperties(form =>
            {
                Editor<NumericEditor>(form, typeof(WoodConstructionPage), "edtpgCollarBeamHeight").Value = 1.8;
                return DialogResult.OK;
            });

            RoofShapeProperties props = Roof().ShapeProps;
            Assert.Equal(0.3, props.TrussWith, 9);
            // The roof's default crease and every existing crease must hold both the first
            // dialog's thickness and the second's collar beam height.
            Assert.All(new[] { props.DefaultCrease }.Concat(Roof().FindChildren(typeof(BaseRoofCrease), true).Cast<BaseRoofCrease>().Select(c => c.CreaseProperties.Data)),
                c => Assert.Equal(new[] { 0.2, 1.8 }, new[] { c.ConstructionThickness, c.CollarBeamHeightBE }));
        }

        // Dormers

        [Fact]
        public void ADormerOfEachKindIsPlacedAfterItsPagesAndTheWidthTypedThereReachesIt()
        {
            RectangleRoof(form => DialogResult.OK);
            CategoryToolsData category = Category;
            // Each sub-tool of category tool 1 places one kind of dormer, and each is placed once.
            for (int i = 0; i < category.CategoryTools[1].SubOrHowTools.Count; i++)
            {
                // The previous dormer tool is ended so the next how-tool starts from an empty tool
                // stack.
                _document.ToolStack.AbortAllTools();
                StartHowTool(1, i, 0);
                // The kind is read from the tool on top of the stack before placing, so the placed
                // dormer can be found by it.
                eDormerTypes kind = ((DormerToolBase)_document.ToolStack.Peek()).DormerProps.Typ;
                List<Type> pages = null;
                List<string> faults = null;
                // The dormer's dialog when it is placed.
                Dialogs.Answer(() => Click(new Vector3(5, 1, 0)), form =>
                {
                    pages = All(form).OfType<CyDialogPage>().Select(p => p.GetType()).ToList();
                    // Only faults of the first tab control are kept, and of those only the ones
                    // naming the listed page families.
                    faults = Dialogs.LayoutFaults(All(form).OfType<TabControl>().First()).Where(f => f.Contains("Dormer") || f.Contains("Roof") || f.Contains("Wood") || f.Contains("Eaves") || f.Contains("Verge") || f.Contains("Rafter")).ToList();
                    // Each kind gets its own width: for i = 2 it is 1.5 + 0.2 = 1.7.
                    Editor<NumericEditor>(form, typeof(Dormers.DormerMainPage), "edtstrWidth").Value = 1.5 + i * 0.1;
                    return DialogResult.OK;
                });
                Assert.Subset(new HashSet<Type>(pages), new HashSet<Type> { typeof(Dormers.DormerMainPage), typeof(Dormers.DormerWallPage), typeof(RafterPage), typeof(EavesDetails), typeof(RoofSectionPage) });
                Assert.Empty(faults);
                BaseDormerShape dormer = Objects<BaseDormerShape>().Single(d => ((DormerBaseProperties)d.DormerProperties).Typ == kind);
                Assert.Equal(1.5 + i * 0.1, dormer.DormerProperties.Width, 9);
            }
        }

        [Fact]
        public void EditPropertiesOnADormerOfEachKindPickedByClickingAgainShowsItsPagesAndTheWidthTypedReachesIt()
        {
            RectangleRoof(form => DialogResult.OK);
            // The trace is captured while every kind is placed, and no line of it may mention an
            // exception.
            string log = Logged(() =>
            {
                for (int i = 0; i < Category.CategoryTools[1].SubOrHowTools.Count; i++)
                {
                    _document.ToolStack.AbortAllTools();
                    StartHowTool(1, i, 0);
                    Dialogs.Answer(() => Click(new Vector3(5, 1, 0)), form => DialogResult.OK);
                }
            });
            Assert.DoesNotContain("Exception", log);
            // Kinds with a wing page beside the front section's page.
            var wings = new Dictionary<eDormerTypes, Type> { { eDormerTypes.Triangular, typeof(Dormers.DormerTrianglePage) }, { eDormerTypes.Trapezoidal, typeof(Dormers.DormerTrapezPage) },
                { eDormerTypes.Arc, typeof(Dormers.DormerArcPage) }, { eDormerTypes.Eyebrow, typeof(Dormers.DormerEyebrowPage) } };

            foreach (BaseDormerShape dormer in Objects<BaseDormerShape>().ToList())
            {
                // The roof and the dormers overlap at this point, so Pick clicks repeatedly until
                // this dormer is the selection.
                Pick(new Vector3(5, 1, 0), dormer);
                List<Type> pages = null;
                List<string> faults = null;
                EditProperties(form =>
                {
                    pages = All(form).OfType<CyDialogPage>().Select(p => p.GetType()).ToList();
                    faults = Dialogs.LayoutFaults(form);
                    Editor<NumericEditor>(form, typeof(Dormers.DormerMainPage), "edtstrWidth").Value = 2.5;
                    return DialogResult.OK;
                });
                Assert.Empty(faults);
                Assert.Subset(new HashSet<Type>(pages), new HashSet<Type> { typeof(Dormers.DormerMainPage), typeof(Dormers.DormerWallPage), typeof(RafterPage) });
                // Its kind's pages: a section page for the front, left and right (a wing page beside the front's for the rounded and pointed kinds).
                Type wing;
                eDormerTypes kind = dormer.DormerProperties.Typ;
                // TryGetValue leaves wing null for kinds not in the map. Triangular, for example,
                // must show one section page and DormerTrianglePage, while any other kind must
                // show three section pages.
                Assert.Equal(wings.TryGetValue(kind, out wing) ? 1 : 3, pages.Count(p => p == typeof(RoofSectionPage)));
                if (wing != null)
                    Assert.Contains(wing, pages);
                // The dormer is rebuilt: its front section runs along its new width.
                Assert.Equal(2.5, dormer.DormerProperties.Width, 9);
                // The first direct child section is the front one, and its reference edge must
                // match the new width of 2.5.
                Assert.Equal(2.5, ((BaseRoofSection)dormer.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data.ReferenceEdge.Length, 9);
            }
        }

        [Fact]
        public void ADormerPickedAndMovedThroughTheMoveEntryIsBuiltAnewThereAndItsMoveIsUndoneAndRedone()
        {
            RectangleRoof(form => DialogResult.OK);
            StartHowTool(1, 0, 0);
            Dialogs.Answer(() => Click(new Vector3(5, 1, 0)), form => DialogResult.OK);
            Pick(new Vector3(5, 1, 0), Objects<BaseDormerShape>().Single());
            // The dormers: where each stands along its eaves, and its sections.
            Func<string> place = () => string.Join(";", Objects<BaseDormerShape>().Select(d => Math.Round(d.DormerProperties.LocalPosition.x, 6) + " " + d.FindChildren(typeof(BaseRoofSection), false).Count));
            Assert.Equal("5 3", place());
            // Values typed on its wall, cladding, rafter and eaves pages go with it.
            EditProperties(form =>
            {
                // Wall, cladding, rafter and eaves values are typed so the later check can show
                // they travel with the moved dormer.
                WallEditor(form, WallLocation.Left, "edtThickness").Value = 0.3;
                Editor<NumericEditor>(form, typeof(RoofCladdingPropertiesPage), "edtpgCladdingThickness").Value = 0.04;
                Controls(All(form).OfType<RafterPage>().Single()).OfType<RadioButton>().Single(r => r.Name == "optAngle").Checked = true;
                Editor<NumericEditor>(form, typeof(RafterPage), "numAngle").Value = 0.3;
                Editor<NumericEditor>(form, typeof(EavesDetails), "edtpgEavesBoardWidth").Value = 0.2;
                return DialogResult.OK;
            });

            // Its move (the tool of its pivot) takes the point where it goes; its dialog is answered.
            Dialogs.Answer(() =>
            {
                // MoveSelection starts the move, and the click at (3, 1) gives the new point; the
                // dialog it opens is answered OK.
                m_program.Click("MoveSelection");
                Click(new Vector3(3, 1, 0));
            }, form => DialogResult.OK);
            Assert.Equal("3 3", place());
            BaseDormerShape moved = Objects<BaseDormerShape>().Single();
            // The first section's first crease is cast to the concrete crease type to reach its
            // cladding thickness, rafter and eaves board.
            var crease = (FenviVan.MelvaTix.IxreTia.Crease)((BaseRoofSection)moved.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data.RoofCreases[0];
            Assert.Equal(new[] { 0.3, 0.04, 0.3, 0.2 }, new[] { moved.LeftWallProps.Thickness, crease.RoofCladdingThickness, crease.Rafter.CutAngle1, crease.EavesBoard.Width });
            // Undo must put the dormer back at x 5 and Redo at x 3, each time with its three
            // sections.
            m_program.Click("Undo");
            Assert.Equal("5 3", place());
            m_program.Click("Redo");
            Assert.Equal("3 3", place());
        }

        [Fact]
        public void TheOnePointDormersWallRafterAndMaterialValuesStayAfterTheDialogsNextOk()
        {
            RectangleRoof(form => DialogResult.OK);
            StartHowTool(1, 0, 0);
            Dialogs.Answer(() => Click(new Vector3(5, 1, 0)), form => DialogResult.OK);
            BaseDormerShape dormer = Objects<BaseDormerShape>().Single();
            Pick(new Vector3(5, 1, 0), dormer);
            int materials = 0;
            bool angleEnabled = false;
            // The left wall's height, the front wall's layer width and the rafters' cut angle typed, OK; the dialog again, the left wall's thickness typed, OK.
            EditProperties(form =>
            {
                RoofMaterialsPropertiesPage materialsPage = All(form).OfType<RoofMaterialsPropertiesPage>().Single();
                SelectTab(materialsPage);
                materials = Controls(materialsPage).OfType<TextBox>().Count();
                // The first text box on the materials page gets a new name, which later must not
                // reach the registered defaults.
                Controls(materialsPage).OfType<TextBox>().First().Text = "Eiche";
                WallEditor(form, WallLocation.Left, "edtHeight").Value = 2.8;
                Editor<NumericEditor>(form, typeof(WoodDimensionsPage), "edtpgRafterWidth").Value = 0.12;
                WallEditor<ConstructionalParts.Layer.LayoutPropertiesPage>(form, WallLocation.Front, "numWidth").Value = 0.2;
                Controls(All(form).OfType<RafterPage>().Single()).OfType<RadioButton>().Single(r => r.Name == "optAngle").Checked = true;
                NumericEditor angle = Editor<NumericEditor>(form, typeof(RafterPage), "numAngle");
                // Recorded after the angle option is checked, so the assert shows that choosing it
                // enables the angle editor.
                angleEnabled = angle.Enabled;
                angle.Value = 0.3;
                return DialogResult.OK;
            });
            // The second OK shows whether the values from the first dialog survive a later edit of
            // another field.
            EditProperties(form =>
            {
                WallEditor(form, WallLocation.Left, "edtThickness").Value = 0.3;
                return DialogResult.OK;
            });
            // Opened again: the front wall shows its own thickness.
            double frontThickness = 0;
            // The third dialog only reads and is cancelled, so nothing changes.
            EditProperties(form =>
            {
                frontThickness = WallEditor(form, WallLocation.Front, "edtThickness").Value;
                return DialogResult.Cancel;
            });

            Assert.NotEqual(0, materials);
            Assert.True(angleEnabled);
            // The front and right heights keep 2.5, while the left wall takes 2.8 and 0.3. The
            // front layout thickness and the thickness shown on the front wall page both equal the
            // 0.2 typed as layout width.
            Assert.Equal(new[] { 2.5, 2.8, 0.3, 2.5, 0.2, 0.2 }, new[] { dormer.FrontWallProps.Height, dormer.LeftWallProps.Height, dormer.LeftWallProps.Thickness, dormer.RightWallProps.Height, dormer.FrontWallLayoutProps.Thickness, frontThickness });
            // The next dormer's left wall and materials (the registered ones) are as they were.
            Assert.Equal(2.5, ((BaseWallProperties)Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.Left), typeof(BaseWallProperties))).Height);
            Assert.DoesNotContain(((DormerBaseProperties)Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), (int)dormer.DormerProperties.Typ, typeof(DormerShapeProperties))).Materials, m => m.Name == "Eiche");
            // The creases of its front, left and right sections.
            List<RoofCrease> creases = dormer.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().SelectMany(s => s.SectionProperties.Data.RoofCreases).ToList();
            // The front, left and right sections hold one crease each.
            Assert.Equal(3, creases.Count);
            // With the angle option, every crease's first cut is Vee with angle 0.3, and its
            // rafter width is the 0.12 from the wood dimensions page.
            Assert.All(creases, c => Assert.Equal(new object[] { eRafterCutType.Vee, 0.3, 0.12 }, new object[] { c.Rafter.CutType1, c.Rafter.CutAngle1, c.Rafter.Width }));
        }

        /// <summary>The editor of that name on the dormer's wall page of the side, its tab shown.</summary>
        private static NumericEditor WallEditor(Form form, WallLocation side, string name)
        {
            // The plain wall page is the default kind.
            return WallEditor<ConstructionalParts.Wall.WallPropertiesPage>(form, side, name);
        }

        /// <summary>The editor of that name on the dormer's wall page of that kind (wall or layout) of the side, its tab shown.</summary>
        private static NumericEditor WallEditor<TPage>(Form form, WallLocation side, string name) where TPage : CyDialogPage
        {
            // One page of the kind exists per side, told apart by its data's object sub-type
            // matching the side's wall sub-type.
            CyDialogPage page = All(form).OfType<TPage>().Single(p => ((BaseProperties)p.Data).ObjectSubType == BaseDormer.WallSubType(side));
            SelectTab(page);
            return Controls(page).OfType<NumericEditor>().Single(c => c.Name == name);
        }

        // Roof windows and solar panels

        [Theory]
        [InlineData(2, 0, 2.0, typeof(RoofWindowPropertiesPage))]
        [InlineData(3, 1, 7.0, typeof(SolarPanelPropertiesPage))]
        public void EditPropertiesOnARoofWindowAndOnASolarPanelPickedByClickingAgainChangesItsWidthAndHeight(int tool, int howTool, double x, Type pageType)
        {
            // Tool 2 with how-tool 0 places a roof window at x 2; tool 3 with how-tool 1 places a
            // solar panel at x 7.
            RectangleRoof(form => DialogResult.OK);
            ToolsData entry = Category.CategoryTools[tool];
            // The tool is started by calling its click handler directly rather than through the
            // four button clicks.
            entry.SubOrHowTools[howTool].ToolClickHandler(Application.ActiveView, entry.ToolID);
            Click(new Vector3(x, 5, 0));
            AECElement element = Objects<AECElement>().Single(e => e is BaseRoofWindow || e is BaseSolarPanel);

            // The element's transformation maps the local origin to its centre, and that point is
            // then used at z 0 for picking.
            Vector3 centre = element.Transformation.Matrix.MultPoint(new Vector3());
            Pick(new Vector3(centre.x, centre.y, 0), element);
            List<string> faults = null;
            EditProperties(form =>
            {
                faults = Dialogs.LayoutFaults(form);
                Editor<NumericEditor>(form, pageType, "edtstrWidth").Value = 0.9;
                Editor<NumericEditor>(form, pageType, "edtpgHeight").Value = 1.4;
                return DialogResult.OK;
            });

            Assert.Empty(faults);
            var window = element as BaseRoofWindow;
            var panel = element as BaseSolarPanel;
            // A window holds its size directly, while a panel holds it in its properties.
            Assert.Equal(new[] { 0.9, 1.4 }, window != null ? new[] { window.Width, window.Height } : new[] { panel.SolarPanelProps.Width, panel.SolarPanelProps.Height });
        }

        [Fact]
        public void ARoofWindowPlacedLogsNoException()
        {
            RectangleRoof(form => DialogResult.OK);
            string log = Logged(() =>
            {
                CategoryToolsData category = Category;
                // The roof window tool is started through its handler, and the trace of its
                // placement is captured.
                category.CategoryTools[2].SubOrHowTools[0].ToolClickHandler(Application.ActiveView, category.CategoryTools[2].ToolID);
                Click(new Vector3(5, 1, 0));
            });
            Assert.Single(Objects<BaseRoofWindow>());
            Assert.DoesNotContain("Exception", log);
        }

        /// <summary>What the core logs (its trace) while the action runs.</summary>
        private static string Logged(Action action)
        {
            var log = new System.IO.StringWriter();
            var listener = new System.Diagnostics.TextWriterTraceListener(log);
            // The listener is added to the global Trace listeners, so anything traced by any code
            // during the action lands in the writer.
            System.Diagnostics.Trace.Listeners.Add(listener);
            try
            {
                action();
            }
            finally
            {
                // Removing the listener in finally also happens when the action throws, so later
                // traces do not write into this writer.
                System.Diagnostics.Trace.Listeners.Remove(listener);
            }
            return log.ToString();
        }

        private void EditProperties(Func<Form, DialogResult> answer)
        {
            // The EditProperties command is clicked, and the dialog it opens is passed to the
            // callback.
            Dialogs.Answer(() => m_program.Click("EditProperties"), answer);
        }

        /// <summary>The roof tool ended, a click on the roof's surface picks the roof.</summary>
        private void PickRoof()
        {
            // With the roof tool still running, the click would go to that tool instead of
            // selecting.
            _document.ToolStack.AbortAllTools();
            Click(new Vector3(5, 1, 0));
            // Exactly one object may be selected, and it must be a roof.
            Assert.IsAssignableFrom<BaseRoofShape>(_document.SelectedObjects.Cast<object>().Single());
        }

        /// <summary>The tools ended, a click at the point, and again there (each click on the same objects selects the next) until the element is selected.</summary>
        private void Pick(Vector3 point, IBaseObject element)
        {
            _document.ToolStack.AbortAllTools();
            Click(point);
            // The bound of FoundSelection.Count stops the loop after one pass through the hits
            // found at the point. The assert below fails if the element never became selected.
            for (int i = 0; i < ToolSelect.FoundSelection.Count && !_document.SelectedObjects.Contains(element); i++)
                Click(point);
            Assert.Same(element, _document.SelectedObjects.Cast<object>().Single());
        }

        /// <summary>The editor of that name on the first page of that type, its tab shown as a user clicks it.</summary>
        private static T Editor<T>(Form form, Type pageType, string name) where T : Control
        {
            // The exact type is matched, so subclasses do not count. Where several pages share a
            // type, the first one is used.
            CyDialogPage page = All(form).OfType<CyDialogPage>().First(p => p.GetType() == pageType);
            SelectTab(page);
            return Controls(page).OfType<T>().Single(c => c.Name == name);
        }

        private static void SelectTab(Control page)
        {
            ((TabControl)page.Parent.Parent).SelectedTab = (TabPage)page.Parent;
            System.Windows.Forms.Application.DoEvents();
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            // Every nested control of the page, not just its direct children.
            return All(parent);
        }

        private BaseRoofShape Roof()
        {
            // Fails unless the document holds exactly one roof.
            return Objects<BaseRoofShape>().Single();
        }

        private static List<BaseRoofSection> Sections(BaseRoofShape roof)
        {
            // Direct children only: the roof's own sections.
            return roof.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().ToList();
        }

        private static List<BaseRoofSurface> Surfaces(BaseRoofShape roof)
        {
            // Recursive, with wind zone elements left out so the area sums count only the roof
            // surfaces.
            return roof.FindChildren(typeof(BaseRoofSurface), true).Cast<BaseRoofSurface>().Where(s => !(s is RoofWindZoneElement)).ToList();
        }

        private IEnumerable<T> Objects<T>()
        {
            // Objects are gathered under both the document group and the foil shell; Distinct
            // drops any object found under both.
            return new IBaseObject[] { _document.DocumentGroup, _document.FoilShell }.SelectMany(_document.GetAllObjects).OfType<T>().Distinct();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Depth-first: each control is yielded before its descendants.
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        private CategoryToolsData Category
        {
            // The window's private m_categories field is read through the fixture, and the single
            // category whose plug-in is RoofConstruction is picked.
            get { return ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryPlugIn is RoofConstruction); }
        }

        /// <summary>A roof over (0,0)-(10,6) by 004's rectangle tool, its insert dialog answered by <paramref name="answer"/>.</summary>
        private void RectangleRoof(Func<Form, DialogResult> answer)
        {
            // The category, its tool 0, that tool's first sub-tool and then its first how-tool are
            // clicked by their ID strings. The corners (0, 0) and (10, 6) follow, giving a 10 × 6
            // plan.
            CategoryToolsData category = Category;
            ToolsData parent = category.CategoryTools[0].SubOrHowTools[0];
            foreach (Guid id in new[] { category.CategoryID, category.CategoryTools[0].ToolID, parent.ToolID, parent.SubOrHowTools[0].ToolID })
                m_program.Click(id.ToString());
            Click(new Vector3(0, 0, 0));
            // The insert dialog appears on the second corner click, so only that click is wrapped
            // in Answer.
            Dialogs.Answer(() => Click(new Vector3(10, 6, 0)), answer);
        }

        private void StartHowTool(int tool, int subTool, int howTool)
        {
            CategoryToolsData category = Category;
            ToolsData parent = category.CategoryTools[tool].SubOrHowTools[subTool];
            // The same four-click path as RectangleRoof, but with chosen indices for the tool,
            // sub-tool and how-tool.
            foreach (Guid id in new[] { category.CategoryID, category.CategoryTools[tool].ToolID, parent.ToolID, parent.SubOrHowTools[howTool].ToolID })
                m_program.Click(id.ToString());
        }

        /// <summary>
        /// The point goes into the active view map as a click at that model position.
        /// </summary>
        private static void Click(Vector3 point)
        {
            ((ViewMap)Application.ActiveViewMap).HandPoint(point);
        }
    }
}
