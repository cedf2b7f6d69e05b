/*
 * Sets up the document tree's toolbars and context menus for whichever kind of node is selected,
 * and moves check state or selected objects in response to tree and menu actions. Each AddTasks
 * method docks the "Default" toolbar in column 0, usually shows a toolbar for the node type in
 * column 1, and sets each button's visibility from counts on the model. Each then ends by binding
 * a named context menu to _documentTree. Buttons that are built at run time are added to the
 * shared _documentToolbarsManager only once. Custom task buttons are also cached in
 * mapDocCustomTask2TBEntry so that later selections reuse them.
 */
#pragma warning disable 0414, 0169, 1591

using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using Appearance = Infragistics.Win.Appearance;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.ViewCategories;
using Brivelin.DalbeNia.Misc;
using Brivelin.DalbeNia.Resources;

namespace Brivelin.DalbeNia
{
	public partial class DocumentViewer : UserControl, System.ComponentModel.ISupportInitialize
	{
		private void SelectViewCategory(ViewMan viewMan, UltraTreeNode nodeBuilding)
		{
			// Both flags are raised for the whole update and lowered at the end; they are cleared
			// only on a normal return.
			_skip = true;
			_isCheck = true;
			// Only view category nodes pass their state down to child nodes; for any other node
			// the method just sets and clears the flags.
			if ((nodeBuilding).Tag is ViewCategory)
			{
				foreach (UltraTreeNode node in nodeBuilding.Nodes)
				{
					// A checked parent always passes its state to every child, so checking a
					// category shows all of its views.
					if (nodeBuilding.CheckedState == System.Windows.Forms.CheckState.Checked)
					{
						node.CheckedState = nodeBuilding.CheckedState;
						// Passes the view manager and the new state, so the child is shown or
						// hidden directly rather than through a tree event.
						SetDocTreeSubNodesVisibility(viewMan, node,
							nodeBuilding.CheckedState == System.Windows.Forms.CheckState.Checked);
					}
					else
					{
						// Counts the views whose FoilMap has no ViewFoils. For example, with 3
						// views of which 2 have no foils, counter is 2 and the parent's state is
						// passed to the child; with only 1 such view, the child keeps its current
						// state.
						int counter = viewMan.ViewManDoc.Views.Cast<IView>().Count(x => x.FoilMap.ViewFoils.Count == 0);
						if (viewMan.ViewManDoc.Views.Count > 1 && counter > 1)
						{
							node.CheckedState = nodeBuilding.CheckedState;
							SetDocTreeSubNodesVisibility(viewMan, node,
								nodeBuilding.CheckedState == System.Windows.Forms.CheckState.Checked);
						}
					}
				}
			}
			_isCheck = false;
			_skip = false;
		}

		private void OnMoveToFoil(IView view, Guid foilGuid)
		{
			var frm = new ChangeFoilDialog();
			// Nothing changes unless the dialog returns OK, the view has a document and at least
			// one object is selected.
			if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				var document = view.Document;
				if (document == null)
				{
					return;
				}
				if (document.SelectedObjects.Count < 1)
				{
					return;
				}
				// Moves all currently selected objects of the document to the foil chosen in the
				// dialog.
				document.ChangeObjectFoil(document.SelectedObjects, 
					frm.DestinationFoil, true);
			}
		}
		private void projectNode_AddTasks()
		{
			// Column 0 holds the generic buttons and column 1 holds the project toolbar, so the
			// project buttons dock beside the generic ones.
			_documentToolbarsManager.Toolbars["Default"].DockedColumn = 0;
			_documentToolbarsManager.Toolbars["Default"].Visible = true;
			_documentToolbarsManager.Toolbars["Default"].Tools["SetCurrent"].SharedProps.Visible = true;
			_documentToolbarsManager.Toolbars["Default"].Tools["Properties"].SharedProps.Visible = true;
			_documentToolbarsManager.Toolbars["Project"].DockedColumn = 1;
			_documentToolbarsManager.Toolbars["Project"].DockedRow = 0;
			_documentToolbarsManager.Toolbars["Project"].Visible = true;
			_documentToolbarsManager.Toolbars["Project"].Tools["NewBuilding"].SharedProps.Visible = true;
			_documentToolbarsManager.SetContextMenuUltra(_documentTree, "ultraContextProject");
		}

