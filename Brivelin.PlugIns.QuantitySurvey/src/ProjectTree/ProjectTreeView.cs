/*
 * Rebuilds a TreeView from the active document's AEC environment, using
 * QuantitySurvey.ElementSnapshot to decide which element types appear. Tree mode nests building,
 * story, element-type group and element. List mode gives each building one set of type groups
 * shared by all its stories, and labels each element with its story and building. The overload
 * taking chosenBuildings shows only buildings whose names are in that list. Element leaves carry a
 * ProjectNodeTag, and their number suffix comes from GetQuantityIndexString, which keeps the
 * shared QuantitySurvey.WallGuidList across rebuilds. Selected nodes are owner-drawn so they stay
 * highlighted when the control loses focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Application = Brivelin.CyCore.Application;
using ResourceHelper = Brivelin.CyAEC.ResourceHelper;


namespace ProjectTree
{
	internal class ProjectTreeView : TreeView
	{
		public enum DisplayOption
		{
			Tree,
			List
		}

		/// <summary>
		/// Starts as Tree, the enum's zero value. It is updated only after an environment is found,
		/// so a rebuild with no environment keeps the earlier mode.
		/// </summary>
		private DisplayOption _displayOption;

		public ProjectTreeView()
		{
			InitializeComponent();
			// Needed for the DrawNode event to fire; see QuantityTreeViewDrawNode.
			DrawMode = TreeViewDrawMode.OwnerDrawText;
		}

		public void RebuildProjectTree()
		{
			// Repeats the last mode used, but ignores any building filter from the three-argument
			// overload.
			RebuildProjectTree(_displayOption);
		}

		public void RebuildProjectTree(DisplayOption displayOption)
		{
			// Cleared before the environment check, so with no active environment the tree is
			// simply left empty.
			Nodes.Clear();
			var environment = AECManager.GetEnvironment(Application.ActiveDocument);
			if (environment == null) return;
			_displayOption = displayOption;
			if (displayOption == DisplayOption.Tree)
			{
				foreach (var building in environment.Buildings)
				{
					// The lookup can return null, as the check in the foil loop shows, so a tag's
					// QualNode may be null.
					var qualityNode = QuantityNode.FindByElementType(QuantitySurvey.ElementSnapshot, typeof(BBuilding));
					var treeNode = new TreeNode(building.Props.ObjectName) {Tag = new ProjectNodeTag(qualityNode, building)};
					Nodes.Add(treeNode);
					foreach (var game in building.Stories)
					{
						var gameNode = QuantityNode.FindByElementType(QuantitySurvey.ElementSnapshot, typeof(BStory));
						var sceneNode = new TreeNode(game.Props.ObjectName) { Tag = new ProjectNodeTag(gameNode, game) };
						treeNode.Nodes.Add(sceneNode);
						// Each story gets its own group for every story-level type in the
						// snapshot. The group's Name is the type's full name so that Nodes.Find
						// can locate it later.
						foreach (var quantityNode in QuantitySurvey.ElementSnapshot.OfType<QuantityNode>().Where(x => x.ParentType == typeof(BStory)))
						{
							var presentationTypeName = Application.GetRegisteredBaseObjectName(quantityNode.Type);
							var childNode = new TreeNode(presentationTypeName) {Name = quantityNode.Type.FullName};
							// Room and roof groups get plural captions from resources, matched by
							// substring in the full type name.
							if (childNode.Name.IndexOf("BRoom", StringComparison.Ordinal) > 0)
								childNode.Text = ResourceHelper.GetString("strRoomPlural");

							if (childNode.Name.IndexOf("BaseRoof", StringComparison.Ordinal) > 0)
								childNode.Text = ResourceHelper.GetString("strRoofPlural");
							childNode.Tag = quantityNode;
							sceneNode.Nodes.Add(childNode);
						}
						// fill story from story foils
						foreach (var foil in game.Foils.BaseObjectList.OfType<BFoil>())
						{
							// Objects whose type is not in the snapshot, or whose group is not
							// under this story, are skipped.
							for (int i = 0; i < foil.BaseObjectList.Count; i++)
							{
								var type = foil.BaseObjectList[i].GetType();
								var queryType = QuantityNode.FindByElementType(QuantitySurvey.ElementSnapshot, type);
								if (queryType == null)
									continue;
								// The search is recursive and matches on Name. The first match
								// receives the leaf.
								var searchResults = sceneNode.Nodes.Find(queryType.Type.FullName, true);
								if (searchResults.Length == 0)
									continue;
								string strOrder = GetQuantityIndexString(searchResults, type, foil, i);
								// Rooms get no suffix, so the leaf shows only the name from
								// queryType.GetName.
								TreeNode leafNode = strOrder == string.Empty ? new TreeNode(queryType.GetName(foil.BaseObjectList[i])) : new TreeNode(queryType.GetName(foil.BaseObjectList[i]) + " " + strOrder);
								// A leaf's Name is the object's GUID, while a group's Name is a
								// type name, so a Find by type name matches only groups.
								leafNode.Name = foil.BaseObjectList[i].ObjectGuid.ToString();
								// The as cast gives a null BaseObj for objects that are not
								// BaseObject.
								var iBaseObject = foil.BaseObjectList[i] as BaseObject;
								var qtag = new ProjectNodeTag(queryType, iBaseObject);
								leafNode.Tag = qtag;
								searchResults[0].Nodes.Add(leafNode);
							}
						}
					}
					// Set after all children have been added.
					treeNode.Checked = true; // building nodes are always checked

				}
			}
			else if (displayOption == DisplayOption.List)
			{
				// flat view
				foreach (var building in environment.Buildings)
				{
					// In list mode the building node's Tag is the building itself, not a
					// ProjectNodeTag, so code reading tags must handle both kinds.
					var buildingNode = new TreeNode(Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strElementListName") + " (" + building.Props.ObjectName + ")") { Tag = building };
					Nodes.Add(buildingNode);
					foreach (var game in building.Stories)
					{
						foreach (var quantityNode in QuantitySurvey.ElementSnapshot.OfType<QuantityNode>().Where(x => x.ParentType == typeof(BStory)))
						{
							var presentationTypeName = Application.GetRegisteredBaseObjectName(quantityNode.Type);
							// The groups are made once per building. Later stories reuse the
							// groups the first story created.
							if (buildingNode.Nodes.Find(quantityNode.Type.FullName, true).Length != 0)
								continue;
							var childNode = new TreeNode(presentationTypeName) {Name = quantityNode.Type.FullName};
							// Only the room group is renamed in list mode.
							if (childNode.Name.IndexOf("BRoom") > 0)
								childNode.Text = ResourceHelper.GetString("strRoomPlural");
							childNode.Tag = quantityNode;
							buildingNode.Nodes.Add(childNode);
						}
						foreach (var foil in game.Foils.BaseObjectList.OfType<BFoil>())
						{
							for (var i = 0; i < foil.BaseObjectList.Count; i++)
							{
								var type = foil.BaseObjectList[i].GetType();
								var queryType = QuantityNode.FindByElementType(QuantitySurvey.ElementSnapshot, type);
								if (queryType == null)
									continue;
								var searchResults = buildingNode.Nodes.Find(queryType.Type.FullName, true);
								if (searchResults.Length == 0)
									continue;
								string strorder = GetQuantityIndexString(searchResults, type, foil, i);
								// Stories share groups here, so the leaf text names its origin.
								// For example, suffix 3 on story Ground in building A gives "name
								// 3 (Ground/A)".
								TreeNode leafNode = strorder == string.Empty ? new TreeNode(queryType.GetName(foil.BaseObjectList[i]) + " (" + ((BaseProperties) game.Props).ObjectName + "/" + ((BaseProperties) building.Props).ObjectName + ")") : new TreeNode(queryType.GetName(foil.BaseObjectList[i]) + " " + strorder + " (" + ((BaseProperties) game.Props).ObjectName + "/" + ((BaseProperties) building.Props).ObjectName + ")");
								leafNode.Name = foil.BaseObjectList[i].ObjectGuid.ToString();
								var iBaseObject = foil.BaseObjectList[i] as BaseObject;
								var qtag = new ProjectNodeTag(queryType, iBaseObject);
								leafNode.Tag = qtag;
								searchResults[0].Nodes.Add(leafNode);
							}
						}
					}
				}
			}
			ExpandAll();
		}

		public void RebuildProjectTree(DisplayOption displayOption, List<string> chosenBuildings)
		{
			// Same construction as the two-argument overload, except that buildings are filtered
			// first.
			Nodes.Clear();
			var environment = AECManager.GetEnvironment(Application.ActiveDocument);
			if (environment == null) return;
			_displayOption = displayOption;
			if (displayOption == DisplayOption.Tree)
			{
				var originalBuildings = environment.Buildings.ToArray();
				// Matching is by exact ObjectName, so every building with a listed name is shown.
				// An empty list gives an empty tree.
				var visibleBuildings = originalBuildings.Where(v => chosenBuildings.Contains(v.Props.ObjectName)).ToArray();

				foreach (var building in visibleBuildings)
				{
					var qualityNode = QuantityNode.FindByElementType(QuantitySurvey.ElementSnapshot, typeof(BBuilding));
					var treeNode = new TreeNode(building.Props.ObjectName) { Tag = new ProjectNodeTag(qualityNode, building) };
					Nodes.Add(treeNode);
					foreach (var story in building.Stories)
					{
						var gameNode = QuantityNode.FindByElementType(QuantitySurvey.ElementSnapshot, typeof(BStory));
						var storyNode = new TreeNode(story.Props.ObjectName) { Tag = new ProjectNodeTag(gameNode, story) };
						treeNode.Nodes.Add(storyNode);
						foreach (var quantityNode in QuantitySurvey.ElementSnapshot.OfType<QuantityNode>().Where(x => x.ParentType == typeof(BStory)))
						{
							var presentationTypeName = Application.GetRegisteredBaseObjectName(quantityNode.Type);
							var childNode = new TreeNode(presentationTypeName) {Name = quantityNode.Type.FullName};

							if (childNode.Name.IndexOf("BRoom", StringComparison.Ordinal) > 0)
								childNode.Text = ResourceHelper.GetString("strRoomPlural");

							if (childNode.Name.IndexOf("BaseRoof", StringComparison.Ordinal) > 0)
								childNode.Text = ResourceHelper.GetString("strRoofPlural");
							childNode.Tag = quantityNode;
							storyNode.Nodes.Add(childNode);
						}
						// fill story from story foils
						foreach (var foil in story.Foils.BaseObjectList.OfType<BFoil>())
						{
							for (int i = 0; i < foil.BaseObjectList.Count; i++)
							{
								var type = foil.BaseObjectList[i].GetType();
								var queryType = QuantityNode.FindByElementType(QuantitySurvey.ElementSnapshot, type);
								if (queryType == null)
									continue;
								var searchResults = storyNode.Nodes.Find(queryType.Type.FullName, true);
								if (searchResults.Length == 0)
									continue;
								string strOrder = GetQuantityIndexString(searchResults, type, foil, i);
								TreeNode leafNode = strOrder == string.Empty ? new TreeNode(queryType.GetName(foil.BaseObjectList[i])) : new TreeNode(queryType.GetName(foil.BaseObjectList[i]) + " " + strOrder);
								leafNode.Name = foil.BaseObjectList[i].ObjectGuid.ToString();
								var iBaseObject = foil.BaseObjectList[i] as BaseObject;
								var qtag = new ProjectNodeTag(queryType, iBaseObject);
								leafNode.Tag = qtag;
								searchResults[0].Nodes.Add(leafNode);
							}
						}
					}
					// Same as the unfiltered tree mode.
					treeNode.Checked = true; // building nodes are always checked

				}
			}
			else if (displayOption == DisplayOption.List)
			{
				// flat view
				var originalBuildings = environment.Buildings.ToArray();
				var visibleBuildings = originalBuildings.Where(v => chosenBuildings.Contains(v.Props.ObjectName)).ToArray();

				foreach (var building in visibleBuildings)
				{
					var buildingNode = new TreeNode(Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strElementListName") + " (" + building.Props.ObjectName + ")") { Tag = building };
					Nodes.Add(buildingNode);
					foreach (var story in building.Stories)
					{
						foreach (var quantityNode in QuantitySurvey.ElementSnapshot.OfType<QuantityNode>().Where(x => x.ParentType == typeof(BStory)))
						{
							var presentationTypeName = Application.GetRegisteredBaseObjectName(quantityNode.Type);
							// Groups are shared across stories, as in the unfiltered list mode.
							if (buildingNode.Nodes.Find(quantityNode.Type.FullName, true).Length != 0)
								continue;
							var childNode = new TreeNode(presentationTypeName) {Name = quantityNode.Type.FullName};
							if (childNode.Name.IndexOf("BRoom") > 0)
								childNode.Text = ResourceHelper.GetString("strRoomPlural");
							childNode.Tag = quantityNode;
							buildingNode.Nodes.Add(childNode);
						}
						foreach (var foil in story.Foils.BaseObjectList.OfType<BFoil>())
						{
							for (var i = 0; i < foil.BaseObjectList.Count; i++)
							{
								var type = foil.BaseObjectList[i].GetType();
								var queryType = QuantityNode.FindByElementType(QuantitySurvey.ElementSnapshot, type);
								if (queryType == null)
									continue;
								var searchResults = buildingNode.Nodes.Find(queryType.Type.FullName, true);
								if (searchResults.Length == 0)
									continue;
								string strorder = GetQuantityIndexString(searchResults, type, foil, i);
								// The story and building names show where each leaf comes from,
								// because groups merge stories.
								TreeNode leafNode = strorder == string.Empty ? new TreeNode(queryType.GetName(foil.BaseObjectList[i]) + " (" + ((BaseProperties) story.Props).ObjectName + "/" + ((BaseProperties) building.Props).ObjectName + ")") : new TreeNode(queryType.GetName(foil.BaseObjectList[i]) + " " + strorder + " (" + ((BaseProperties) story.Props).ObjectName + "/" + ((BaseProperties) building.Props).ObjectName + ")");
								leafNode.Name = foil.BaseObjectList[i].ObjectGuid.ToString();
								var iBaseObject = foil.BaseObjectList[i] as BaseObject;
								var qtag = new ProjectNodeTag(queryType, iBaseObject);
								leafNode.Tag = qtag;
								searchResults[0].Nodes.Add(leafNode);
							}
						}
					}
				}
			}
			// Expands the whole tree so every leaf is visible.
			ExpandAll();
		}

		/// <summary>
		/// Gives the number suffix for a new leaf in group searchResults[0]. By default it is that
		/// group's child count plus one, so a group holding 2 leaves yields "3". Types whose short
		/// name contains "Room" get an empty string. That test comes first, so a name containing
		/// both "Room" and "Wall" also gets none.
		/// </summary>
		private static string GetQuantityIndexString(TreeNode[] searchResults, Type type, BFoil foil, int i)
		{
			string retVal = (searchResults[0].Nodes.Count + 1).ToString();
			if (type.Name.IndexOf("Room", StringComparison.Ordinal) >= 0)
				retVal = string.Empty;
			else if (type.Name.IndexOf("Wall", StringComparison.Ordinal) >= 0)
			{
				// WallGuidList is shared and only appended here. A wall keeps the same number
				// across stories, buildings and rebuilds, and numbering does not restart per
				// group.
				if (!QuantitySurvey.WallGuidList.Contains(foil.BaseObjectList[i].ObjectGuid))
					QuantitySurvey.WallGuidList.Add(foil.BaseObjectList[i].ObjectGuid);
				int retValue = QuantitySurvey.WallGuidList.IndexOf(foil.BaseObjectList[i].ObjectGuid);
				// The GUID was just ensured in the list, so the index is 0 or more. The fourth
				// wall first seen gets "4".
				retVal = retValue < 0 ? string.Empty : (1 + retValue).ToString("");
			}

			return retVal;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			DrawNode += new DrawTreeNodeEventHandler(QuantityTreeViewDrawNode);
			ResumeLayout(false);
		}

		/// <summary>
		/// Draws a selected node with the highlight brush while the tree is unfocused. All other
		/// nodes use default drawing.
		/// </summary>
		private void QuantityTreeViewDrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			if (e.Node == null) return;
			bool selected = (e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected;
			bool unfocused = !e.Node.TreeView.Focused;
			if (selected && unfocused)
			{
				// Falls back to the tree's font when the node has none of its own.
				var font = e.Node.NodeFont ?? e.Node.TreeView.Font;
				e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
				TextRenderer.DrawText(e.Graphics, e.Node.Text, font, e.Bounds, SystemColors.HighlightText, TextFormatFlags.Default);
			}
			else
			{
				e.DrawDefault = true;
			}
		}
	}
}
