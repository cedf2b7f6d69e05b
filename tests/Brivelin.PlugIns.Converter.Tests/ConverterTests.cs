using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using ImageExport;
using Xunit;

namespace Brivelin.PlugIns.Converter.Tests
{
    public class ConverterTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "convertertests" + Guid.NewGuid().ToString("N"));

        public ConverterTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "images", "sub"));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void FileBrowserListsSubfoldersAndTheFilesOfTheWildcard()
        {
            string images = Path.Combine(_folder, "images");
            File.WriteAllText(Path.Combine(images, "a.png"), "x");
            File.WriteAllText(Path.Combine(images, "b.txt"), "x");
            var tree = new TreeView { PathSeparator = Path.DirectorySeparatorChar.ToString() };
            TreeNode root = tree.Nodes.Add("strRootNode");
            root.Tag = "dir";
            TreeNode node = root.Nodes.Add("images");
            node.Name = images + Path.DirectorySeparatorChar;
            node.Tag = "dir";
            var handler = new FileHandler();
            handler.GetSubDirs(node, false, "*.png", true);
            var view = new ListView();
            view.Columns.Add("name");
            view.Columns.Add("size");
            view.Columns.Add("changed");
            int subDirs = 0;

            FileView result = handler.AddFilesToView(node, view, ref subDirs, "*.png", null);

            Assert.Equal(new[] { "..", "sub", "a.png" }, view.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(1, subDirs);
            Assert.Equal(node.Name, result.Path);
            Assert.Equal("strFile (*.png)", view.Columns[0].Text);
        }

        [Fact]
        public void FileWildcardsMatchExtensionsAndNamesAndAMissingFolderGivesNull()
        {
            string images = Path.Combine(_folder, "images");
            foreach (string name in new[] { "a.PNG", "b.jpg", "c.txt" })
                File.WriteAllText(Path.Combine(images, name), "x");

            Assert.Equal(new[] { "a.PNG", "c.txt" }, FileHandler.GetTheFiles("*.png;c.txt", images).Cast<string>().Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(3, FileHandler.GetTheFiles("*.*", images).Count);
            Assert.Null(FileHandler.GetTheFiles("*.*", Path.Combine(_folder, "missing")));
            Assert.Equal("C:", FileHandler.LogPath("strRootNode\\C:"));
        }

        [Fact]
        public void SceneTreeShowsTheSceneAndRenamesItsObject()
        {
            var preview = new BrivelinPreview();
            IGroupNode house = SceneManager.CreateGroupNode();
            house.Name = "House";
            IGeometryNode wall = SceneManager.CreateGeometryNode();
            wall.Name = "Wall";
            wall.Material = SceneManager.CreateBaseMaterial();
            wall.Material.Name = "Brick";
            wall.Parent = house;
            preview.Scene.AddObject(house);
            preview.CurrentObject = house;
            var tree = new SceneGraphTree();

            tree.VisuPreview = preview;
            TreeView view = Find<TreeView>(tree);
            Assert.Equal("Objects/House/Wall/strMaterialBrick", view.Nodes[0].Nodes[0].Nodes[0].Nodes[0].FullPath.Replace(view.PathSeparator, "/"));

            tree.Document.SceneName = "Villa";
            Assert.Equal("Villa", house.Name);
            Assert.Equal("Villa", view.Nodes[0].Nodes[0].Text);

            view.Nodes[0].Nodes[0].Nodes[0].Checked = false;
            Assert.False(wall.Visible);
        }

        [Fact]
        public void ImagesBecomePlanesOrBoxesWithTheImageAsTexture()
        {
            string images = Path.Combine(_folder, "images");
            using (var bitmap = new Bitmap(40, 20))
            {
                bitmap.Save(Path.Combine(images, "wide.png"));
                bitmap.Save(Path.Combine(images, "sub", "deep.png"));
            }
            File.WriteAllText(Path.Combine(images, "notes.txt"), "x");
            string output = Path.Combine(_folder, "out");
            Directory.CreateDirectory(output);

            new ImageSceneExporter().ExportFiles(new ExportSettings { BaseDirectory = images, CurrentDirectory = output, Height = 1.5 });

            Assert.Equal(new[] { "wide.cyg" }, Directory.GetFiles(output).Select(Path.GetFileName));
            ISceneNode plane = SceneManager.LoadSceneNode(Path.Combine(output, "wide.cyg"));
            Assert.Equal("wide", plane.Name);
            Assert.Equal(1, plane.ChildCount);
            IBoundsSize(plane, 3, 0, 1.5);
            Assert.NotNull(plane.GetChild(0).Material.BaseTexture);

            new ImageSceneExporter().ExportFiles(new ExportSettings { BaseDirectory = images, CurrentDirectory = output, UseSubfolder = true, UseAspectRatio = false, Width = 2, Height = 1, Depth = 0.5 });

            ISceneNode box = SceneManager.LoadSceneNode(Path.Combine(output, "sub", "deep.cyg"));
            Assert.Equal(3, box.ChildCount);
            IBoundsSize(box, 2, 0.5, 1);
        }

        private static void IBoundsSize(ISceneNode node, double x, double y, double z)
        {
            var bounds = node.WorldBounds;
            Assert.Equal(x, bounds.BoxMax.x - bounds.BoxMin.x, 6);
            Assert.Equal(y, bounds.BoxMax.y - bounds.BoxMin.y, 6);
            Assert.Equal(z, bounds.BoxMax.z - bounds.BoxMin.z, 6);
        }

        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T ?? Find<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