		private void environmentNode_AddTasks(BEnvironment environment)
		{
			_documentToolbarsManager.Toolbars["Default"].DockedColumn = 0;
			_documentToolbarsManager.Toolbars["Default"].Visible = true;
			_documentToolbarsManager.Toolbars["Default"].Tools["SetCurrent"].SharedProps.Visible = true;
			_documentToolbarsManager.Toolbars["Default"].Tools["Properties"].SharedProps.Visible = true;
			// Delete and the move and sort buttons appear only when the environment has more than
			// one building. With 1 building they are hidden; with 2 they are shown.
			_documentToolbarsManager.Toolbars["Default"].Tools["Delete"].SharedProps.Visible = environment.Buildings.Count > 1;
			_documentToolbarsManager.Toolbars["Building"].DockedColumn = 1;
			_documentToolbarsManager.Toolbars["Building"].DockedRow = 0;
			_documentToolbarsManager.Toolbars["Building"].Visible = true;
			_documentToolbarsManager.Toolbars["Building"].Tools["NewStoryAbove"].SharedProps.Visible = true;
			_documentToolbarsManager.Toolbars["Building"].Tools["NewStoryBelow"].SharedProps.Visible = true;
			_documentToolbarsManager.Toolbars["Building"].Tools["NewApartment"].SharedProps.Visible = true;
			_documentToolbarsManager.Toolbars["Building"].Tools["BuildingMoveUp"].SharedProps.Visible = environment.Buildings.Count > 1;
			_documentToolbarsManager.Toolbars["Building"].Tools["BuildingMoveDown"].SharedProps.Visible = environment.Buildings.Count > 1;
			_documentToolbarsManager.Toolbars["Building"].Tools["BuildingSortAscending"].SharedProps.Visible = environment.Buildings.Count > 1;
			_documentToolbarsManager.Toolbars["Building"].Tools["BuildingSortDescending"].SharedProps.Visible = environment.Buildings.Count > 1;
			_documentToolbarsManager.SetContextMenuUltra(_documentTree, "ultraContextBuilding");
		}

		private void buildingNode_AddTasks(BBuilding building)
		{
			_documentToolbarsManager.Toolbars["Default"].DockedColumn = 0;
			_documentToolbarsManager.Toolbars["Default"].Visible = true;
			_documentToolbarsManager.Toolbars["Default"].Tools["SetCurrent"].SharedProps.Visible = true;
			_documentToolbarsManager.Toolbars["Default"].Tools["Properties"].SharedProps.Visible = true;
			// Delete appears only when the building has more than one story.
			_documentToolbarsManager.Toolbars["Default"].Tools["Delete"].SharedProps.Visible = building.Stories.Count > 1;
				
			_documentToolbarsManager.Toolbars["Story"].DockedColumn = 1;
			_documentToolbarsManager.Toolbars["Story"].DockedRow = 0;
			_documentToolbarsManager.Toolbars["Story"].Visible = true;
			_documentToolbarsManager.Toolbars["Story"].Tools["NewFoil"].SharedProps.Visible = true;
			_documentToolbarsManager.SetContextMenuUltra(_documentTree, "ultraContextStory");
		}

		private void apartmentNode_AddTasks()
		{
			_documentToolbarsManager.Toolbars["Default"].DockedColumn = 0;
			_documentToolbarsManager.Toolbars["Default"].Visible = true;
			// This overload takes no argument; it hides SetCurrent, Properties and Delete, shows
			// only Rename and binds the "ultraContextApartments" menu.
			_documentToolbarsManager.Toolbars["Default"].Tools["SetCurrent"].SharedProps.Visible = false;
			_documentToolbarsManager.Toolbars["Default"].Tools["Properties"].SharedProps.Visible = false;
			_documentToolbarsManager.Toolbars["Default"].Tools["Rename"].SharedProps.Visible = true;
			_documentToolbarsManager.Toolbars["Default"].Tools["Delete"].SharedProps.Visible = false;
			_documentToolbarsManager.SetContextMenuUltra(_documentTree, "ultraContextApartments");
		}
		private void apartmentNode_AddTasks(BBuilding building)
		{
			_documentToolbarsManager.Toolbars["Default"].DockedColumn = 0;
			_documentToolbarsManager.Toolbars["Default"].Visible = true;
			_documentToolbarsManager.Toolbars["Default"].Tools["SetCurrent"].SharedProps.Visible = false;
			// Unlike the overload above, this one shows Properties and Delete and binds the
			// "ultraContextApartment" menu; the building argument is not read.
			_documentToolbarsManager.Toolbars["Default"].Tools["Properties"].SharedProps.Visible = true;
			_documentToolbarsManager.Toolbars["Default"].Tools["Delete"].SharedProps.Visible = true;

			_documentToolbarsManager.Toolbars["Apartment"].DockedColumn = 1;
			_documentToolbarsManager.Toolbars["Apartment"].Visible = true;
			_documentToolbarsManager.Toolbars["Apartment"].Tools["ApartmentMoveUp"].SharedProps.Visible = true;
			_documentToolbarsManager.Toolbars["Apartment"].Tools["ApartmentMoveDown"].SharedProps.Visible = true;

			var apartmentTool = _documentToolbarsManager.Tools["ultraContextApartment"] as PopupMenuTool;
			// The Exists check means the "NewApartmentView" button is built and registered only on
			// the first selection, and later selections reuse it.
			if (apartmentTool != null && !apartmentTool.Tools.Exists("NewApartmentView"))
			{

				ToolBase newApartmentView = new ButtonTool("NewApartmentView")
				{
					SharedProps =
					{
						Caption = Strings.strNewApartmentView,
						AppearancesSmall = { Appearance = new Appearance { Image = null } },
						DisplayStyle = ToolDisplayStyle.TextOnlyAlways
					}
				};

				// The tool is first registered in the manager's root collection, and the popup
				// then gets an instance of it by key.
				_documentToolbarsManager.Tools.Add(newApartmentView);
				apartmentTool.Tools.AddTool(newApartmentView.Key);
			}
			_documentToolbarsManager.SetContextMenuUltra(_documentTree, "ultraContextApartment");
		}

