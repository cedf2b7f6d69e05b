using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.PlugIns.DxfExport.Tests;
using DortaRo.Common.Tools.Roof;
using DortaRo.Elements.BarElements;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.RoofConsEx.Tests
{
    /// <summary>A main window that keeps the tools the plug-ins add to categories and toolbars.</summary>
    internal class RoofHost : TestHost, IMDIParent
    {
        public readonly List<ToolsData> CategoryTools = new List<ToolsData>();
        public readonly List<ToolbarToolsData> Toolbars = new List<ToolbarToolsData>();

        public new void CategoryAddTool(Guid categoryID, Guid parentToolID, ImageList toolImages, ToolsData toolData, ApplicationRibbonTabs ribbon, string ribbonGroupKey)
        {
            CategoryTools.Add(toolData);
        }

        public new void ToolbarAddTools(ToolbarToolsData toolbarToolsData)
        {
            Toolbars.Add(toolbarToolsData);
        }
    }

    public class RoofConsExTests : IDisposable
    {
        private static RoofHost s_host;
        private readonly Document _document;

        public RoofConsExTests()
        {
            // What Main does behind the licence check: the core, the plug-ins of the program's folder, the main window.
            if (s_host == null)
            {
                GlobalConfig.UserDataPath = Path.Combine(Path.GetTempPath(), "RoofConsExTests" + Guid.NewGuid().ToString("N"));
                Application.Initialize();
                s_host = new RoofHost();
                Application.MDIParent = s_host;
                Application.CollectPlugIns();
                Application.InitializePlugIns();
            }
            Application.MDIParent = s_host;
            _document = Application.DocManager.NewDocument();
            // The user works on the document's story: the view shows its foil.
            var story = _document.GetAllObjects(_document.DocumentGroup).OfType<Brivelin.CyAEC.Model.BStory>().Single();
            story.Foil = story.CurrentFoil;
            Application.ActiveView.ViewMap.ActiveFoil = story.CurrentFoil;
        }

        public void Dispose()
        {
            _document.ToolStack.AbortAllTools();
            Application.DocManager.CloseDocument(_document);
        }

        [Fact]
        public void PlugInLoadsAndRegistersItsToolsTypesAndTimberButton()
        {
            Assert.Contains(Application.PlugIns, p => p is RoofConsEx);
            Assert.DoesNotContain(Application.PlugInLoadErrors, e => e.Source.Contains("RoofConsEx"));
            Assert.Equal(new[] { "strInsertConflateRoofs", "strInsertRoofVerges", "strInsertRoofHole", "strHowRoofCircFloor", "strInsertBattens", "strInsertHallPur", "strInsertBarElements", "strEditElements" },
                s_host.CategoryTools.Select(t => t.ToolName).Distinct());
            Assert.Equal(new[] { "howBarEle2P", "howBarElePlane2P", "howRafterPlumb" }, Tool("strInsertBarElements").SubOrHowTools.Select(t => t.ToolName));
            Assert.Contains(s_host.Toolbars, t => t.ToolbarTools.Single().ToolName == "strTimberWorkOnOff");
            Assert.Contains(Application.BaseObjectTypes, t => t.ObjectType == typeof(BarBaseElement));
            Assert.Equal("strBeamRafter", AECManager.SubtractionElements.FindCategoryByName("strCategoryRoofStructure", false).BaseObjectTypes[typeof(BeamRafter)]);
        }

        [Fact]
        public void TimberWorkButtonHidesTheRoofStructureAndShowsItAgain()
        {
            ToolsData button = s_host.Toolbars.Last(t => t.ToolbarTools.Single().ToolName == "strTimberWorkOnOff").ToolbarTools.Single();
            var visibilities = Application.ActiveView.ViewMap.ViewMan.ViewVisibilities;

            button.ToolClickHandler(Application.ActiveView, button.ToolID);
            Assert.Subset(new HashSet<Type>(visibilities.ExcludedBaseObjectTypes), new HashSet<Type> { typeof(BarBaseElement), typeof(BeamRafter), typeof(BeamPurlin),
                typeof(BeamAngleValley), typeof(BeamValleyBoard), typeof(BeamTiePiece), typeof(BeamTrimmerJoint), typeof(BeamCouplingPurlin), typeof(BaseBeamArea),
                typeof(BeamCouplingPurlinArea), typeof(BeamBattens) });
            Assert.Equal(new[] { false, true, false }, visibilities.ExcludedSubTypes.Single(s => s.BaseObjectType == typeof(BaseRoofShape)).Flags);

            button.ToolClickHandler(Application.ActiveView, button.ToolID);
            Assert.DoesNotContain(typeof(BeamBattens), visibilities.ExcludedBaseObjectTypes);
            Assert.DoesNotContain(visibilities.ExcludedSubTypes, s => s.BaseObjectType == typeof(BaseRoofShape));
        }

        [Fact]
        public void CircularRoofIsBuiltAroundTheCentreWithTheDialogsRadiusAndSegments()
        {
            // The roof style's default crease (the template a user sets) has a pitch of 40 degrees.
            var defaults = (RoofShapeProperties)Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape), 0, typeof(RoofShapeProperties));
            double pitch = defaults.DefaultCrease.Pitch;
            defaults.DefaultCrease.Pitch = 40 * Math.PI / 180;
            try
            {
                Start("strHowRoofCircFloor");
                Answer(DialogResult.OK, dialog =>
                {
                    var form = (DortaRo.Elements.RoofEdit.RoofCircFloorForm)dialog;
                    Assert.Equal(5m, form.numRadius.Value);
                    form.numSegments.Value = 8;
                });

                Click(new Vector3(10, 10, 0));
                Click(new Vector3(13, 14, 0));
            }
            finally
            {
                defaults.DefaultCrease.Pitch = pitch;
            }

            BaseRoofShape roof = Objects<BaseRoofShape>().Single();
            List<Vector3> corners = roof.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>()
                .Select(s => (Vector3)s.SectionProperties.Data.ReferenceEdge.p1).ToList();
            Assert.Equal(8, corners.Count);
            Assert.All(corners, p => Assert.Equal(5.0, Math.Sqrt((p.x - 10) * (p.x - 10) + (p.y - 10) * (p.y - 10)), 6));
            Assert.Equal(13.0, corners[0].x, 6);
            Assert.Equal(14.0, corners[0].y, 6);
            // One surface a section, each a triangle up to the apex over the centre.
            List<BaseRoofSurface> surfaces = roof.FindChildren(typeof(BaseRoofSurface), true).Cast<BaseRoofSurface>().ToList();
            Assert.Equal(8, surfaces.Count);
            Assert.All(surfaces, s => Assert.Equal(3, s.RoofSurface.PointCount));
            Assert.All(surfaces, s => Assert.Contains(s.RoofSurface.Points, p => Math.Abs(p.x - 10) < 1e-6 && Math.Abs(p.y - 10) < 1e-6));
        }

        [Fact]
        public void TwoPickedRoofsAreConflatedIntoOneMergeGroup()
        {
            BaseRoofShape left = InsertRoof(0, 6);
            BaseRoofShape right = InsertRoof(6, 10);
            Start("strhowConflateRoofs");

            Click(new Vector3(3, 2, 0));
            Click(new Vector3(8, 2, 0));

            BaseRoofMergeGroup group = Objects<BaseRoofMergeGroup>().Single();
            Assert.Equal(2, group.FindChildren(typeof(BaseRoofShape), false).Count);
            Assert.DoesNotContain(left, Objects<BaseRoofShape>());
            Assert.DoesNotContain(right, Objects<BaseRoofShape>());
        }

        [Fact]
        public void RectangularHoleIsCutIntoThePickedRoofSurfacesRoof()
        {
            BaseRoofShape roof = InsertRoofWithSurface();
            Start("strHowRoofHoleRect");

            Click(new Vector3(2, 2, 0));
            Click(new Vector3(1, 1, 0));
            Click(new Vector3(2.5, 3, 0));

            RoofOpening opening = roof.FindChildren(typeof(RoofOpening), false).Cast<RoofOpening>().Single();
            Assert.Equal(new[] { "1,1", "2.5,1", "2.5,3", "1,3" }, opening.Outline.Points.Select(p => p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + p.y.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void BarsAreInsertedBetweenTwoPointsAndPlumbBarsStandUpright()
        {
            InsertRoofWithSurface();
            Start("howBarEle2P");
            Click(new Vector3(2, 2, 0));
            Click(new Vector3(1, 1, 0));
            Click(new Vector3(4, 1, 0.5));
            Start("howRafterPlumb");
            Click(new Vector3(2, 2, 0));
            Click(new Vector3(1, 4, 0));
            Click(new Vector3(3, 2, 2.5));

            List<BarBaseElement> bars = Objects<BarBaseElement>().ToList();
            Assert.Equal(2, bars.Count);
            Assert.Equal(3.0, bars[0].Axis.p2.x - bars[0].Axis.p1.x, 9);
            Assert.Equal(0.5, bars[0].Axis.p2.z, 9);
            Assert.Equal(new[] { 1.0, 4.0, 2.5 }, new[] { bars[1].Axis.p2.x, bars[1].Axis.p2.y, bars[1].Axis.p2.z });
            Assert.True(bars[0].CrossSectionWidth > 0 && bars[0].CrossSectionHeight > 0);
        }

        [Fact]
        public void RoofSelectionSkipsEmptyClicksAndTheSameRoofTwiceAndDifferentFoilsNeedAnotherFoil()
        {
            BaseRoofShape left = InsertRoof(0, 6);
            BaseRoofShape right = InsertRoof(6, 10);
            var conflate = new Tools.ToolRoofConflateInDifferentFoils(_document, Application.ActiveFoil, "", null, 0);
            var select = new ToolSelectRoofsInDifferentFoils(_document, Application.ActiveFoil, conflate, "", null, 2);
            var plain = new ToolSelectRoofs(_document, Application.ActiveFoil, conflate, "", null, 2);

            Assert.Null(ToolSelectRoofs.FindRoofAt(_document, new Vector3(20, 2, 0)));
            Assert.Same(right, ToolSelectRoofs.FindRoofAt(_document, new Vector3(8, 2, 0)));
            _document.ToolStack.Push(plain, true);
            Click(new Vector3(3, 2, 0));
            Click(new Vector3(4, 3, 0));
            Click(new Vector3(20, 2, 0));
            Assert.Equal(new[] { left }, plain.roofList);

            _document.ToolStack.Push(select, true);
            Click(new Vector3(3, 2, 0));
            Click(new Vector3(8, 2, 0));
            Assert.Equal(new[] { left }, select.roofList);
            Assert.Same(select, _document.ToolStack.Peek());
        }

        [Fact]
        public void ResourceImagesAreScaledIntoTheSquareKeepingTheirAspectAndMissingOnesAreNull()
        {
            Assert.Null(ResourceHelper.LoadBitmap("BarElements.Missing16.bmp", 16));
            Assert.Equal(new System.Drawing.Size(16, 16), ResourceHelper.LoadBitmap("BarElements.DialogBarEle32.bmp", 16).Size);
            Assert.Equal(new System.Drawing.Size(32, 32), ResourceHelper.LoadBitmap("BarElements.DialogBarEle32.bmp", 32).Size);
            Assert.Equal("strTrimCutPage", ResourceHelper.GetString("strTrimCutPage"));
            Assert.Null(ResourceHelper.GetString("noSuchKey"));
        }

        private BaseRoofShape InsertRoof(double x1, double x2)
        {
            BFoil foil = Application.ActiveFoil;
            var story = AECManager.GetStoryFromFoil(_document, foil);
            var outline = new Poly3();
            outline.Points.Add(new Vector3(x1, 0, 0));
            outline.Points.Add(new Vector3(x2, 0, 0));
            outline.Points.Add(new Vector3(x2, 5, 0));
            outline.Points.Add(new Vector3(x1, 5, 0));
            var roof = new BaseRoofShape(_document, story, outline, new RoofShapeProperties());
            _document.Insert(roof, foil);
            return roof;
        }

        /// <summary>A roof over (0,0)-(6,5) pitched at 30 degrees, its surfaces computed by the roof engine.</summary>
        private BaseRoofShape InsertRoofWithSurface()
        {
            BaseRoofShape roof = InsertRoof(0, 6);
            foreach (BaseRoofCrease crease in roof.FindChildren(typeof(BaseRoofCrease), true))
                crease.CreaseProperties.Data.Pitch = Math.PI / 6;
            Assert.True(roof.RebuildSurfaces(true));
            return roof;
        }

        private static ToolsData Tool(string name)
        {
            return s_host.CategoryTools.Last(t => t.ToolName == name);
        }

        /// <summary>Clicks the entry (the tool itself, or its first how-to entry of that name).</summary>
        private static void Start(string name)
        {
            ToolsData tool = s_host.CategoryTools.LastOrDefault(t => t.ToolName == name && t.ToolClickHandler != null)
                ?? s_host.CategoryTools.SelectMany(t => t.SubOrHowTools ?? new ToolsDataList()).Last(t => t.ToolName == name);
            tool.ToolClickHandler(Application.ActiveView, tool.ToolID);
        }

        /// <summary>A click in the active view at that point of the model.</summary>
        private static void Click(Vector3 point)
        {
            ((ViewMap)Application.ActiveViewMap).HandPoint(point);
        }

        private IEnumerable<T> Objects<T>()
        {
            return new IBaseObject[] { _document.DocumentGroup, _document.FoilShell }.SelectMany(_document.GetAllObjects).OfType<T>().Distinct();
        }

        /// <summary>Answers the next modal dialog with the result, after looking at it.</summary>
        private static void Answer(DialogResult result, Action<Form> look)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                timer.Dispose();
                look(dialog);
                dialog.DialogResult = result;
            };
            timer.Start();
        }
    }
}
