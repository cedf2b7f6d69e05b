using System;
using System.Linq;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class CreaseWindZoneAndDormerWallTests
    {
        [Fact]
        public void DormerWallsOnItsSectionsGiveTheFrontLeftAndRightWallLayouts()
        {
            BaseDormerShape dormer = InsertedDormer();
            BaseRoofSection[] sections = dormer.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().ToArray();
            foreach (BaseRoofSection section in sections)
                section.SectionProperties.Data.WallInfo.WallGuid = Guid.NewGuid();

            // Walls 0.2 thick whose inner faces lie on the front (2,0)-(5,0), left (2,1)-(2,0) and right (5,0)-(5,1) sections.
            BaseWall front = Wall(2, 0.1, 5, 0.1, 100), left = Wall(2.1, 1, 2.1, 0, 1), right = Wall(4.9, 0, 4.9, 1, 102);
            dormer.AssignWallLayouts(List(front, left, right));

            Assert.Same(front.LayoutProps, dormer.FrontWallLayoutProps);
            Assert.Same(left.LayoutProps, dormer.LeftWallLayoutProps);
            Assert.Same(right.LayoutProps, dormer.RightWallLayoutProps);
            Assert.All(sections, s => Assert.Equal(Guid.Empty, s.SectionProperties.Data.WallInfo.WallGuid));
        }

        [Fact]
        public void DormerWallLayoutsComeOnlyFromWallsWhoseFaceLiesOnASection()
        {
            BaseDormerShape dormer = InsertedDormer();
            BaseLayoutProperties stored = new BaseLayoutProperties(typeof(BaseWall), 0);
            dormer.FrontWallLayoutProps = stored;
            Guid frontWall = Guid.NewGuid();
            dormer.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().First().SectionProperties.Data.WallInfo.WallGuid = frontWall;

            // Centre line on the front section (its face 0.1 off), a wall beside the dormer, a sub type of no side.
            dormer.AssignWallLayouts(List(Wall(2, 0, 5, 0, 0), Wall(0, 3, 1, 3, 0), Wall(2.1, 1, 2.1, 0, 7)));

            Assert.Same(stored, dormer.FrontWallLayoutProps);
            Assert.Null(dormer.LeftWallLayoutProps);
            Assert.Equal(frontWall, dormer.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().First().SectionProperties.Data.WallInfo.WallGuid);
        }

        private static BaseDormerShape InsertedDormer()
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties(), 0.0);
            story.Foil = story.CurrentFoil;
            Poly3 outline = new Poly3();
            outline.Points.Add(new Vector3(0, 0, 0));
            outline.Points.Add(new Vector3(0, 6, 0));
            outline.Points.Add(new Vector3(10, 6, 0));
            outline.Points.Add(new Vector3(10, 0, 0));
            BaseRoofShape roof = new BaseRoofShape(doc, story, outline, new RoofShapeProperties());
            doc.Insert(roof, story.CurrentFoil);
            BaseRoofSection eaves = roof.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().Last();

            DormerShapeProperties props = new DormerShapeProperties { LocalPosition = new Vector3(2, 0, 0), Width = 3.0 };
            BaseDormerShape dormer = new BaseDormerShape(doc, eaves.SectionProperties.Data, false, new[] { props });
            RoofSectionList templates = new RoofSectionList();
            templates.Add(new IxreTia.Section { ReferenceEdge = new Line3(0, 0, 0, 1, 0, 0) });
            templates.Add(new IxreTia.Section { ReferenceEdge = new Line3(0, 1, 0, 0, 0, 0) });
            templates.Add(new IxreTia.Section { ReferenceEdge = new Line3(1, 0, 0, 1, 1, 0) });
            dormer.CreateShapeStructure(templates);
            dormer.InsertIntoRoof(eaves);
            dormer.UpdateTree(Document.UndoMode.Standard, null, false, false, false);
            return dormer;
        }

        private static BaseWall Wall(double x1, double y1, double x2, double y2, int layoutSubType)
        {
            return new BaseWall { CenterLine = new Line3(x1, y1, 0, x2, y2, 0), Thickness = 0.2, LayoutProps = new BaseLayoutProperties(typeof(BaseWall), layoutSubType) };
        }

        private static BaseObjectCollList List(params IBaseObject[] items)
        {
            BaseObjectCollList list = new BaseObjectCollList();
            foreach (IBaseObject item in items)
                list.Add(item);
            return list;
        }
    }
}