		private void storyNode_AddTasks(BStory story)
		{
			// Hides every cached custom task button first, so only the tasks of the current
			// selection are shown again below.
			foreach (var t in mapDocCustomTask2TBEntry)
			{
				t.Value.SharedProps.Visible = false;
			}
			var state = true;
			// SetCurrent stays visible unless the selected tag is an IRestrictedFoil whose
			// AllowedViewMans does not contain the type of the active view's ViewMan.
			if (_documentTree.SelectedNodes.Count > 0 && _documentTree.SelectedNodes[0].Tag != null)
			{
				var restricted = _documentTree.SelectedNodes[0].Tag as IRestrictedFoil;
				state = restricted == null || restricted.AllowedViewMans.
					Contains(CyCore.Application.ActiveView.ViewMap.ViewMan.GetType());
			}
			var geoMap = CyCore.Application.ActiveViewMap as ViewMapGeo;
			// A geographic view map with StaticFoil set also hides SetCurrent.
			if (geoMap != null && state)
			{
				state = !geoMap.StaticFoil;
			}
			// A null story or a story with one foil gives false, which hides Delete and leaves the
			// foil toolbar untouched.
			var foil = (story != null) && (story.Foils.BaseObjectList.Count > 1);
			_documentToolbarsManager.Toolbars["Default"].DockedColumn = 0;
			_documentToolbarsManager.Toolbars["Default"].DockedRow = 0;
			_documentToolbarsManager.Toolbars["Default"].Tools["SetCurrent"].SharedProps.Visible = state;
			_documentToolbarsManager.Toolbars["Default"].Tools["Properties"].SharedProps.Visible = true;
			_documentToolbarsManager.Toolbars["Default"].Tools["Delete"].SharedProps.Visible = foil;
			_documentToolbarsManager.Toolbars["Default"].Visible = true;
			if (foil)
			{
				_documentToolbarsManager.Toolbars["Foil"].DockedColumn = 1;
				_documentToolbarsManager.Toolbars["Foil"].DockedRow = 0;
				_documentToolbarsManager.Toolbars["Foil"].Tools["FoilMoveUp"].SharedProps.Visible = true;
				_documentToolbarsManager.Toolbars["Foil"].Tools["FoilMoveDown"].SharedProps.Visible = true;
				_documentToolbarsManager.Toolbars["Foil"].Tools["FoilSortAscending"].SharedProps.Visible = true;
				_documentToolbarsManager.Toolbars["Foil"].Tools["FoilSortDescending"].SharedProps.Visible = true;
				_documentToolbarsManager.Toolbars["Foil"].Visible = true;
			}
			// Custom Tasks
			if (_documentTree.SelectedNodes.Count > 0 && _documentTree.SelectedNodes[0].Tag != null)
			{
				// Only selections whose tag provides custom tasks get extra buttons in the foil
				// context menu.
				var customTaskProvider = _documentTree.SelectedNodes[0].Tag as ICustomTaskProvider;
				if (customTaskProvider != null)
				{
					var customTasks = new CustomTaskList();
					customTaskProvider.AddCustomTasks(customTasks);
					for (var i = 0; i < customTasks.Count; i++)
					{
						ButtonTool buttonContextTool;
						// TryGetValue leaves buttonContextTool null when the task has no cached
						// button, which sends that task to the creation branch.
						mapDocCustomTask2TBEntry.TryGetValue(customTasks[i], out buttonContextTool);
						if (buttonContextTool != null)
						{
							buttonContextTool.SharedProps.Visible = true;
						}
						else
						{
							// Tasks without a ButtonDescription get no button and are never
							// cached, so they are checked again on every selection.
							if (customTasks[i].ButtonDescription == null) continue;
							// The button key is the task's ButtonGuid as a string, so each
							// described task maps to one tool key.
							var customTaskButton = new ButtonTool(customTasks[i].ButtonDescription.ButtonGuid.ToString())
							{
								SharedProps =
								{
									AppearancesSmall = { Appearance = new Appearance() },
									Caption = customTasks[i].Text
								}
							};
							customTaskButton.SharedProps.AppearancesSmall.Appearance.Image = 
								customTasks[i].ButtonDescription.ButtonImage;
							// The provider must also be a BaseObject, because its document's
							// DocumentGuid is stored in the button Tag.
							BaseObject baseObject = (BaseObject)customTaskProvider;
							customTaskButton.Tag = baseObject.Document.DocumentGuid;
							_documentToolbarsManager.Tools.Add(customTaskButton);
							(_documentToolbarsManager.Tools["ultraContextFoil"] as PopupMenuTool).Tools.Add(customTaskButton);
							// Caching the button here means a later selection takes the reuse
							// branch instead of adding a second tool with the same key.
							mapDocCustomTask2TBEntry.Add(customTasks[i], customTaskButton);
						}
					}
				}
			}
			_documentToolbarsManager.SetContextMenuUltra(_documentTree, "ultraContextFoil");
		}

