using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.ViewCategories;
using Brivelin.CyUtil;
using Infragistics.Win.UltraWinTree;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.DalbeNia.Tests
{
    public class DocumentTreeTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DocumentTreeTests" + Guid.NewGuid().ToString("N"));
        private readonly TestHost _host = new TestHost();
        private readonly DocumentViewer _viewer;
        private readonly UltraTree _tree;

        public DocumentTreeTests()
        {
            Directory.CreateDirectory(_folder);
            GlobalConfig.UserDataPath = _folder;
            Application.Initialize();
            Application.MDIParent = _host;
            _viewer = new DocumentViewer { Dock = DockStyle.Fill };
            _host.Controls.Add(_viewer);
            _host.Show();
            _tree = _viewer.Controls.OfType<UltraTree>().Single();
        }

        public void Dispose()
        {
            foreach (Document document in Application.DocList.ToArray())
                Application.DocManager.CloseDocument(document);
            _host.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TreeShowsTheDocumentsModelAndViewsAndFollowsTheirEvents()
        {
            Document document = Application.DocManager.NewDocument();
            Application.DocManager.New2DView();

            UltraTreeNode documentNode = _tree.Nodes.Cast<UltraTreeNode>().Single();
            Assert.Same(document, documentNode.Tag);
            UltraTreeNode buildingNode = Children(documentNode).Single(n => n.Tag is BBuilding);
            UltraTreeNode storyNode = Children(buildingNode).Single(n => n.Tag is BStory);
            Assert.IsAssignableFrom<BFoil>(Children(storyNode).Single().Tag);
            Assert.Equal(2, Children(Children(documentNode).Single(n => n.Tag is ViewCollList)).Count(n => n.Tag is IView));

            BEnvironment environment = AECManager.GetEnvironment(document);
            var building = new BBuilding(document, environment);
            building.Props.ObjectName = "Second";
            document.Insert(building, environment);
            Assert.Equal(new[] { "Building 1", "Second" }, Children(_tree.Nodes[0]).Where(n => n.Tag is BBuilding).Select(n => n.Text));

            document.ViewCategories.Add(new ViewCategory("Plans"));
            Application.DocManager.New2DView();
            Assert.Contains(Children(Children(_tree.Nodes[0]).Single(n => n.Tag is ViewCollList)), n => n.Tag is ViewCategory && n.Text == "Plans");

            Application.DocManager.CloseDocument(document);
            Assert.Empty(_tree.Nodes);
        }

        [Fact]
        public void CheckBoxesShowOrHideFoilsStoriesAndBuildingsInTheView()
        {
            Document document = Application.DocManager.NewDocument();
            ViewMan viewMan = Application.ActiveViewMap.ViewMan;
            UltraTreeNode buildingNode = Children(_tree.Nodes[0]).Single(n => n.Tag is BBuilding);
            UltraTreeNode storyNode = Children(buildingNode).Single();
            UltraTreeNode foilNode = Children(storyNode).Single();

            foilNode.CheckedState = CheckState.Unchecked;
            Assert.Contains((BFoil)foilNode.Tag, viewMan.ViewVisibilities.ExcludedFoils);
            foilNode.CheckedState = CheckState.Checked;
            Assert.Empty(viewMan.ViewVisibilities.ExcludedFoils);

            buildingNode.CheckedState = CheckState.Unchecked;
            Assert.Contains((BFoil)foilNode.Tag, viewMan.ViewVisibilities.ExcludedFoils);
            buildingNode.CheckedState = CheckState.Checked;
            Assert.Empty(viewMan.ViewVisibilities.ExcludedFoils);
        }

        private static List<UltraTreeNode> Children(UltraTreeNode node)
        {
            return node.Nodes.Cast<UltraTreeNode>().ToList();
        }
    }
}
