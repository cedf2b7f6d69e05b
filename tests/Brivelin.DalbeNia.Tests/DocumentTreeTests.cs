using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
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

        [Fact]
        public void TreeCommandsChangeTheModel()
        {
            Document document = Application.DocManager.NewDocument();
            BEnvironment environment = AECManager.GetEnvironment(document);
            BBuilding building = environment.Buildings[0];

            Command(_tree.Nodes[0], "NewBuilding", Ok);
            Assert.Equal(2, environment.Buildings.Count);

            Command(Node(building), "NewStoryAbove", Ok);
            BStory upper = building.Stories[1];
            Assert.Equal(building.Stories[0].Height, upper.Level);
            Command(Node(upper), "NewFoil", Ok);
            Assert.Equal(2, upper.Foils.BaseObjectList.Count);
            Command(Node(building), "NewApartment", Ok);
            Assert.Single(building.Apartments);

            Command(Node(upper), "SetCurrent");
            Assert.Same(upper, building.CurrentStory);
            Command(Node(upper), "Delete");
            Assert.Single(building.Stories);

            UltraTreeNode viewsNode = Children(_tree.Nodes[0]).Single(n => n.Tag is ViewCollList);
            Command(viewsNode, "NewCategory", dialog => { dialog.Controls.OfType<Control>().Single(c => c.Name == "txtCategoryName").Text = "Plans"; Ok(dialog); });
            ViewCategory plans = document.ViewCategories.Single();
            IView view = document.Views[0];
            Command(Node(view), "Plans");
            Assert.Equal(new[] { view.ViewGuid }, plans.ViewGuidList);
            Assert.Same(plans, Node(view).Parent.Tag);
            Command(Node(view), "RemoveFromCategory");
            Assert.Empty(plans.ViewGuidList);

            Command(_tree.Nodes[0], "CloseDocument", dialog => dialog.DialogResult = DialogResult.No);
            Assert.Empty(Application.DocList);
            Assert.Empty(_tree.Nodes);
        }

        [Fact]
        public void ApartmentPlanViewColoursTheApartmentsRooms()
        {
            Document document = Application.DocManager.NewDocument();
            BBuilding building = AECManager.GetEnvironment(document).Buildings[0];
            BStory story = building.Stories[0];
            BApartment apartment = building.AddApartment(new ApartmentProperties());
            BRoom room = Room(story, apartment);
            BRoom otherRoom = Room(story, null);
            Application.DocManager.New2DView();

            Command(Node(apartment), "NewApartmentView");

            var viewMan = (ApartmentViews.ApartmentViewManTopView)document.Views.Last().ViewMap.ViewMan;
            Assert.Same(apartment.Props.RoomRepresentationFillProperties, viewMan.GetFillProperties(room.Floor));
            Assert.Null(viewMan.GetFillProperties(otherRoom.Floor));
            Assert.DoesNotContain(story.CurrentFoil, viewMan.ViewVisibilities.ExcludedFoils);
        }

        [Fact]
        public void MoveObjectToFoilMovesTheSelectionToTheChosenFoil()
        {
            Document document = Application.DocManager.NewDocument();
            BStory story = AECManager.GetEnvironment(document).Buildings[0].Stories[0];
            BFoil source = story.CurrentFoil;
            var destination = new BFoilAEC(document, story, "Walls", new WorkingPlane("Walls"));
            story.AddFoil(destination);
            var element = new BGroup(document);
            document.Insert(element, source);
            document.Select(element, false);
            ToolsData tool = _host.ToolbarTools.Single(t => t.ToolName == "strMoveObjectToFoil");

            Answer(() => tool.ToolClickHandler(Application.ActiveView, tool.ToolID), dialog =>
            {
                UltraTree foils = dialog.Controls.OfType<UltraTree>().Single();
                All(foils.Nodes.Cast<UltraTreeNode>()).Single(n => n.Tag == destination).CheckedState = CheckState.Checked;
                Ok(dialog);
            });

            Assert.Same(destination, element.Parent);
            Assert.DoesNotContain(element, source.BaseObjectList);
        }

        private static BRoom Room(BStory story, BApartment apartment)
        {
            var room = new BRoom(story.Document, story);
            room.Floor.Foil = story.CurrentFoil;
            room.Props.Apartment = apartment;
            if (apartment != null)
                apartment.Props.Rooms.Add(room);
            return room;
        }

        private static void Ok(Form dialog)
        {
            dialog.DialogResult = DialogResult.OK;
        }

        /// <summary>The node of the object in the tree.</summary>
        private UltraTreeNode Node(object tag)
        {
            return All(_tree.Nodes.Cast<UltraTreeNode>()).First(n => n.Tag == tag);
        }

        private static IEnumerable<UltraTreeNode> All(IEnumerable<UltraTreeNode> nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                yield return node;
                foreach (UltraTreeNode child in All(node.Nodes.Cast<UltraTreeNode>()))
                    yield return child;
            }
        }

        /// <summary>Selects the node and clicks the entry of its context menu; each dialog that opens gets the next answer.</summary>
        private void Command(UltraTreeNode node, string key, params Action<Form>[] answers)
        {
            node.Selected = true;
            _tree.ActiveNode = node;
            ToolStripItem item = Items(_tree.ContextMenuStrip.Items).First(i => i.Name == key);
            Answer(item.PerformClick, answers);
        }

        /// <summary>Runs the action; each dialog that opens gets the next answer, any other is cancelled.</summary>
        private static void Answer(Action action, params Action<Form>[] answers)
        {
            var pending = new Queue<Action<Form>>(answers);
            var unexpected = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                if (pending.Count > 0)
                    pending.Dequeue()(dialog);
                else
                {
                    unexpected.Add(dialog.Text);
                    dialog.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            Assert.Empty(pending);
            Assert.Empty(unexpected);
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                var menu = item as ToolStripMenuItem;
                if (menu != null)
                    foreach (ToolStripItem child in Items(menu.DropDownItems))
                        yield return child;
            }
        }

        private static List<UltraTreeNode> Children(UltraTreeNode node)
        {
            return node.Nodes.Cast<UltraTreeNode>().ToList();
        }
    }
}
