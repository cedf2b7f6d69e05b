using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Support;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.ConstructionalParts.Tests
{
    [CollectionDefinition("Constructional parts program")]
    public class ConstructionalPartsProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    /// <summary>The plug-in's tools from their entries in the main window, points, keys and double clicks handed through the view.</summary>
    [Collection("Constructional parts program")]
    public class ConstructionalPartsToolTests
    {
        private readonly ProgramFixture m_program;

        public ConstructionalPartsToolTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
        }

        private ViewMap View
        {
            get { return (ViewMap)Application.ActiveView.ViewMap; }
        }

        /// <summary>Clicks the entry of the key in the main window and then the points in the view; the dialogs shown are answered with OK.</summary>
        private List<string> Use(string key, params double[] xy)
        {
            return Dialogs.Answer(() =>
            {
                if (key != null)
                {
                    m_program.Click(ResourceHelper.GetGuid(key).ToString());
                }
                for (int i = 0; i + 1 < xy.Length; i += 2)
                {
                    View.HandPoint(new Vector3(xy[i], xy[i + 1], 0));
                }
            }, f => DialogResult.OK);
        }

        private static List<T> Elements<T>(Document document)
        {
            return new IBaseObject[] { document.DocumentGroup, document.FoilShell }.SelectMany(document.GetAllObjects).OfType<T>().ToList();
        }

        [Fact]
        public void ASupportIsPlacedAtTheClickAndTheToolStaysForTheNext()
        {
            Document document = m_program.NewDocument();
            Use("SupportRectTool", 3, 3);
            Assert.Single(Elements<BaseSupport>(document));
            Assert.IsType<Support.SupportRectToolOnePoint>(document.ToolStack.Peek());
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void ADivideRoomWallRunsBetweenItsTwoPoints()
        {
            Document document = m_program.NewDocument();
            Use("WallDivideRoom", 0, 5, 6, 5);
            Line3 axis = (Line3)Elements<DivideRoomWall>(document).Single().CenterLine;
            Assert.True(axis.p1.NearEqual(new Vector3(0, 5, 0)) && axis.p2.NearEqual(new Vector3(6, 5, 0)));
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void LeftInputPutsThePickedLineOnAFaceOfTheOuterWall()
        {
            Document document = m_program.NewDocument();
            Use("WallOuter");
            Use("WallHow2");
            ((Wall.WallTool)document.ToolStack.Peek()).ToggleInputMode();
            Use(null, 0, 0, 4, 0);
            BaseWall wall = Elements<BaseWall>(document).Single();
            Line3 axis = (Line3)wall.CenterLine;
            // Half the default thickness of 0.24 to the side of the picked line.
            Assert.True(axis.p1.NearEqual(new Vector3(0, -0.12, 0)) && axis.p2.NearEqual(new Vector3(4, -0.12, 0)));
            Assert.Equal(WallType.WallOuter, ((Brivelin.CyAEC.Elements.Wall.BaseWallProperties)wall.Props).WallType);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void AWallIsSplitWhereItIsClicked()
        {
            Document document = m_program.NewDocument();
            Use("WallHow2", 0, 0, 6, 0);
            Use("EditWallHow4", 3, 0);
            Assert.Equal(new[] { 3.0, 3.0 }, Elements<BaseWall>(document).Select(w => Math.Round(w.Length, 6)));
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void CeilingsAreDrawnByRectangleAndByAPolygonEndedWithADoubleClick()
        {
            Document document = m_program.NewDocument();
            Use("CeilingHowRect", 0, 0, 6, 4);
            Use("CeilingHowPolygon", 0, 10, 4, 10, 4, 14);
            View.HandDoubleClick(new Vector3(0, 14, 0));
            Assert.Equal(2, Elements<BaseCeiling>(document).Count);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void FoundationsAreDrawnByRectangleAndByPolygon()
        {
            Document document = m_program.NewDocument();
            Use("FoundationToolRect", 10, 0, 12, 2);
            Use("FoundationToolPoly", 10, 5, 12, 5, 12, 7, 10, 5);
            Assert.Equal(2, Elements<BaseFoundation>(document).Count);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void BasePlatesAreDrawnByRectangleAndByPolygon()
        {
            Document document = m_program.NewDocument();
            Use("FoundationToolPlateRect", 20, 0, 22, 2);
            Use("FoundationToolPlatePoly", 20, 5, 22, 5, 22, 7, 20, 5);
            Assert.Equal(2, Elements<BaseFoundation>(document).Count);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void AnOpeningToolFindsTheWallUnderThePointAndStaysWhenClickedBesideIt()
        {
            Document document = m_program.NewDocument();
            Use("WallHow2", 0, 0, 6, 0);
            Use("DoorToolDefault", 2, 0);
            var tool = (Openings.DoorTool)document.ToolStack.Peek();
            Assert.Same(Elements<BaseWall>(document).Single(), tool.InsertionWall);
            View.HandPoint(new Vector3(2, 3, 0));
            Assert.Null(tool.InsertionWall);
            Assert.Same(tool, document.ToolStack.Peek());
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void ADoorAndAWindowArePlacedInAWallDrawnBefore()
        {
            Document document = m_program.NewDocument();
            Use("WallHow2", 0, 0, 8, 0);
            Use("DoorToolDefault", 2, 0);
            Use("WindowToolConstruction", 6, 0);
            List<IAECElement> openings = Elements<BaseWall>(document).Single().Children;
            Assert.Single(openings.OfType<BaseDoor>());
            Assert.Single(openings.OfType<BaseWindowConstruction>());
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void HolesArePlacedInAWallAndInACeiling()
        {
            Document document = m_program.NewDocument();
            Use("WallHow2", 0, 0, 8, 0);
            Use("HoleHowFree", 4, 0);
            Use("CeilingHowRect", 0, 10, 6, 14);
            Use("HoleCeilingTool");
            Use("HoleHowFree", 3, 12);
            Assert.Single(Elements<BaseWall>(document).Single().Children.OfType<BaseHole>());
            Assert.Single(Elements<BaseCeiling>(document).Single().Children.OfType<BaseHole>());
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void ACutOutIsPlacedInAWallDrawnBefore()
        {
            Document document = m_program.NewDocument();
            Use("WallHow2", 0, 0, 8, 0);
            Use("CutOutTool");
            Use("CutOutHowFree", 4, 0);
            Assert.Single(Elements<BaseWall>(document).Single().Children.OfType<BaseCutOut>());
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void AWallIsExtendedToAPointAndTrimmedAtTheWallItMeets()
        {
            Document document = m_program.NewDocument();
            Use("WallHow2", 0, 0, 4, 0);
            // Extend: the wall picked near its end, then the new end.
            Use("EditWallHow1", 3.9, 0, 6, 0);
            BaseWall wall = Elements<BaseWall>(document).Single();
            Assert.Equal(6.0, wall.Length, 9);
            // Trim: the wall picked on the part that stays, then the wall it meets.
            Use("WallHow2", 5, -2, 5, 2);
            Use("EditWallHow2", 1, 0, 5, 1);
            Assert.True(wall.CenterLine.p1.NearEqual(new Vector3(0, 0, 0)) && wall.CenterLine.p2.NearEqual(new Vector3(5, 0, 0)));
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void TheCounterWallToolEndedThroughItsNumericInputKeepsItsWalls()
        {
            Document document = m_program.NewDocument();
            Use("WallOuter");
            Use("WallHow3", 0, 0, 6, 0);
            View.HandDoubleClick(new Vector3(6, 4, 0));
            // The numeric input runs on top of the wall tool; a double click ends it and the wall tool runs again.
            Assert.IsType<Wall.NumInputWallTool>(document.ToolStack.Peek());
            View.HandDoubleClick(new Vector3(6, 4, 0));
            Assert.IsType<Wall.WallTool>(document.ToolStack.Peek());
            document.ToolStack.AbortAllTools();
            Assert.Equal(0, document.ToolStack.Count);
            Assert.Equal(2, Elements<BaseWall>(document).Count(w => !w.IsInterim));
            Application.DocManager.CloseDocument(document);
        }
    }
}