		private void viewCategoriesNode_AddTasks()
		{
			_documentToolbarsManager.Toolbars["Default"].DockedColumn = 0;
			_documentToolbarsManager.Toolbars["Default"].Visible = true;
			// All Default tools are hidden first, so Rename is the only Default button left
			// visible on the views node.
			foreach (var tool in _documentToolbarsManager.Toolbars["Default"].Tools)
			{
				tool.SharedProps.Visible = false;
			}
			_documentToolbarsManager.Toolbars["Default"].Tools["Rename"].SharedProps.Visible = true;

			// Add the new category tool to the views context menu.
			var viewCategoriesTool = _documentToolbarsManager.Tools["ultraContextViews"] as PopupMenuTool;
			// The Exists check means "NewCategory" is created and added to the views menu only on
			// the first selection.
			if (viewCategoriesTool != null && !viewCategoriesTool.Tools.Exists("NewCategory"))
			{
				ToolBase newViewCategory = new ButtonTool("NewCategory")
				{
					SharedProps =
					{
						Caption = Strings.strNewViewCategory,
						AppearancesSmall = { Appearance = new Appearance { Image = null } },
						DisplayStyle = ToolDisplayStyle.TextOnlyAlways
					}
				};
				_documentToolbarsManager.Tools.Add(newViewCategory);
                viewCategoriesTool.Tools.AddTool(newViewCategory.Key);
			}
			_documentToolbarsManager.SetContextMenuUltra(_documentTree, "ultraContextViews");
		}
		private void viewCategoryNode_AddTasks(UltraTreeNode nodeViewCategory)
		{
			_documentToolbarsManager.Toolbars["Default"].DockedColumn = 0;
			_documentToolbarsManager.Toolbars["Default"].DockedRow = 0;
			_documentToolbarsManager.Toolbars["Default"].Visible = true;
			_documentToolbarsManager.Toolbars["Default"].Tools["Rename"].SharedProps.Visible = true;
			_documentToolbarsManager.Toolbars["Default"].Tools["Delete"].SharedProps.Visible = true;

			// Counts the ViewCategory siblings under the parent, including this node, so the
			// parent must not be null. With 2 categories the move buttons are shown; with 1 the
			// Category toolbar and its buttons are hidden.
			if (nodeViewCategory.Parent.Nodes.Cast<UltraTreeNode>().Count(x => (x.Tag is ViewCategory)) > 1)
			{
				_documentToolbarsManager.Toolbars["Category"].DockedColumn = 1;
				_documentToolbarsManager.Toolbars["Category"].DockedRow = 0;
				_documentToolbarsManager.Toolbars["Category"].Visible = true;
				_documentToolbarsManager.Toolbars["Category"].Tools["CategoryMoveUp"].SharedProps.Visible = true;
				_documentToolbarsManager.Toolbars["Category"].Tools["CategoryMoveDown"].SharedProps.Visible = true;
			}
			else
			{
				_documentToolbarsManager.Toolbars["Category"].Visible = false;
				_documentToolbarsManager.Toolbars["Category"].Tools["CategoryMoveUp"].SharedProps.Visible = false;
				_documentToolbarsManager.Toolbars["Category"].Tools["CategoryMoveDown"].SharedProps.Visible = false;
			}
			_documentToolbarsManager.SetContextMenuUltra(_documentTree, "ultraContextViewCategory");
		}
	}
}
