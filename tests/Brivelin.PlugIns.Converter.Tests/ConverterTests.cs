/*
 * Tests drive the converter tab in the main window through its controls rather than through its
 * code. Tab() finds and selects the tab page, sets the wildcard to all files and picks the user's
 * objects folder as root, and each test then writes files, images or scenes and reads back the
 * file list, the trees, the preview and the property grids. User input is imitated by setting
 * selection properties and by calling the controls' protected On… methods through reflection
 * (Raise). Modal dialogs are answered through Dialogs.Answer, whose returned list is counted as
 * the dialogs asked. The constructor creates both working folders and Dispose deletes them
 * recursively, so one test's files don't reach the next.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;
using Brivelin.Preview;
using Brivelin.ZenlaFen.Tests;
using static Brivelin.ZenlaFen.Tests.Dialogs;
using ImageExport;
using Xunit;

namespace Brivelin.PlugIns.Converter.Tests
{
    /// <summary>
    /// The converter's tab in the toolbox of the program's main window (behind the licence check),
    /// showing the user's objects folder.
    /// </summary>
    [Collection("Program")]
    public class ConverterTests : IDisposable
    {
        private readonly ProgramFixture _program;
        /// <summary>
        /// The folder that the tab's UserObjects root is expected to list; Dispose deletes it with
        /// everything in it, including the .cyg files written by conversions.
        /// </summary>
        private readonly string _objects = Path.Combine(GlobalConfig.UserDataPath, "Objects");
        /// <summary>
        /// Source folder for the image conversions, kept under the fixture's temporary folder.
        /// </summary>
        private readonly string _images;

        public ConverterTests(ProgramFixture program)
        {
            _program = program;
            // Needed before Tab() searches the window's controls for the converter's page.
            _program.EnsureWindow();
            _images = Path.Combine(_program.TempFolder, "Images");
            Directory.CreateDirectory(_objects);
            // The Trees subfolder gives the conversion tests a nested image to carry into a
            // subfolder.
            Directory.CreateDirectory(Path.Combine(_images, "Trees"));
        }

        public void Dispose()
        {
            Directory.Delete(_objects, true);
            Directory.Delete(_images, true);
        }

        [Fact]
        public void ChoosingAFolderListsItsFilesAndASearchFindsThoseOfItsSubfolders()
        {
            File.WriteAllText(Path.Combine(_objects, "notes.txt"), "abc");
            Directory.CreateDirectory(Path.Combine(_objects, "Trees"));
            File.WriteAllText(Path.Combine(_objects, "Trees", "oak.png"), "x");
            ShortcutConverterTab tab = Tab();
            TreeView tree = Get<TreeView>(tab, "folderTree");
            ListView files = Get<ListView>(tab, "fileView");

            // Tab() chose UserObjects as root, so the selected node is that root, and only folders
            // (Trees, not notes.txt) become its child nodes.
            Assert.Equal("UserObjects", tree.SelectedNode.Text);
            Assert.Equal(new[] { "Trees" }, tree.SelectedNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Folders are listed before files.
            Assert.Equal(new[] { "Trees", "notes.txt" }, Texts(files));
            ListViewItem notes = files.Items[1];
            // Column 1 is the size ("abc" written by File.WriteAllText is 3 bytes) and column 2
            // the last write time, in the format built by Changed.
            Assert.Equal(new[] { "3", Changed(File.GetLastWriteTime(Path.Combine(_objects, "notes.txt"))) }, new[] { notes.SubItems[1].Text, notes.SubItems[2].Text });
            Assert.Equal(4, notes.SubItems.Count);
            Assert.Equal(Changed(Directory.GetLastWriteTime(Path.Combine(_objects, "Trees"))), files.Items[0].SubItems[2].Text);
            // With two items listed, the file's image index is 1, the last one.
            Assert.Equal(files.Items.Count - 1, notes.ImageIndex);

            // Activating a folder opens it; the list then starts with a ".." entry that goes back
            // up.
            Activate(files, "Trees");
            Assert.Equal(new[] { "..", "oak.png" }, Texts(files));
            Activate(files, "..");
            ((ToolStripTextBox)ToolStrip(tab).Items["textWildcard"]).Text = "*.png";
            ((ToolStripButton)ToolStrip(tab).Items["buttonSearch"]).PerformClick();
            // A search from the root also lists matches in subfolders, shown by their path
            // relative to the listed folder.
            Assert.Equal(new[] { Path.Combine("Trees", "oak.png") }, Texts(files));
        }

        [Fact]
        public void AFolderNotYetInTheTreeIsFoundAndSelected()
        {
            Directory.CreateDirectory(Path.Combine(_objects, "Trees"));
            TreeView tree = Get<TreeView>(Tab(), "folderTree");
            // These folders are created after the tree was filled, so FindDirectory has to find
            // nodes that the tree doesn't have yet.
            Directory.CreateDirectory(Path.Combine(_objects, "Trees", "Oaks", "Old"));
            Directory.CreateDirectory(Path.Combine(_objects, "Shrubs", "Low"));
            var handler = new FileHandler();

            // FindDirectory takes the root node and a path relative to it, returns the deepest
            // node and selects it.
            TreeNode old = handler.FindDirectory(tree.Nodes[0], Path.Combine("Trees", "Oaks", "Old"));
            Assert.Equal(new[] { "UserObjects", "Trees", "Oaks", "Old" }, old.FullPath.Split(tree.PathSeparator[0]));
            Assert.Same(old, tree.SelectedNode);
            // A second branch (Shrubs) that was never expanded is found the same way.
            TreeNode low = handler.FindDirectory(tree.Nodes[0], Path.Combine("Shrubs", "Low"));
            Assert.Equal(new[] { "UserObjects", "Shrubs", "Low" }, low.FullPath.Split(tree.PathSeparator[0]));
        }

        [Fact]
        public void AFolderThatIsNotThereIsNotFoundInTheTree()
        {
            Directory.CreateDirectory(Path.Combine(_objects, "Trees"));
            TreeView tree = Get<TreeView>(Tab(), "folderTree");
            // A path missing on disk gives null instead of a node.
            Assert.Null(new FileHandler().FindDirectory(tree.Nodes[0], Path.Combine("Trees", "Pines", "Young")));
        }

        [Fact]
        public void AFileIsLaunchedDeletedAndRenamedFromTheList()
        {
            string script = Path.Combine(_objects, "run.sh");
            // When run, the script creates "<its own path>.done", which the test waits for as
            // proof that activating the item launched it.
            File.WriteAllText(script, "#!/bin/sh\ntouch \"$0.done\"\n");
            // chmod makes the script executable; the launch depends on it.
            Process.Start("chmod", "+x " + script).WaitForExit();
            File.WriteAllText(Path.Combine(_objects, "gone.txt"), "x");
            File.WriteAllText(Path.Combine(_objects, "old.txt"), "x");
            ListView files = Get<ListView>(Tab(), "fileView");

            Activate(files, "run.sh");
            // The launch doesn't wait for the script, so the marker is polled for up to 100 × 100
            // ms = 10 seconds.
            for (int i = 0; i < 100 && !File.Exists(script + ".done"); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(script + ".done"));

            Select(files, "gone.txt");
            // The Delete key asks for confirmation; the single Yes answer lets the file go.
            List<string> asked = Dialogs.Answer(() => Raise(files, "OnKeyDown", new KeyEventArgs(Keys.Delete)), form => DialogResult.Yes);
            Assert.Single(asked);
            Assert.False(File.Exists(Path.Combine(_objects, "gone.txt")));

            // Ending a label edit at the item's index with a new text renames the file on disk.
            Raise(files, "OnAfterLabelEdit", new LabelEditEventArgs(Select(files, "old.txt").Index, "new.txt"));
            Assert.True(File.Exists(Path.Combine(_objects, "new.txt")));
            Assert.False(File.Exists(Path.Combine(_objects, "old.txt")));
        }

        [Fact]
        public void AChosenObjectShowsItsSceneTreeWithVisibilitySelectionNamesAndDialogs()
        {
            // Scene written to house.cyg: House holds Wall (material Brick) and the light Lamp.
            IGroupNode house = SceneManager.CreateGroupNode();
            house.Name = "House";
            IGeometryNode wall = SceneManager.CreateGeometryNode();
            wall.Name = "Wall";
            wall.Material = SceneManager.CreateBaseMaterial();
            wall.Material.Name = "Brick";
            wall.Parent = house;
            new LightNode { Name = "Lamp", Parent = house };
            SceneManager.WriteSceneNode(house, Path.Combine(_objects, "house.cyg"));
            ShortcutConverterTab tab = Tab();

            Select(Get<ListView>(tab, "fileView"), "house.cyg");
            TreeView scene = Get<TreeView>(tab, "sceneTree");
            ISceneNode shown = Get<BrivelinPreview>(tab, "preview").CurrentObject;
            var document = (SceneDocument)Get<PropertyGrid>(tab, "propertyObjProps").SelectedObject;
            Assert.Equal(Path.Combine(_objects, "house.cyg"), document.Filename);
            // Under the root node Objects the leaves are the wall's material node, whose text is
            // given as it stands, and the light.
            Assert.Equal(new[] { "Objects/House/Wall/strMaterialBrick", "Objects/House/Lamp" }, Leaves(scene.Nodes[0]).Select(n => n.FullPath.Replace(scene.PathSeparator, "/")));

            // The node path is Objects > House > Wall; unticking it hides the preview's first
            // child.
            TreeNode wallNode = scene.Nodes[0].Nodes[0].Nodes[0];
            wallNode.Checked = false;
            Assert.False(shown.GetChild(0).Visible);

            // A click is raised before the node is selected, as a user's click comes before the
            // selection.
            Raise(scene, "OnClick", EventArgs.Empty);
            scene.SelectedNode = wallNode;
            Assert.True(shown.GetChild(0).Selected);
            Assert.False(shown.Selected);
            // Only the wall is selected, not House, and the document counts one selected object.
            Assert.Equal(1, document.SelectedObjectsCount);

            Raise(scene, "OnClick", EventArgs.Empty);
            // Ending a label edit on House renames both the scene node and the tree node.
            Raise(scene, "OnAfterLabelEdit", new NodeLabelEditEventArgs(scene.Nodes[0].Nodes[0], "Villa"));
            Assert.Equal("Villa", shown.Name);
            Assert.Equal("Villa", scene.Nodes[0].Nodes[0].Text);

            // The material node under Wall; its double-click opens a dialog whose DialogData is a
            // MaterialHandler.
            scene.SelectedNode = scene.Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            Dialogs.Answer(() => Raise(scene, "OnDoubleClick", EventArgs.Empty), form =>
            {
                ((MaterialHandler)((CyDialog)form).DialogData).Name = "Stone";
                return DialogResult.OK;
            });
            Assert.Equal("Stone", shown.GetChild(0).Material.Name);
            Assert.Equal("Stone", scene.SelectedNode.Text);

            // The Lamp node, House's second child.
            scene.SelectedNode = scene.Nodes[0].Nodes[0].Nodes[1];
            Dialogs.Answer(() => Raise(scene, "OnDoubleClick", EventArgs.Empty), form =>
            {
                var light = (LightSourceProperties)((CyDialog)form).DialogData;
                light.Name = "Spot";
                light.Enabled = false;
                return DialogResult.OK;
            });
            Assert.Equal("Spot", shown.GetChild(1).Name);
            Assert.False(((ILightNode)shown.GetChild(1)).Enabled);
            Assert.Equal("Spot", scene.SelectedNode.Text);
        }

        [Fact]
        public void ClickingAMaterialInTheSceneTreeSelectsItsObject()
        {
            IGroupNode house = SceneManager.CreateGroupNode();
            IGeometryNode wall = SceneManager.CreateGeometryNode();
            wall.Material = SceneManager.CreateBaseMaterial();
            wall.Parent = house;
            SceneManager.WriteSceneNode(house, Path.Combine(_objects, "wall.cyg"));
            ShortcutConverterTab tab = Tab();
            Select(Get<ListView>(tab, "fileView"), "wall.cyg");
            TreeView scene = Get<TreeView>(tab, "sceneTree");

            Raise(scene, "OnClick", EventArgs.Empty);
            scene.SelectedNode = scene.Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            Assert.True(Get<BrivelinPreview>(tab, "preview").CurrentObject.GetChild(0).Selected);
        }

        [Fact]
        public void TheSceneTreeFillsItsPageAboveItsPropertyGrid()
        {
            // A scene with no children is enough to show the page's layout.
            SceneManager.WriteSceneNode(SceneManager.CreateGroupNode(), Path.Combine(_objects, "empty.cyg"));
            ShortcutConverterTab tab = Tab();
            Select(Get<ListView>(tab, "fileView"), "empty.cyg");
            // The page holding the scene tree lies three levels above it.
            Control page = Get<TreeView>(tab, "sceneTree").Parent.Parent.Parent;
            Assert.Empty(Dialogs.LayoutFaults(page));
            Assert.True(Get<TreeView>(tab, "sceneTree").Height > 0 && Get<PropertyGrid>(tab, "propertyObjProps").Height > 0);
        }

        [Fact]
        public void ImagesOfAFolderBecomeTexturedObjectsInTheChosenFolder()
        {
            // A 40 × 20 bitmap, width twice its height; oak.png goes into the Trees subfolder.
            using (var bitmap = new Bitmap(40, 20))
            {
                bitmap.Save(Path.Combine(_images, "wide.png"));
                bitmap.Save(Path.Combine(_images, "Trees", "oak.png"));
            }
            File.WriteAllText(Path.Combine(_images, "notes.txt"), "x");
            ShortcutConverterTab tab = Tab();

            ExportSettings settings = ConvertPage(tab);
            settings.BaseDirectory = _images;
            settings.UseSubfolder = true;
            settings.UseAspectRatio = true;
            // With UseAspectRatio the width follows the image: 1.5 × 40 / 20 = 3; Depth 0 gives a
            // flat plane, checked by BoundsSize as 3 × 0 × 1.5.
            settings.Height = 1.5;
            settings.Depth = 0;
            Get<Button>(tab, "buttonConvert").PerformClick();

            // notes.txt isn't an image and makes no object; UseSubfolder recreates Trees in the
            // objects folder.
            Assert.Equal(new[] { "Trees", "wide.cyg" }, Texts(Get<ListView>(tab, "fileView")));
            ISceneNode plane = SceneManager.LoadSceneNode(Path.Combine(_objects, "wide.cyg"));
            Assert.Equal(1, plane.ChildCount);
            BoundsSize(plane, 3, 0, 1.5);

            Activate(Get<ListView>(tab, "fileView"), "Trees");
            Select(Get<ListView>(tab, "fileView"), "oak.cyg");
            ISceneNode shown = Get<BrivelinPreview>(tab, "preview").CurrentObject;
            // The object is named after its image and its material carries a texture.
            Assert.Equal("oak", shown.Name);
            Assert.NotNull(shown.GetChild(0).Material.BaseTexture);
        }

        [Fact]
        public void AnObjectThatIsThereIsKeptReplacedOrAskedForAndADepthGivesABox()
        {
            using (var bitmap = new Bitmap(40, 20))
                bitmap.Save(Path.Combine(_images, "wide.png"));
            string target = Path.Combine(_objects, "wide.cyg");
            // A file already at the target, holding text that the checks below compare against.
            File.WriteAllText(target, "old");
            ShortcutConverterTab tab = Tab();
            ExportSettings settings = ConvertPage(tab);
            settings.BaseDirectory = _images;
            settings.UseSubfolder = false;
            settings.UseAspectRatio = false;
            settings.Width = 2;
            settings.Height = 1;
            settings.Depth = 0.5;

            // Keep writes nothing and asks nothing; Ask with No asks once and keeps the file, so
            // the list holds one question in all.
            List<string> asked = Convert(tab, FileHandling.Keep, DialogResult.Yes);
            Assert.Equal("old", File.ReadAllText(target));
            asked.AddRange(Convert(tab, FileHandling.Ask, DialogResult.No));
            Assert.Equal("old", File.ReadAllText(target));
            Assert.Single(asked);
            // Ask with Yes asks once and replaces the file.
            Assert.Single(Convert(tab, FileHandling.Ask, DialogResult.Yes));
            Assert.NotEqual("old", File.ReadAllText(target));
            File.WriteAllText(target, "old");
            // Replace overwrites without asking.
            Assert.Empty(Convert(tab, FileHandling.Replace, DialogResult.No));

            ISceneNode box = SceneManager.LoadSceneNode(target);
            // A depth above zero gives a box of three children, sized by the typed width, depth
            // and height (2 × 0.5 × 1) since the aspect ratio is off.
            Assert.Equal(3, box.ChildCount);
            BoundsSize(box, 2, 0.5, 1);
        }

        [Fact]
        public void FileWildcardsMatchExtensionsAndNamesAndAMissingFolderGivesNull()
        {
            foreach (string name in new[] { "a.PNG", "b.jpg", "c.txt" })
                File.WriteAllText(Path.Combine(_images, name), "x");

            // Patterns are separated by ";" and match extensions regardless of case (a.PNG by
            // *.png) as well as whole names; the result is sorted so its order doesn't matter.
            Assert.Equal(new[] { "a.PNG", "c.txt" }, FileHandler.GetTheFiles("*.png;c.txt", _images).Cast<string>().Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(3, FileHandler.GetTheFiles("*.*", _images).Count);
            // A folder that doesn't exist gives null, not an empty list.
            Assert.Null(FileHandler.GetTheFiles("*.*", Path.Combine(_images, "missing")));
        }

        /// <summary>Opens the converter's tab in the main window's toolbox and chooses the user's objects as its root, all files shown.</summary>
        private ShortcutConverterTab Tab()
        {
            TabPage page = All(_program.Window).OfType<TabPage>().Single(p => p.Text == "strConverterName");
            ((TabControl)page.Parent).SelectedTab = page;
            var tab = page.Controls.OfType<ShortcutConverterTab>().Single();
            // Set before the root is chosen so that the listing shows every file.
            ToolStrip(tab).Items["textWildcard"].Text = "*.*";
            var roots = (ToolStripComboBox)ToolStrip(tab).Items["comboRoot"];
            // Setting SelectedIndex to its current value raises no SelectedIndexChanged, so
            // Desktop is chosen first to force the UserObjects listing in the window shared by the
            // tests.
            roots.SelectedIndex = (int)RootNodes.Desktop;
            roots.SelectedIndex = (int)RootNodes.UserObjects;
            return tab;
        }

        /// <summary>Opens the tab's page of the image export; returns the settings its grid shows.</summary>
        private static ExportSettings ConvertPage(ShortcutConverterTab tab)
        {
            // The export grid's parent is the tab page to show.
            Get<TabControl>(tab, "tabBottom").SelectedTab = (TabPage)Get<PropertyGrid>(tab, "gridExport").Parent;
            return (ExportSettings)Get<PropertyGrid>(tab, "gridExport").SelectedObject;
        }

        private static List<string> Convert(ShortcutConverterTab tab, FileHandling fileHandling, DialogResult answer)
        {
            Get<ComboBox>(tab, "comboFileHandling").SelectedItem = fileHandling;
            // Returns one entry per dialog asked during the conversion.
            return Dialogs.Answer(() => Get<Button>(tab, "buttonConvert").PerformClick(), form => answer);
        }

        private static ToolStrip ToolStrip(ShortcutConverterTab tab)
        {
            return tab.Controls.OfType<ToolStrip>().Single();
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private static IEnumerable<TreeNode> Leaves(TreeNode node)
        {
            // A node without children is itself a leaf; otherwise the leaves of all its children,
            // in order.
            return node.Nodes.Count == 0 ? new[] { node } : node.Nodes.Cast<TreeNode>().SelectMany(Leaves);
        }

        private static string Changed(DateTime time)
        {
            // Same culture-dependent format as the list's date column.
            return time.ToShortDateString() + " " + time.ToShortTimeString();
        }

        private static string[] Texts(ListView view)
        {
            return view.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>Clicks the item as the only one selected.</summary>
        private static ListViewItem Select(ListView view, string text)
        {
            // Cleared first so that the item becomes the only selected one.
            view.SelectedItems.Clear();
            ListViewItem item = view.Items.Cast<ListViewItem>().Single(i => i.Text == text);
            item.Selected = true;
            return item;
        }

        /// <summary>Double-clicks the item.</summary>
        private static void Activate(ListView view, string text)
        {
            Select(view, text);
            // OnItemActivate is the call that a double-click or Enter on an item leads to.
            Raise(view, "OnItemActivate", EventArgs.Empty);
        }

        /// <summary>Raises a control's event as the control does on the user's input.</summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            // The overload is chosen by the event arguments' exact type; NonPublic is needed
            // because the On… methods are protected.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        private static void BoundsSize(ISceneNode node, double x, double y, double z)
        {
            var bounds = node.WorldBounds;
            // Each extent is compared to 6 decimal places, x being the width, y the depth and z
            // the height.
            Assert.Equal(x, bounds.BoxMax.x - bounds.BoxMin.x, 6);
            Assert.Equal(y, bounds.BoxMax.y - bounds.BoxMin.y, 6);
            Assert.Equal(z, bounds.BoxMax.z - bounds.BoxMin.z, 6);
        }
    }
}
