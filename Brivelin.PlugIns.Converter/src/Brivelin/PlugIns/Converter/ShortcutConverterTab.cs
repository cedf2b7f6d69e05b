using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Drawing;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using ImageExport;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Converter {
/// <summary>
/// Keep is zero, so an unset value keeps existing files.
/// </summary>
internal enum FileHandling {
	Keep,
	Replace,
	Ask
}

/// <summary>
/// Desktop is zero, so an unset value selects Desktop.
/// </summary>
public enum RootNodes {
	Desktop,
	ObjectCatalog,
	UserObjects,
	Root
}

/// <summary>
/// The converter's toolbox tab: a folder tree under one of the RootNodes, the files of the chosen
/// folder (launched, deleted, renamed, searched), the scene tree of a chosen .cyg object, and the
/// export of a folder's images into objects written to the chosen folder.
/// </summary>
public class ShortcutConverterTab : UserControl {
	private readonly FileHandler fileHandler = new FileHandler();
	private readonly ExportSettings exportSettings = new ExportSettings();
	private ToolStrip toolStrip;
	private ToolStripComboBox comboRoot;
	private ToolStripTextBox textWildcard;
	private ToolStripButton buttonSearch;
	private TreeView folderTree;
	private ListView fileView;
	private TabControl tabBottom;
	private TabPage pageScene;
	private TabPage pageConvert;
	private BrivelinPreview preview;
	private SceneGraphTree sceneGraphTree;
	private PropertyGrid gridExport;
	private ComboBox comboFileHandling;
	private Button buttonConvert;

	/// <summary>
	/// Tree images in the order of ShellIcons.DefaultShellIcons: the shell's icons, then the two
	/// object folders.
	/// </summary>
	private static readonly ShellIcons.DefaultShellIcons[] rootImages = {
		ShellIcons.DefaultShellIcons.Desktop, ShellIcons.DefaultShellIcons.ObjectPath,
		ShellIcons.DefaultShellIcons.ObjectUserPath, ShellIcons.DefaultShellIcons.Computer };

	public ShortcutConverterTab() {
		InitializeComponent();
		for(int i=0; i<Enum.GetValues(typeof(ShellIcons.Shell32Icons)).Length; i++)
			folderTree.ImageList.Images.Add(fileHandler.ShellIcon.GetIcon(i, IconUtils.IconSize.Small));
		folderTree.ImageList.Images.Add(ResourceHelper.LoadBitmap("imgFolder16x16"));
		folderTree.ImageList.Images.Add(ResourceHelper.LoadBitmap("imgFolder16x16"));
		comboRoot.SelectedIndex = (int)RootNodes.Desktop;
	}

	private void InitializeComponent() {
		toolStrip = new ToolStrip();
		comboRoot = new ToolStripComboBox("comboRoot");
		textWildcard = new ToolStripTextBox("textWildcard");
		buttonSearch = new ToolStripButton(ResourceHelper.GetString("strSearch"));
		folderTree = new TreeView();
		fileView = new ListView();
		tabBottom = new TabControl();
		pageScene = new TabPage(ResourceHelper.GetString("strScene"));
		pageConvert = new TabPage(ResourceHelper.GetString("strConvertTitle"));
		preview = new BrivelinPreview();
		sceneGraphTree = new SceneGraphTree();
		gridExport = new PropertyGrid();
		comboFileHandling = new ComboBox();
		buttonConvert = new Button();

		comboRoot.DropDownStyle = ComboBoxStyle.DropDownList;
		comboRoot.Items.AddRange(new object[] { RootNodes.Desktop, RootNodes.ObjectCatalog, RootNodes.UserObjects, RootNodes.Root });
		comboRoot.SelectedIndexChanged += new EventHandler(OnRootChanged);
		textWildcard.Text = "*.*";
		textWildcard.KeyDown += new KeyEventHandler(OnWildcardKeyDown);
		buttonSearch.Name = "buttonSearch";
		buttonSearch.Click += new EventHandler(OnSearchClick);
		toolStrip.Items.AddRange(new ToolStripItem[] { comboRoot, textWildcard, buttonSearch });

		folderTree.Name = "folderTree";
		folderTree.Dock = DockStyle.Top;
		folderTree.Height = 160;
		folderTree.HideSelection = false;
		// The file handler reads folder paths from the nodes' full paths.
		folderTree.PathSeparator = Path.DirectorySeparatorChar.ToString();
		folderTree.ImageList = new ImageList();
		folderTree.AfterSelect += new TreeViewEventHandler(OnFolderSelected);

		fileView.Name = "fileView";
		fileView.Dock = DockStyle.Top;
		fileView.Height = 160;
		fileView.View = View.Details;
		fileView.LabelEdit = true;
		fileView.HideSelection = false;
		fileView.Columns.Add(ResourceHelper.GetString("strFile"), 120);
		fileView.Columns.Add(ResourceHelper.GetString("strSize"), 60, HorizontalAlignment.Right);
		fileView.Columns.Add(ResourceHelper.GetString("strChanged"), 100);
		fileView.Columns.Add(ResourceHelper.GetString("strAttributes"), 40);
		fileView.SelectedIndexChanged += new EventHandler(OnFileSelected);
		fileView.ItemActivate += new EventHandler(OnItemActivate);
		fileView.KeyDown += new KeyEventHandler(OnFileViewKeyDown);
		fileView.BeforeLabelEdit += new LabelEditEventHandler(OnBeforeRename);
		fileView.AfterLabelEdit += new LabelEditEventHandler(OnAfterRename);

		preview.Name = "preview";
		preview.Dock = DockStyle.Top;
		preview.Height = 120;
		sceneGraphTree.Name = "sceneGraphTree";
		sceneGraphTree.Dock = DockStyle.Fill;
		sceneGraphTree.SelectionChanged += new SceneGraphTree.SelectionChangedFunc(OnSceneSelectionChanged);
		pageScene.Controls.Add(sceneGraphTree);
		pageScene.Controls.Add(preview);

		gridExport.Name = "gridExport";
		gridExport.Dock = DockStyle.Fill;
		gridExport.SelectedObject = exportSettings;
		comboFileHandling.Name = "comboFileHandling";
		comboFileHandling.Dock = DockStyle.Bottom;
		comboFileHandling.DropDownStyle = ComboBoxStyle.DropDownList;
		comboFileHandling.Items.AddRange(new object[] { FileHandling.Keep, FileHandling.Replace, FileHandling.Ask });
		comboFileHandling.SelectedIndex = (int)FileHandling.Keep;
		buttonConvert.Name = "buttonConvert";
		buttonConvert.Dock = DockStyle.Bottom;
		buttonConvert.Text = ResourceHelper.GetString("strConvertTitle");
		buttonConvert.Click += new EventHandler(OnConvertClick);
		pageConvert.Controls.Add(gridExport);
		pageConvert.Controls.Add(comboFileHandling);
		pageConvert.Controls.Add(buttonConvert);

		tabBottom.Name = "tabBottom";
		tabBottom.Dock = DockStyle.Fill;
		tabBottom.TabPages.Add(pageScene);
		tabBottom.TabPages.Add(pageConvert);

		Controls.Add(tabBottom);
		Controls.Add(new Splitter { Dock = DockStyle.Top });
		Controls.Add(fileView);
		Controls.Add(new Splitter { Dock = DockStyle.Top });
		Controls.Add(folderTree);
		Controls.Add(toolStrip);
		Name = "ShortcutConverterTab";
	}

	private string Wildcard {
		get { return textWildcard.Text.Length == 0 ? "*.*" : textWildcard.Text; }
	}

	/// <summary>
	/// The folder of a root node; the file system root has none, its drives are found instead.
	/// </summary>
	private static string RootPath(RootNodes root) {
		switch(root) {
			case RootNodes.ObjectCatalog:
				return Application.Settings.Path.ObjectPaths.GetDefaultPath();
			case RootNodes.UserObjects:
				return Application.Settings.Path.ObjectPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.UserDataPath);
			default:
				return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
		}
	}

	/// <summary>
	/// Shows the chosen root alone in the tree: a folder root keeps its path in Name and its kind
	/// in Tag, the file system root lists the drives below the root label.
	/// </summary>
	private void OnRootChanged(object sender, EventArgs e) {
		RootNodes root = (RootNodes)comboRoot.SelectedIndex;
		folderTree.Nodes.Clear();
		TreeNode rootNode = folderTree.Nodes.Add(root == RootNodes.Root ? ResourceHelper.GetString("strRootNode") : root.ToString());
		rootNode.ImageIndex = (int)rootImages[(int)root];
		rootNode.SelectedImageIndex = rootNode.ImageIndex;
		if(root == RootNodes.Root)
			fileHandler.FindDrives(rootNode, "*.*", new [] { true, true, true });
		else {
			rootNode.Name = FileHandler.AddPathSeperator(RootPath(root));
			rootNode.Tag = root;
		}
		folderTree.SelectedNode = rootNode;
	}

	private void OnFolderSelected(object sender, TreeViewEventArgs e) {
		fileHandler.GetSubDirs(e.Node, false, "*.*", e.Node.Tag != null);
		e.Node.Expand();
		ShowFiles();
	}

	/// <summary>
	/// Lists the chosen folder; each item keeps what it stands for in Tag: the folder's node (".."
	/// its parent) or the file's path.
	/// </summary>
	private void ShowFiles() {
		TreeNode node = folderTree.SelectedNode;
		int subDirIndex = -1;
		FileView result = fileHandler.AddFilesToView(node, fileView, ref subDirIndex, Wildcard, null);
		if(result == null)
			return;
		int offset = node.Parent != null ? 1 : 0;
		foreach(ListViewItem item in fileView.Items) {
			if(item.Index < offset)
				item.Tag = node.Parent;
			else if(item.Index < offset + node.Nodes.Count)
				item.Tag = node.Nodes[item.Index - offset];
			else
				item.Tag = Path.Combine(result.Path, item.Text);
		}
		exportSettings.CurrentDirectory = result.Path;
		gridExport.Refresh();
	}

	private void OnWildcardKeyDown(object sender, KeyEventArgs e) {
		if(e.KeyCode == Keys.Enter && folderTree.SelectedNode != null)
			ShowFiles();
	}

	/// <summary>
	/// Lists the files of the wildcard in the chosen folder and all its subfolders, named by their
	/// path below the folder.
	/// </summary>
	private void OnSearchClick(object sender, EventArgs e) {
		string folder = exportSettings.CurrentDirectory;
		if(folder == null)
			return;
		fileView.Items.Clear();
		foreach(string file in FileHandler.SubDirsAllFiles(new ArrayList(), Wildcard, folder)) {
			ListViewItem item = fileView.Items.Add(file.Substring(folder.Length));
			item.Tag = file;
			item.SubItems.Add(new FileInfo(file).Length.ToString());
		}
	}

	private string[] SelectedFiles() {
		ArrayList files = new ArrayList();
		foreach(ListViewItem item in fileView.SelectedItems)
			if(item.Tag is string)
				files.Add(item.Tag);
		return (string[])files.ToArray(typeof(string));
	}

	/// <summary>
	/// A double-click opens a folder, or launches a file with its registered program.
	/// </summary>
	private void OnItemActivate(object sender, EventArgs e) {
		if(fileView.SelectedItems.Count == 0)
			return;
		TreeNode folder = fileView.SelectedItems[0].Tag as TreeNode;
		if(folder != null)
			folderTree.SelectedNode = folder;
		else
			fileHandler.LaunchRegisteredFile((string)fileView.SelectedItems[0].Tag);
	}

	private void OnFileViewKeyDown(object sender, KeyEventArgs e) {
		if(e.KeyCode == Keys.Delete && SelectedFiles().Length > 0) {
			fileHandler.DeleteFiles(SelectedFiles(), true);
			ShowFiles();
		}
		else if(e.KeyCode == Keys.F2 && fileView.SelectedItems.Count == 1)
			fileView.SelectedItems[0].BeginEdit();
	}

	private void OnBeforeRename(object sender, LabelEditEventArgs e) {
		e.CancelEdit = !(fileView.Items[e.Item].Tag is string);
	}

	private void OnAfterRename(object sender, LabelEditEventArgs e) {
		if(e.Label == null)
			return;
		string oldName = (string)fileView.Items[e.Item].Tag;
		string fileName = Path.Combine(Path.GetDirectoryName(oldName), e.Label);
		if(fileHandler.RenameFile(fileName, oldName))
			fileView.Items[e.Item].Tag = fileName;
		else
			e.CancelEdit = true;
	}

	/// <summary>
	/// A chosen .cyg object is loaded into the preview, selected, and its scene tree shown; the
	/// tree's property grid shows the selection's document.
	/// </summary>
	private void OnFileSelected(object sender, EventArgs e) {
		string[] files = SelectedFiles();
		if(files.Length != 1 || Path.GetExtension(files[0]).ToLower() != ".cyg")
			return;
		ISceneNode scene = SceneManager.LoadSceneNode(files[0]);
		if(scene == null)
			return;
		preview.Scene.ClearScene();
		preview.Scene.AddObject(scene);
		preview.CurrentObject = scene;
		scene.Selected = true;
		sceneGraphTree.Filename = files[0];
		sceneGraphTree.VisuPreview = preview;
		sceneGraphTree.SelectNode(scene, false);
		tabBottom.SelectedTab = pageScene;
	}

	private void OnSceneSelectionChanged(ISceneNodeList nodes) {
		sceneGraphTree.RefreshPropertyGrid();
	}

	/// <summary>
	/// Exports the images into a folder of its own, then moves the objects into the chosen folder:
	/// an object that is already there is kept, replaced or asked for as FileHandling says.
	/// </summary>
	private void OnConvertClick(object sender, EventArgs e) {
		string target = exportSettings.CurrentDirectory;
		if(target == null || exportSettings.BaseDirectory == null)
			return;
		string exportFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(exportFolder);
		exportSettings.CurrentDirectory = exportFolder;
		exportSettings.BaseDirectory = exportSettings.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
		try {
			new ImageSceneExporter().ExportFiles(exportSettings);
		}
		finally {
			exportSettings.CurrentDirectory = target;
		}
		foreach(string file in Directory.GetFiles(exportFolder, "*.cyg", SearchOption.AllDirectories)) {
			string destination = Path.Combine(target, file.Substring(exportFolder.Length + 1));
			if(File.Exists(destination) && !ReplaceFile(destination))
				continue;
			Directory.CreateDirectory(Path.GetDirectoryName(destination));
			File.Copy(file, destination, true);
		}
		Directory.Delete(exportFolder, true);
		fileHandler.GetSubDirs(folderTree.SelectedNode, false, "*.*", folderTree.SelectedNode.Tag != null);
		ShowFiles();
	}

	private bool ReplaceFile(string fileName) {
		switch((FileHandling)comboFileHandling.SelectedIndex) {
			case FileHandling.Replace:
				return true;
			case FileHandling.Ask:
				return MessageBox.Show(ResourceHelper.GetString("strReplaceFile").Replace("%s", fileName), ResourceHelper.GetString("strConvertTitle"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
			default:
				return false;
		}
	}
}
}
