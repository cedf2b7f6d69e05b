/*
 * Builds a folder browser over Windows Forms controls. FindDrives fills a root TreeNode with
 * logical drives chosen by type flags, GetSubDirs adds folder nodes below a node, and
 * AddFilesToView lists a node's child folders or drives and its matching files in a ListView,
 * returning a FileView with the path and row indexes. A node's disk path comes from its FullPath,
 * with the root node's text cut off by LogPath, when its Tag is null, and from its Name when a Tag
 * is set; in node-name mode GetSubDirs passes the Tag on to the nodes it adds. FindDirectory
 * resolves a typed path to a node, loading folders through GetSubDirs and through itself as
 * needed. GetTheFiles supplies the semicolon-separated filter matching for these, and the class
 * also launches, deletes and renames files, with message boxes on failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using Brivelin.CyGUI;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.Drawing;
using Brivelin.CyUtil.Win32;

namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// Keeps per-instance state only in the image lists and the drive list below; the static
	/// methods use none of it.
	/// </summary>
	public class FileHandler
	{
		//-----------------------------------------
		// Variables
		//-----------------------------------------
		private readonly ShellIcons shellIcon;
		/// <summary>
		/// Replaced with a fresh 16×16, 32-bit list on each AddFilesToView call and handed to the
		/// list view; the setter lets callers swap it.
		/// </summary>
		private ImageList imagesSmall;
		/// <summary>
		/// Large counterpart at 32×32; images go into both lists in step, so one index picks the
		/// matching entry in each.
		/// </summary>
		private ImageList images;
		/// <summary>
		/// Holds every logical drive while FindDrives runs, then only the drives that passed the
		/// type filter, which FindDrives also returns.
		/// </summary>
		private string[] drives;

		//-----------------------------------------
		// Constructor
		//-----------------------------------------

		public FileHandler() 
		{
			// Created once; ShellIcon hands out this same instance.
			shellIcon = new ShellIcons();
		}

		//-----------------------------------------
		// Properties
		//-----------------------------------------

		public ImageList ImagesSmall
		{
			get	{ return imagesSmall; }
			set	{ imagesSmall = value; }
		}

		public ShellIcons ShellIcon
		{
			get { return shellIcon; }
		}

		//-----------------------------------------
		// Private Methods
		//-----------------------------------------
		
		private string GetDiskSpace(string bytes)
		{
			// Treats the text as a byte count and divides by 1048576 for megabytes. Above 1024 MB
			// it divides by 1024 again for gigabytes, rounding to one decimal; e.g. 1610612736
			// gives 1536 MB and so 1.5 with the GB suffix. Text that does not convert counts as
			// zero and is shown in MB.
			decimal decSpace;

			try { decSpace = Convert.ToDecimal(bytes); }
			catch { decSpace = decimal.Zero; }
			decSpace/=1048576;

			if (decSpace > 1024)
			{
				decSpace/=1024;
				return decimal.Round(decSpace, 1) + " " + ResourceHelper.GetString("strGB");
			}
			else return decimal.Round(decSpace, 1) + " " + ResourceHelper.GetString("strMB");
		}
		
		private string AttributeString(FileSystemInfo fileSystemInfo)
		{ 
			// Letters come in the fixed order a, s, h, r for archive, system, hidden and
			// read-only; e.g. archive plus read-only gives "ar", and none of these gives an empty
			// string.
			StringBuilder attributeString = new StringBuilder(5);

			if ((fileSystemInfo.Attributes & FileAttributes.Archive) == 
				FileAttributes.Archive) 
					attributeString.Append("a"); 

			if ((fileSystemInfo.Attributes & FileAttributes.System) == 
				FileAttributes.System) 
					attributeString.Append("s"); 

			if ((fileSystemInfo.Attributes & FileAttributes.Hidden) == 
				FileAttributes.Hidden) 
					attributeString.Append("h"); 
						
			if ((fileSystemInfo.Attributes & FileAttributes.ReadOnly) == 
				FileAttributes.ReadOnly) 
					attributeString.Append("r"); 

			return attributeString.ToString();
		}

		/// <summary>
		/// Maps the drive type to an icon index. Tree nodes use the value for false, while
		/// AddFilesToView passes true and reads the icon from shell32.dll. Types not listed share
		/// the fixed-drive pair.
		/// </summary>
		private int GetDriveImageIndex(string driveName, bool selectImage)
		{
			Kernel32Api.DriveType driveType = Kernel32Api.GetDriveType(driveName);

			switch(driveType)
			{
				case Kernel32Api.DriveType.Cdrom:		    
					if (selectImage) return 11;
					return 8;		

				case Kernel32Api.DriveType.Fixed:		   
					if (selectImage) return 8;		
					return 5;		


				case Kernel32Api.DriveType.Ram:		    
					if (selectImage) return 12;
					return 9;

				case Kernel32Api.DriveType.Remote:		    
					if (selectImage) return 9;
					return 6;


				case Kernel32Api.DriveType.Removable:		    
					if (selectImage) return 6;
					else return 4;

				default:	
					if (selectImage) return 8;
					else return 5;
			}
		}



		//-----------------------------------------
		// Public Methods
		//-----------------------------------------

		public void LaunchRegisteredFile(string fileName)
		{
			Process proc = new Process();

			proc.StartInfo.FileName = fileName;

			// A false return from Start and an exception both end in a message box; only the
			// exception path gives it a title and warning icon.
			try
			{
				if(!proc.Start()) MessageBox.Show(ResourceHelper.GetString("strExeFailed"));
			}
			catch
			{
				MessageBox.Show(ResourceHelper.GetString("strExeFailed"),
					ResourceHelper.GetString("strConvertTitle"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		} 

		public void DeleteFiles(string[] fileNames, bool withMessage)
		{
			// An empty array returns before any confirmation is asked.
			if (fileNames.Length == 0) return;
			string msg = null;

			if(withMessage)
			{
				// Several paths get one general question; a single path gets its file name placed
				// between two resource strings.
				if (fileNames.Length > 1) msg = ResourceHelper.GetString("strConfirmDeleteMore");
				else msg = ResourceHelper.GetString("strConfirmDelete1") + 
					Path.GetFileName(fileNames[0]) +  ResourceHelper.GetString("strConfirmDelete2");
			}

			// Without a message the result stays Yes, so deletion goes ahead unasked.
			DialogResult result = DialogResult.Yes;
			if(withMessage) result = MessageBox.Show(msg, ResourceHelper.GetString("strConfDelTitle"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);

			if(result==DialogResult.Yes)
			{
				for(int i=0; i<fileNames.Length; i++)
				{
					// Anything that is not an existing file goes to the directory branch,
					// including a path that no longer exists, whose failure then shows the retry
					// dialog.
					if(File.Exists(fileNames[i]))
					{
						try
						{
							FileInfo fInfo = new FileInfo(fileNames[i]);
							// ReadOnly has the value 1, so subtracting 1 when that bit is set
							// clears just that flag before Delete.
							if ((fInfo.Attributes & FileAttributes.ReadOnly) ==
								FileAttributes.ReadOnly)
								fInfo.Attributes = fInfo.Attributes - 1;
							fInfo.Delete();
						}
						catch(Exception e)
						{
							DialogResult res = MessageBox.Show(ResourceHelper.GetString("strDeletionFailed").Replace("%s", fileNames[i]) + 
								":\n" + e.Message, ResourceHelper.GetString("strConverterName"), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
							// Retry runs this method again for that one path without confirmation,
							// Abort stops the remaining paths, and Ignore moves on to the next.
							if(res==DialogResult.Retry)DeleteFiles(new [] {fileNames[i]}, false);
							else if(res==DialogResult.Abort)break;
						}
					}
					else
					{
						try
						{
							// Deletes recursively, with everything below the folder.
							Directory.Delete(fileNames[i], true);
						}
						catch(Exception e)
						{
							DialogResult res = MessageBox.Show(ResourceHelper.GetString("strDeletionFailed").Replace("%s", fileNames[i]) + 
								":\n" + e.Message, ResourceHelper.GetString("strConverterName"), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
							if(res==DialogResult.Retry)DeleteFiles(new [] {fileNames[i]}, false);
							else if(res==DialogResult.Abort)break;
						}
					}
				}
			}
		}		

		/// <summary>
		/// Takes the new name first and the old one second; any exception shows a message and gives
		/// false.
		/// </summary>
		public bool RenameFile(string fileName, string oldName)
		{
			try
			{
				if(File.Exists(oldName)) File.Move(oldName, fileName);
				else Directory.Move(oldName, fileName);
			}
			catch
			{
				MessageBox.Show(ResourceHelper.GetString("strRenameFailed"));
				return false;
			}
			return true;
		}

		// Add all dives to TreeNode
		public string[] FindDrives(TreeNode rootNode, string extensions, bool[] types)
		{
			ArrayList foundDrives = new ArrayList();

			drives = Directory.GetLogicalDrives();
			for(int i=0; i<drives.Length; i++)
			{
				// E.g. "C:\" becomes "C:", the text used for the node and for spotting drives
				// already shown.
				string driveName = drives[i].Replace("\\", "");
				Kernel32Api.DriveType driveType = Kernel32Api.GetDriveType(drives[i]);
				// types[0] admits fixed drives, types[1] removable and CD drives, types[2] remote
				// drives; any other type, such as a RAM drive, is always taken.
				switch(driveType)
				{
					case Kernel32Api.DriveType.Removable:
						if(!types[1]) continue;
						break;
					case Kernel32Api.DriveType.Cdrom:
						if(!types[1]) continue;
						break;
					case Kernel32Api.DriveType.Remote:
						if(!types[2]) continue;
						break;
					case Kernel32Api.DriveType.Fixed:
						if(!types[0]) continue;
						break;
				}
				foundDrives.Add(drives[i]);

				// A drive already in the tree keeps its existing nodes untouched but still counts
				// in the returned list.
				bool isAlreadyInTreeView = false;
				foreach(TreeNode shownDrive in rootNode.Nodes)
				{
					if(shownDrive.Text==driveName)
					{
						isAlreadyInTreeView = true;
						break;
					}
				}
				if(!isAlreadyInTreeView)
				{
					TreeNode driveNode = rootNode.Nodes.Add(driveName);
					driveNode.Name = driveName;
					driveNode.ImageIndex = GetDriveImageIndex(drives[i], false);
					driveNode.SelectedImageIndex = driveNode.ImageIndex;
					driveNode.Expand();

					try
					{
						DirectoryInfo directoryInfo = new DirectoryInfo(drives[i]);
						if(Directory.Exists(drives[i]))
						{
							// Get subdirs from drives
							DirectoryInfo[] subDirs = null;
							try
							{	
								subDirs = directoryInfo.GetDirectories();
							}
							catch(Exception e)
							{
								// When listing fails the error is logged and continue moves to the
								// next drive, leaving this drive's node without folders.
								Logging.Log(this, e);
								if (subDirs == null) continue;
							}
							for(int j=0; j<subDirs.Length; j++)
							{
								if(!IsHidden(subDirs[j]))
								{
									// GetTheFiles looks only at files directly in the folder, so a
									// folder whose matches lie deeper is left out unless the
									// filter is exactly *.*; hidden folders are skipped above.
									ArrayList files = GetTheFiles(extensions, subDirs[j].FullName);
									if ((files != null && files.Count > 0) || extensions == "*.*")
									{
										// These folder nodes get their name as key and no Tag, so
										// later code derives their paths through LogPath.
										TreeNode dir = driveNode.Nodes.Add(subDirs[j].Name);
										dir.Name = subDirs[j].Name;
										dir.ImageIndex = 2;
										dir.SelectedImageIndex = 2;
									}
								}
							}
						}
					}
					catch(Exception e){ Logging.Log(this, e); }
				}
			}
			rootNode.Expand();
			// Overwrites the field with the filtered drives.
			drives = (string[])foundDrives.ToArray(typeof(string));
			return drives;
		}

		public void UpdateVisibleDrives(TreeNode rootNode, bool[] types)
		{
			for(int i=0; i<rootNode.Nodes.Count; i++)
			{
				// Node text such as "C:" is passed as the drive root.
				Kernel32Api.DriveType driveType = Kernel32Api.GetDriveType(rootNode.Nodes[i].Text);
				switch(driveType)
                {
					case Kernel32Api.DriveType.Removable:
						// Stepping i back keeps the loop on the node that moved into the freed
						// slot; drive types outside the switch are never removed.
						if(!types[1]) {rootNode.Nodes[i].Remove(); i--;} 
						break;
					case Kernel32Api.DriveType.Cdrom:
						if(!types[1]) {rootNode.Nodes[i].Remove(); i--;}
						break;
					case Kernel32Api.DriveType.Remote:
						if(!types[2]) {rootNode.Nodes[i].Remove(); i--;}
						break;
					case Kernel32Api.DriveType.Fixed:
						if(!types[0]) {rootNode.Nodes[i].Remove(); i--;}
						break;
				}
			}
		}

		// Add subdirs to DirectoryInfo
		// fromNodeName: if no upper node exists (e.g. if no drives are shown, the dirs
		//				 are selected from the path of the node)
		public void GetSubDirs(TreeNode upperNode, bool recursive, string extensions, bool dirFromNodeName)
		{
			// Errors are logged except those inside the listing loop, which the inner empty catch
			// drops, ending this level's listing silently.
			try
			{
				TreeNode subNode = null;

				//Determine path of the node
				string currentPath;
				// With no Tag and outside node-name mode, the path comes from the tree position:
				// the root's text and a separator are cut from FullPath and a trailing separator
				// added. Otherwise Name already holds the path.
				if (upperNode.Tag == null)
				{
					if (!dirFromNodeName) currentPath = LogPath(upperNode.FullPath) + Path.DirectorySeparatorChar;
					else currentPath = upperNode.Name;
				}
				else currentPath = upperNode.Name;

				DirectoryInfo diCurrentDir = new DirectoryInfo(currentPath);

                if (diCurrentDir.Exists)
				{
					try
					{
						DirectoryInfo[] subDirs = diCurrentDir.GetDirectories();

						for(int n=0; n<subDirs.Length; n++)
						{
							// In node-name mode only direct children are compared by text;
							// otherwise Nodes.Find searches all descendants by key, and the check
							// below keeps the one whose FullPath is exactly this folder's.
							TreeNode[] dummyNode = dirFromNodeName ? (from TreeNode c in upperNode.Nodes select c).Where(c => c.Text == subDirs[n].Name).ToArray() : 
								upperNode.Nodes.Find(subDirs[n].Name, true);
							bool found = false;
							for(int i=0; i<dummyNode.Length; i++)
							{
								TreeNode dummy = dummyNode[i];
								if ((dirFromNodeName && subDirs[n].Name == dummy.Text) || 
									(!dirFromNodeName && upperNode.FullPath + Path.DirectorySeparatorChar + subDirs[n].Name == dummy.FullPath)) 
								{
									subNode = dummy;
									found = true;
									break;
								}
							}

							if (dummyNode.Length == 0 || !found)
							{
								subNode = upperNode.Nodes.Add(subDirs[n].Name);
								// In node-name mode the new node's Name stores its full path plus
								// a separator and it inherits the Tag, so its own path is later
								// read from Name.
								if (dirFromNodeName)
								{
									subNode.Name = subDirs[n].FullName +
										CyConfig.DefaultPathSeparator;
									subNode.Tag = upperNode.Tag;
								}
								else subNode.Name = subNode.Text;
								subNode.ImageIndex = 2;
								subNode.SelectedImageIndex = 2;
							}

							// Recursion runs for found and new nodes alike, so a recursive call
							// loads the whole folder tree below upperNode.
							if(recursive) GetSubDirs(subNode, true, extensions, dirFromNodeName);
						}
					}
					catch{}
				}
			}
			catch (Exception exc)
			{
				Logging.Log(this, exc);
			}
		}	
		
		//Add files to listview

		public FileView AddFilesToView(TreeNode selNode, ListView view, ref int subDirIndex, string wildcard, string selectedItem)
		{
			try
			{
				// The list and column header are reset before the null check, so a null node
				// leaves an empty list and returns null.
				view.Items.Clear();

				if(wildcard!="*.*") view.Columns[0].Text = ResourceHelper.GetString("strFile") + " (" + wildcard + ")";
				else view.Columns[0].Text  = ResourceHelper.GetString("strFile");

				if (selNode==null) return null;

				Cursor.Current = Cursors.WaitCursor;

				//Determine path of the node
				string currentPath;
				// Same path rule as GetSubDirs outside node-name mode.
				if (selNode.Tag == null) currentPath = LogPath(selNode.FullPath) + Path.DirectorySeparatorChar;
				else currentPath = selNode.Name;

				// Switches a folder node's selected image from 2 to 3 once it has been listed.
				if(selNode.SelectedImageIndex == 2) 
					selNode.SelectedImageIndex = 3;

				// Both lists are new on every call, so images from an earlier listing never
				// remain.
				images = new ImageList();
				imagesSmall = new ImageList();

				// Apply the vista color format
				images.ColorDepth = ColorDepth.Depth32Bit;
				imagesSmall.ColorDepth = ColorDepth.Depth32Bit;

				// Apply the vista image size
				images.ImageSize = new Size(32,32);
				imagesSmall.ImageSize = new Size(16,16);

				ListViewItem lvwItem;

				int offset = 0;
				int imageIndex = -1;

				view.LargeImageList = images;
				view.SmallImageList = imagesSmall;

				// Every node with a parent gets a ".." entry at image 0; offset then shifts the
				// child rows' indexes by one.
				if(selNode.Parent!=null)
				{
					Image img = ResourceHelper.LoadBitmap("imgDirUp24x24");;

					Image largeImg = ResourceHelper.LoadBitmap("imgDirUp48x48");

					images.Images.Add(largeImg);
					imagesSmall.Images.Add(img);
					imageIndex++;

					lvwItem = view.Items.Add("..");
					lvwItem.ImageIndex = imageIndex;
					offset = 1;
				}

				for(int i=0; i<selNode.Nodes.Count; i++)
				{
					// A child's path follows the same Tag rule as the selected node's.
					DirectoryInfo diCurrentDir = new DirectoryInfo(selNode.Nodes[i].Tag == null ? LogPath(selNode.Nodes[i].FullPath + Path.DirectorySeparatorChar) : selNode.Nodes[i].Name);
					Image fileImage, largeFileImage;
					// IsDrive tests only the path's length and colon, so drive rows are the
					// children whose path looks like "C:" or "C:\".
					if(IsDrive(diCurrentDir))
					{
						int imgIndex = GetDriveImageIndex(selNode.Nodes[i].Text, true);
						fileImage = IconUtils.IconToAlphaBitmap(ShellIcons.IconFromFile(Path.Combine(Environment.SystemDirectory, "shell32.dll"), IconUtils.IconSize.Small, imgIndex));
						
						largeFileImage = IconUtils.IconToAlphaBitmap(ShellIcons.IconFromFile(Path.Combine(Environment.SystemDirectory, "shell32.dll"), IconUtils.IconSize.Large, imgIndex));
					}
					else
					{
						fileImage = ResourceHelper.LoadBitmap("imgFolder16x16");
						largeFileImage = ResourceHelper.LoadBitmap("imgFolder48x48");
					}

					images.Images.Add(largeFileImage);
					imagesSmall.Images.Add((Image)fileImage.Clone());
					imageIndex++;

					// The index given here equals imageIndex, since both count from the ".."
					// entry, and the ImageIndex set next is what stays.
					lvwItem = view.Items.Add(selNode.Nodes[i].Text, i+offset);
					lvwItem.ImageIndex = imageIndex;

					if(IsDrive(diCurrentDir))
					{
						try
						{ 
							// The drive node's text is its drive without the separator, e.g. "C:",
							// the form used as the WMI device id.
							string searchString = selNode.Nodes[i].Text;
							ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + searchString + "\"");
							disk.Get();

							// A missing Size or FreeSpace shows the not-ready text in that column;
							// an exception adds just one such column.
							object driveTotal = disk["Size"];
							if (driveTotal != null) lvwItem.SubItems.Add(GetDiskSpace(driveTotal.ToString()));
							else lvwItem.SubItems.Add(ResourceHelper.GetString("strDiskNotReady"));

							object driveFree = disk["FreeSpace"];
							if(driveFree!=null) lvwItem.SubItems.Add(GetDiskSpace(driveFree.ToString()));
							else lvwItem.SubItems.Add(ResourceHelper.GetString("strDiskNotReady"));

							view.Columns[2].Text = ResourceHelper.GetString("strSpaceFree");
						}
						catch
						{
							lvwItem.SubItems.Add(ResourceHelper.GetString("strDiskNotReady"));
						}
					}
					else
					{
						// Folder rows leave the size column empty and show last write time and
						// attributes.
						lvwItem.SubItems.Add("");

						DateTime dateChanged = diCurrentDir.LastWriteTime;
						lvwItem.SubItems.Add(dateChanged.ToShortDateString() + " " + dateChanged.ToShortTimeString() );
						lvwItem.SubItems.Add(AttributeString(diCurrentDir));
						view.Columns[2].Text = ResourceHelper.GetString("strChanged");
					}

				}

				// subDirIndex becomes the number of folder or drive rows, not counting "..", or -1
				// when there are none.
				if(selNode.Nodes.Count > 0) subDirIndex = selNode.Nodes.Count;
				else subDirIndex = -1;

				ArrayList files = GetTheFiles(wildcard, currentPath);
				int selIndex = -1;
				// view.Tag remembers the previously listed node's FullPath; a file is reselected
				// only when the same node is listed again and its name equals selectedItem.
				string lastSelectedPath = view.Tag == null ? string.Empty : view.Tag.ToString();
				view.Tag = selNode.FullPath;
				if (files != null)
				{
					int imageIndexStart = images.Images.Count;
					int indexInterval = 0;
					int j = -1;
					foreach(string file in files)
					{
						j++;
						FileInfo fInfo = new FileInfo(file);
						
						ImageListUtils.AddIcon(IconUtils.GetFileIcon(Path.GetExtension(file), IconUtils.IconSize.Small),imagesSmall);
						ImageListUtils.AddIcon(IconUtils.GetFileIcon(Path.GetExtension(file), IconUtils.IconSize.Large),images);
						imageIndex++;
						// indexInterval stays 0, so the argument is imageIndexStart + j; the
						// ImageIndex set next is what stays.
						lvwItem = view.Items.Add(Path.GetFileName(file), imageIndexStart + j - indexInterval);
						lvwItem.ImageIndex = imageIndex;
						if (lastSelectedPath == selNode.FullPath && Path.GetFileName(file) == selectedItem)
						{
							view.SelectedIndices.Add(view.Items.Count-1);
							selIndex = view.Items.Count - 1;
						}
						// File size is shown as the raw byte count, unlike drive sizes.
						lvwItem.SubItems.Add(fInfo.Length.ToString());
						lvwItem.SubItems.Add(fInfo.LastWriteTime.ToShortDateString() + " " + fInfo.LastWriteTime.ToShortTimeString());
						lvwItem.SubItems.Add(AttributeString(fInfo));
					}
				
					// The result is the same whether or not files were found; a null file list
					// only means no file rows.
					return new FileView(currentPath, subDirIndex, selIndex); 
				}
				else
				{
					return new FileView(currentPath, subDirIndex, selIndex); 
				}
			}
			catch(Exception exc)
			{
				// Errors are logged and give null, and the finally restores the cursor in every
				// case.
				Logging.Log(this, "AddFilesToView", exc.Message, LoggingType.Error);
				return null;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		
		public TreeNode FindDirectory(TreeNode rootNode, string searchPath)
		{
			// Gives null at once when the root has no Tag and the path exists neither as given nor
			// below the root's own path.
			if (rootNode.Tag == null && !Directory.Exists(searchPath) && !Directory.Exists(Path.Combine(LogPath(rootNode.FullPath), searchPath))) return null;

			if(searchPath[searchPath.Length-1]==Path.DirectorySeparatorChar) 
				searchPath = searchPath.Remove(searchPath.Length-1,1);

			string[] split = searchPath.Split( Path.DirectorySeparatorChar);
			TreeNode node = null;

			foreach(TreeNode partNode in rootNode.Nodes)
			{
				// Matching is case-insensitive; a later part with no matching child is skipped and
				// the walk keeps the last node found.
				if(partNode.Text.ToLower()==split[0].ToLower())
				{
					node = partNode;
					for(int i=1; i<split.Length; i++)
					{
						for(int j=0; j<node.Nodes.Count; j++)
						{
							if(node.Nodes[j].Text.ToLower()==split[i].ToLower())
							{
								node = node.Nodes[j];
								break;
							}
						}
					}
					break;
				}
			}

			// Counts as found only when the last part names the node reached; that node is then
			// selected in the tree.
			if(node!=null && split[split.Length-1].ToLower()==node.Text.ToLower()) {
				rootNode.TreeView.SelectedNode = node;
				return node;
			}

			string[] splitted = searchPath.Split( Path.DirectorySeparatorChar);
			// The first two path parts are joined with a separator after the drive, e.g. "C:" and
			// "Data" give "C:\Data", whose folders are added. A path of just two parts looks up its
			// first part, one of one part takes the tree's first node; those add only their own folders.
			string result = splitted.Length > 2 ? AddPathSeperator(splitted[0]) + splitted[1] : splitted[0];

			int shown = rootNode.TreeView.GetNodeCount(true);
			// E.g. "C:\Data\Old" first looks up "C:\Data" by recursion; the result serves as the
			// drive node here.
			TreeNode drive = splitted.Length > 1 ? FindDirectory(rootNode.TreeView.Nodes[0], result) : rootNode.TreeView.Nodes[0];
			if(drive!=null)
			{
				// Recursive loading is asked for only on paths of more than two parts; the last
				// argument picks node-name mode when the root has a Tag.
				GetSubDirs(drive, splitted.Length > 2, "*.*", rootNode.Tag != null);
				// Looked up again only when folders were added; otherwise the path cannot resolve.
				node = rootNode.TreeView.GetNodeCount(true) > shown ? FindDirectory(rootNode.TreeView.Nodes[0], searchPath) : null;
				rootNode.TreeView.SelectedNode = node;
				// This loop keeps expanding from the selected node until the path resolves to a
				// node still attached to a tree; with no node selected it ends with none.
				while((node == null || node.TreeView == null) && rootNode.TreeView.SelectedNode != null)
				{
					GetSubDirs(rootNode.TreeView.SelectedNode, true, "*.*", rootNode.Tag != null);
					node = FindDirectory(rootNode.TreeView.Nodes[0], searchPath);
					rootNode.TreeView.SelectedNode = node;
				}
			}
			// No drive node means null.
			return drive!=null ? node : null;
		}

		// Check if an item has hidden attribute
		private static bool IsHidden(FileSystemInfo fileSystemInfo)
		{
			// Any set Hidden bit counts, whatever other attributes are present.
			return (fileSystemInfo.Attributes & FileAttributes.Hidden) != 0;
		}

		public static bool IsDrive(FileSystemInfo fileSystemInfo)
		{
			// E.g. "C:" and "C:\" pass; "C:\A" is too long, and a two-character name without a
			// colon fails.
			return ((fileSystemInfo.FullName.Length==2 || fileSystemInfo.FullName.Length==3) && 
				!(fileSystemInfo.FullName.IndexOf(":") == -1));
		}

        /// <summary>
        /// Depth-first, appending into the caller's list and returning that same list; hidden
        /// folders are not skipped here, and a failure in one folder ends only that folder's
        /// branch.
        /// </summary>
        public static ArrayList SubDirsAllFiles(ArrayList files, string extensions, string path)
		{
			try
			{
				if (Directory.Exists(path))
				{
					// files
					// AddRange throws on a null result, and that is caught below so the files
					// gathered so far are returned.
					files.AddRange(GetTheFiles(extensions, path));

					// Get current directory
					string[] directories = Directory.GetDirectories(path);

					// recursively traverse the directories
					foreach (string directory in directories)
					{
						SubDirsAllFiles(files, extensions, directory);
					}
				}
			} 
			catch 
			{
				return files;
			}

			return files;
		}

		public static string LogPath(string sFullPath)
		{
			// The root node's text plus one separator is cut from the start; a path no longer than
			// that, such as the root's own FullPath, comes back unchanged.
			int removeIndex = ResourceHelper.GetString("strRootNode").Length+1;
			if(removeIndex<sFullPath.Length)
				return sFullPath.Remove(0, removeIndex);

			return sFullPath;
		}

		public static string AddPathSeperator(string path)
		{
			// An empty path throws here, since its last index is -1.
			if(path[path.Length-1] != Path.DirectorySeparatorChar) path = path + Path.DirectorySeparatorChar;
			return path;
		}

		public static ArrayList GetTheFiles(string wildcard, string dir)
		{
			// Returns null when the folder is missing, the read permission demand fails or the
			// listing fails; an empty list means the folder was read and nothing matched.
			if (!Directory.Exists(dir)) return null;

			// Check the file permissions
			CodeAccessPermission perm = new FileIOPermission(FileIOPermissionAccess.Read, dir);
				
			try
			{
				perm.Demand();
			} 
			catch 
			{
				return null;
			}

			ArrayList list = new ArrayList();	

			// split the extensions into a array of strings
			List<string> exts = new List<string>(wildcard.Split(new [] {';'}));

			string[] files;

			try
			{
				// Only files directly in the folder are listed, then filtered below.
				files = Directory.GetFiles(dir, "*.*");
			}
			catch 
			{
				return null;
			}
			foreach (string file in files)
			{
				// Each part is checked as written: "*.*" takes all, and "*" plus the lowercased
				// extension must equal the part, so "*.txt" matches "a.TXT" but "*.TXT" does not
				// by that test; otherwise the lowercased part must contain the lowercased file
				// name.
				foreach  (string ext in exts)
					if (ext == "*.*" || // case all files are selected
						ext == "*" + Path.GetExtension(file).ToLower() || // the selected extension is equal to the file extension
						ext.ToLower().Contains(Path.GetFileName(file).ToLower())) // the filename is selected by the user
						list.Add(file);
			}
			return list;
		}
	}

	/// <summary>
	/// Carries AddFilesToView's result: the listed path, the folder row count or -1, and the
	/// reselected row or -1; CurrentNode is not set by the constructor.
	/// </summary>
	public class FileView
	{
		// Variables
		private TreeNode selectedNode;
		private string currentPath;
		private int subDirIndex;
		private int selectedIndex;

		// Constructor
		public FileView(string currentPath, int subIndex, int selectedIndex)
		{
			this.currentPath = currentPath;
			this.subDirIndex = subIndex;
			this.selectedIndex = selectedIndex;
		}

		// Properties
		public TreeNode CurrentNode
		{
			get { return selectedNode; }
			set { selectedNode = value; }
		}
		public string Path { get { return currentPath; } }
		public int SubDirIndex { get { return subDirIndex; } }
		public int SelectedIndex { get { return selectedIndex; } }
	}
}
