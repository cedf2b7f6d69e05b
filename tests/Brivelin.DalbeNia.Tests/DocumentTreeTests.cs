/*
 * Exercises the document viewer's tree in the shared running program through xUnit facts. Each
 * test opens documents through the document manager, finds tree nodes by the model object in their
 * Tag, and clicks context-menu or toolbar entries by Name, then asserts on the model, views and
 * visibility sets. Command selects the node and locates the ToolStripItem. Answer performs the
 * click while a WinForms timer answers each modal dialog from a queue of callbacks, and it cancels
 * and records any dialog beyond them. Dispose closes every document, so each test starts from an
 * empty tree.
 */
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
    using Brivelin.ZenlaFen.Tests;

    /// <summary>
    /// Tests in one xUnit collection share the single ProgramFixture instance and do not run in
    /// parallel with each other, which matters because they all touch the static Application state.
    /// </summary>
    [Collection("Program")]
    public class DocumentTreeTests : IDisposable
    {
        private readonly ProgramFixture _program;
        private readonly DocumentViewer _viewer;
        private readonly UltraTree _tree;

        public DocumentTreeTests(ProgramFixture program)
        {
            _program = program;
            // The viewer is read from the window's "_documentViewer" field through
            // ProgramFixture.Field. EnsureWindow runs first, so a window exists before the field
            // is read.
            _viewer = (DocumentViewer)ProgramFixture.Field(program.EnsureWindow(), "_documentViewer");
            // Single throws unless the viewer holds exactly one UltraTree as a direct child
            // control, so the test fails early if the layout changes.
            _tree = _viewer.Controls.OfType<UltraTree>().Single();
            // The documents pane in front, as the window shows it for a new document (plug-ins' panes come before it).
            program.Window.ActivateToolboxItem(_viewer);
        }

        public void Dispose()
        {
            // ToArray takes a snapshot before closing, because closing a document removes it from
            // DocList (a later test asserts DocList is empty after a close). Changing DocList
            // while it is enumerated would otherwise break the loop.
            foreach (Document document in Application.DocList.ToArray())
                Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void TreeShowsTheDocumentsModelAndViewsAndFollowsTheirEvents()
        {
            // A new document already brings one view, so the extra 2D view makes the two IView
            // nodes that the views assertion counts.
            Document document = Application.DocManager.NewDocument();
            Application.DocManager.New2DView();

            UltraTreeNode documentNode = _tree.Nodes.Cast<UltraTreeNode>().Single();
            Assert.Same(document, documentNode.Tag);
            // The document node has exactly one building child and one ViewCollList child; Single
            // with a type test on Tag picks each of them.
            UltraTreeNode buildingNode = Children(documentNode).Single(n => n.Tag is BBuilding);
            UltraTreeNode storyNode = Children(buildingNode).Single(n => n.Tag is BStory);
            Assert.IsAssignableFrom<BFoil>(Children(storyNode).Single().Tag);
            Assert.Equal(2, Children(Children(documentNode).Single(n => n.Tag is ViewCollList)).Count(n => n.Tag is IView));

            BEnvironment environment = AECManager.GetEnvironment(document);
            var building = new BBuilding(document, environment);
            building.Props.ObjectName = "Second";
            document.Insert(building, environment);
            // The default building is named "Building 1". The inserted building's node follows it
            // in insertion order and takes its text from Props.ObjectName.
            Assert.Equal(new[] { "Building 1", "Second" }, Children(_tree.Nodes[0]).Where(n => n.Tag is BBuilding).Select(n => n.Text));

            document.ViewCategories.Add(new ViewCategory("Plans"));
            Application.DocManager.New2DView();
            // The category node is looked for only after a further view is created, so this checks
            // the tree after that event rather than straight after the category was added.
            Assert.Contains(Children(Children(_tree.Nodes[0]).Single(n => n.Tag is ViewCollList)), n => n.Tag is ViewCategory && n.Text == "Plans");

            Application.DocManager.CloseDocument(document);
            Assert.Empty(_tree.Nodes);
        }

        [Fact]
        public void CheckBoxesShowOrHideFoilsStoriesAndBuildingsInTheView()
        {
            Document document = Application.DocManager.NewDocument();
            // The new document's view is the active one, so its ViewMan holds the visibility set
            // that the check boxes change.
            ViewMan viewMan = Application.ActiveViewMap.ViewMan;
            UltraTreeNode buildingNode = Children(_tree.Nodes[0]).Single(n => n.Tag is BBuilding);
            UltraTreeNode storyNode = Children(buildingNode).Single();
            UltraTreeNode foilNode = Children(storyNode).Single();

            // Unchecking a foil node puts its foil into ExcludedFoils, and checking it again
            // leaves the set empty. Each step is asserted.
            foilNode.CheckedState = CheckState.Unchecked;
            Assert.Contains((BFoil)foilNode.Tag, viewMan.ViewVisibilities.ExcludedFoils);
            foilNode.CheckedState = CheckState.Checked;
            Assert.Empty(viewMan.ViewVisibilities.ExcludedFoils);

            // A building's check state reaches the foil two levels down: unchecking the building
            // excludes that foil too.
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

            // The new-building command opens a dialog, which Ok accepts. Without an answer, Answer
            // would cancel it, record it as unexpected and fail the test.
            Command(_tree.Nodes[0], "NewBuilding", Ok);
            Assert.Equal(2, environment.Buildings.Count);

            Command(Node(building), "NewStoryAbove", Ok);
            // NewStoryAbove appends at index 1, and the new story starts where story 0 ends: its
            // Level equals story 0's Height.
            BStory upper = building.Stories[1];
            Assert.Equal(building.Stories[0].Height, upper.Level);
            Command(Node(upper), "NewFoil", Ok);
            Assert.Equal(2, upper.Foils.BaseObjectList.Count);
            Command(Node(building), "NewApartment", Ok);
            Assert.Single(building.Apartments);

            // Story 0 is made current first, so NewStoryBelow inserts at index 0 and the former
            // ground story moves to index 1. The assertion checks that the new story's Level is
            // minus that story's Height.
            Command(Node(building.Stories[0]), "SetCurrent");
            Command(Node(building), "NewStoryBelow", Ok);
            Assert.Equal(-building.Stories[1].Height, building.Stories[0].Level);
            // The answer points the dialog's PropertyGrid at the building's properties and renames
            // the building before confirming. The node text must then follow the new ObjectName.
            Command(Node(building), "Properties", dialog => { dialog.Controls.OfType<PropertyGrid>().Single().SelectedObject = building.Props; building.Props.ObjectName = "House"; Ok(dialog); });
            Assert.Equal("House", Node(building).Text);
            // Two buildings exist after NewBuilding, so moving this building down takes it from
            // index 0 to index 1.
            Command(Node(building), "BuildingMoveDown");
            Assert.Same(building, environment.Buildings[1]);
            // After the story below was inserted, the order is [below, ground, upper], so the
            // upper story is now at index 2.
            upper = building.Stories[2];
            Command(Node(upper), "SetCurrent");
            Assert.Same(upper, building.CurrentStory);
            Command(Node(upper), "Delete");
            Assert.DoesNotContain(upper, building.Stories);
            Assert.Equal(2, building.Stories.Count);

            UltraTreeNode viewsNode = Children(_tree.Nodes[0]).Single(n => n.Tag is ViewCollList);
            // The category dialog's text box is found by its control Name "txtCategoryName". The
            // typed name becomes the new category.
            Command(viewsNode, "NewCategory", dialog => { dialog.Controls.OfType<Control>().Single(c => c.Name == "txtCategoryName").Text = "Plans"; Ok(dialog); });
            ViewCategory plans = document.ViewCategories.Single();
            IView view = document.Views[0];
            // A view's context menu has one entry per category, named after the category, so the
            // key "Plans" files the view under that category.
            Command(Node(view), "Plans");
            Assert.Equal(new[] { view.ViewGuid }, plans.ViewGuidList);
            // Filing the view moves its node under the category node, which the parent's Tag
            // shows.
            Assert.Same(plans, Node(view).Parent.Tag);
            Command(Node(view), "RemoveFromCategory");
            Assert.Empty(plans.ViewGuidList);

            Application.DocManager.New2DView();
            Command(Node(document.Views[1]), "CloseView");
            Assert.Single(document.Views);
            // Closing the document raises one question, answered No. Afterwards both DocList and
            // the tree are empty.
            Command(_tree.Nodes[0], "CloseDocument", dialog => dialog.DialogResult = DialogResult.No);
            Assert.Empty(Application.DocList);
            Assert.Empty(_tree.Nodes);
        }

        [Fact]
        public void MovingAViewUpOrDownReordersTheDocumentsViews()
        {
            Document document = Application.DocManager.NewDocument();
            Application.DocManager.New2DView();
            IView first = document.Views[0], second = document.Views[1];

            // Moving the second view up swaps the two views in document.Views, and moving it down
            // restores the order. Both orders are compared element by element.
            Command(Node(second), "ViewMoveUp");
            Assert.Equal(new[] { second, first }, document.Views);
            Command(Node(second), "ViewMoveDown");
            Assert.Equal(new[] { first, second }, document.Views);
        }

        [Fact]
        public void ACancelledNewCategoryAddsNoCategory()
        {
            Document document = Application.DocManager.NewDocument();
            // The name is typed but the dialog is cancelled, so no category may be added even with
            // a valid name present.
            Command(Children(_tree.Nodes[0]).Single(n => n.Tag is ViewCollList), "NewCategory", dialog =>
            {
                dialog.Controls.OfType<Control>().Single(c => c.Name == "txtCategoryName").Text = "Plans";
                dialog.DialogResult = DialogResult.Cancel;
            });
            Assert.Empty(document.ViewCategories);
        }

        [Fact]
        public void ApartmentPlanViewColoursTheApartmentsRooms()
        {
            Document document = Application.DocManager.NewDocument();
            BBuilding building = AECManager.GetEnvironment(document).Buildings[0];
            BStory story = building.Stories[0];
            // One room belongs to the apartment and one to none, so the apartment view's fill can
            // be checked for both cases.
            BApartment apartment = building.AddApartment(new ApartmentProperties());
            BRoom room = Room(story, apartment);
            BRoom otherRoom = Room(story, null);
            Application.DocManager.New2DView();

            // NewApartmentView appends a view, which is why the test takes document.Views.Last().
            Command(Node(apartment), "NewApartmentView");

            var viewMan = (ApartmentViews.ApartmentViewManTopView)document.Views.Last().ViewMap.ViewMan;
            // GetFillProperties returns the apartment's room fill for its own room's floor and
            // null for a floor outside the apartment. The story's current foil stays visible in
            // that view.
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
            // The command is clicked by its identifier through the fixture. Its dialog shows the
            // foils in a tree, and the answer checks the destination foil's node and confirms.
            Answer(() => _program.Click("10b2936b-b8b9-45b0-b339-241f221f117f"), dialog =>
            {
                UltraTree foils = dialog.Controls.OfType<UltraTree>().Single();
                // All flattens the dialog's tree depth-first, so the destination foil is found at
                // any depth under the building and story nodes.
                All(foils.Nodes.Cast<UltraTreeNode>()).Single(n => n.Tag == destination).CheckedState = CheckState.Checked;
                Ok(dialog);
            });

            Assert.Contains(element, destination.BaseObjectList);
            Assert.DoesNotContain(element, source.BaseObjectList);
        }

        [Fact]
        public void SortsRefusesDuplicateCategoriesAndRunsCustomTasks()
        {
            Document document = Application.DocManager.NewDocument();
            BEnvironment environment = AECManager.GetEnvironment(document);
            environment.Buildings[0].Props.ObjectName = "B";
            var second = new BBuilding(document, environment);
            second.Props.ObjectName = "A";
            document.Insert(second, environment);
            // The sort commands reorder environment.Buildings by ObjectName: ascending gives A, B
            // and descending gives B, A.
            Command(Node(second), "BuildingSortAscending");
            Assert.Equal(new[] { "A", "B" }, environment.Buildings.Select(b => b.Props.ObjectName));
            Command(Node(second), "BuildingSortDescending");
            Assert.Equal(new[] { "B", "A" }, environment.Buildings.Select(b => b.Props.ObjectName));

            document.ViewCategories.Add(new ViewCategory("Plans"));
            string caption = null;
            // Answers are used in the order the dialogs appear. The first dialog submits the name
            // "Plans" that already exists. The message box that follows has its caption recorded.
            // The reopened dialog is cleared and cancelled, leaving only the category added
            // directly.
            Command(Children(_tree.Nodes[0]).Single(n => n.Tag is ViewCollList), "NewCategory", dialog =>
            {
                dialog.Controls.OfType<Control>().Single(c => c.Name == "txtCategoryName").Text = "Plans";
                Ok(dialog);
            }, message => { caption = message.Text; Ok(message); }, dialog =>
            {
                dialog.Controls.OfType<Control>().Single(c => c.Name == "txtCategoryName").Text = string.Empty;
                dialog.DialogResult = DialogResult.Cancel;
            });
            Assert.Equal("strViewCategories", caption);
            Assert.Single(document.ViewCategories);

            BStory story = environment.Buildings.Single(b => b.Props.ObjectName == "B").Stories[0];
            // The foil is inserted into the document with no parent and then added to the story.
            // Node uses First, which throws when no node carries the object, so the tree is
            // refreshed before the foil's node is looked up.
            var foil = new TaskFoil(document, story);
            document.Insert(foil, null);
            story.AddFoil(foil);
            Command(_tree.Nodes[0], "Refresh");
            // A custom task's menu entry is named after its button's GUID string, and one click
            // must run the handler exactly once.
            Command(Node(foil), foil.Task.ButtonDescription.ButtonGuid.ToString());
            Assert.Equal(1, foil.Runs);
        }

        /// <summary>A foil that offers one custom task.</summary>
        private class TaskFoil : BFoilAEC, ICustomTaskProvider
        {
            public TaskFoil(Document document, BStory story) : base(document, story, "Tasks", new WorkingPlane("Tasks"))
            {
                // The task's handler only increments Runs, so the test can count how often the
                // menu entry invoked it.
                Task = new CustomTask("Count", (sender, e) => Runs++, Shortcut.None);
            }

            public CustomTask Task { get; private set; }

            public int Runs { get; private set; }

            /// <summary>
            /// Adds its single task to the list the caller passes in and always reports true.
            /// </summary>
            public bool AddCustomTasks(CustomTaskList customTasks)
            {
                customTasks.Add(Task);
                return true;
            }
        }

        private static BRoom Room(BStory story, BApartment apartment)
        {
            var room = new BRoom(story.Document, story);
            // The floor lies on the story's current foil, so it belongs to the foils that the
            // apartment view shows.
            room.Floor.Parent = story.CurrentFoil;
            room.Props.Apartment = apartment;
            // Only a room with an apartment is listed in that apartment's Rooms. A null apartment
            // leaves the room unassigned on both sides.
            if (apartment != null)
                apartment.Props.Rooms.Add(room);
            return room;
        }

        private static void Ok(Form dialog)
        {
            // Setting DialogResult on a modal form ends its modal loop, so this both answers and
            // closes the dialog.
            dialog.DialogResult = DialogResult.OK;
        }

        /// <summary>The node of the object in the tree.</summary>
        private UltraTreeNode Node(object tag)
        {
            // The tree is searched depth-first and matched by reference on Tag. The first match
            // wins, and First throws InvalidOperationException when no node carries the object.
            return All(_tree.Nodes.Cast<UltraTreeNode>()).First(n => n.Tag == tag);
        }

        /// <summary>
        /// Yields each node before its descendants (pre-order), recursing into each node's Nodes
        /// collection.
        /// </summary>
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
            // The node is both selected and active, so commands that read either the selection or
            // the active node act on it.
            node.Selected = true;
            _tree.ActiveNode = node;
            // The entry of the node's context menu, else the button of the tree's toolbars.
            ToolStripItem item = Items(_tree.ContextMenuStrip.Items).FirstOrDefault(i => i.Name == key)
                ?? Descendants(_viewer).OfType<ToolStrip>().SelectMany(strip => Items(strip.Items)).First(i => i.Name == key);
            Answer(item.PerformClick, answers);
        }

        /// <summary>Runs the action; each dialog that opens gets the next answer, any other is cancelled.</summary>
        private static void Answer(Action action, params Action<Form>[] answers)
        {
            // Answers are used first in, first out, one per modal dialog, in the order the dialogs
            // appear.
            var pending = new Queue<Action<Form>>(answers);
            var unexpected = new List<string>();
            Form answering = null;
            // A WinForms timer ticks on the UI thread, including while a modal dialog runs its own
            // message loop. That is why it can answer dialogs that the action opens synchronously.
            // It polls every 50 ms.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // The most recently opened visible modal form is taken, so a nested dialog is
                // answered before the one that opened it.
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                // A dialog whose answer is still pending is skipped. Without this guard, every
                // tick before BeginInvoke runs would dequeue another answer for the same dialog.
                if (dialog == answering)
                    return;
                answering = dialog;
                // The answer runs after this tick, so that a dialog it opens gets ticks of its own.
                Action<Form> answer = pending.Count > 0 ? pending.Dequeue() : f => { unexpected.Add(f.Text); f.DialogResult = DialogResult.Cancel; };
                dialog.BeginInvoke((Action)(() =>
                {
                    answer(dialog);
                    // Clearing the marker after answering lets a later dialog be answered, even
                    // one that reuses the same form instance.
                    answering = null;
                }));
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is disposed even when the action throws, so no ticks outlive this call
                // or answer dialogs of a later test.
                timer.Dispose();
            }
            // An answer left in the queue means an expected dialog never appeared. A recorded
            // caption means an extra one did.
            Assert.Empty(pending);
            Assert.Empty(unexpected);
        }

        /// <summary>
        /// Walks menu items depth-first and descends only through ToolStripMenuItem drop-downs, so
        /// items inside other kinds of items are not visited.
        /// </summary>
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

        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control descendant in Descendants(child))
                    yield return descendant;
            }
        }

        /// <summary>
        /// Copies the node's children into a list, so a caller's query is not affected by later
        /// changes to the tree.
        /// </summary>
        private static List<UltraTreeNode> Children(UltraTreeNode node)
        {
            return node.Nodes.Cast<UltraTreeNode>().ToList();
        }
    }
}
