/*
 * Runs the commands of the document tree: each method tests the node's Tag to pick a branch, then
 * works on the model object behind it (document, view, building, story, foil, category or
 * apartment). Edits that change the model's structure finish by rebuilding the document's subtree
 * with UpdateDocumentNode. Activation and visibility changes instead refresh the check states and
 * highlights from the document node. Work that needs all views quiet runs between
 * DisableAllViewMans and EnableAllViewMans, and a node key that must outlive a rebuild is read
 * before the rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.ViewCategories;
using Brivelin.DalbeNia.ApartmentViews;
using Brivelin.DalbeNia.Resources;
using Brivelin.DalbeNia.ViewCategories;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTree;
using Application = Brivelin.CyCore.Application;
using Size = System.Drawing.Size;

namespace Brivelin.DalbeNia
{
	public partial class DocumentViewer : UserControl, ISupportInitialize
	{
		/// <summary>
		/// Building, story and foil nodes are passed to their ChangedCheck helpers. A view node
		/// shows or hides its form. When the active view is hidden, another checked view of the
		/// same document is enabled and activated first, so the hidden form does not stay active.
		/// </summary>
		void SetDocTreeSubNodesVisibility(ViewMan viewMan, UltraTreeNode node, bool visible)
		{
			if (node.Tag is BBuilding)
			{
				ChangedCheckBuilding(viewMan, node, visible);
				return;
			}
			if (node.Tag is BStory)
			{
				ChangedCheckStory(viewMan, node, visible);
				return;
			}
			if (node.Tag is BFoil)
			{
				ChangedCheckFoil(viewMan, node, visible);
				return;
			}
			if (node.Tag is IView)
			{
				IView view = node.Tag as IView;
				bool otherViewFound = false;
				UltraTreeNode otherViewNode = null;
				// Scans the views node's children: category nodes one level deep and view nodes
				// placed directly. The break inside a category only leaves that category's loop,
				// so a checked view found later can replace it. A direct view match ends the whole
				// scan.
				foreach (UltraTreeNode current in FindViewsNode(FindDocumentNode(view.Document), view.Document).Nodes)
				{
					if (current.Tag is ViewCategory)
					{
						foreach (UltraTreeNode categoryChild in current.Nodes)
						{
							if (categoryChild.Tag is IView && categoryChild != node && categoryChild.CheckedState == CheckState.Checked)
							{
								otherViewFound = true;
								otherViewNode = categoryChild;
								break;
							}
						}
					}
					if (current.Tag is IView && current != node && current.CheckedState == CheckState.Checked)
					{
						otherViewFound = true;
						otherViewNode = current;
						break;
					}
				}
				// A view node sits under a category node or straight under the document node; the
				// document node is passed to ClearHighlights either way.
				if ((node.Parent as UltraTreeNode).Tag is ViewCategory)
				{
					ClearHighlights(node.Parent.Parent as UltraTreeNode);
				}
				else
				{
					ClearHighlights(node.Parent as UltraTreeNode);
				}
				// Showing only shows the form and enables the node; which view is active stays
				// unchanged.
				if (visible)
				{
					view.ViewMap.ViewForm.Show();
					EnableNode(node, true);
					return;
				}
				// The other view is activated before this form is hidden.
				if (view == Application.ActiveView && otherViewFound)
				{
					EnableNode(otherViewNode, true);
					Application.ActivateView(otherViewNode.Tag as IView);
				}
				view.ViewMap.ViewForm.Visible = false;
				view.ViewMap.ViewForm.Hide();
				EnableNode(node, false);
			}
		}
		/// <summary>
		/// Only document nodes are closed; any other tag leaves the method at once.
		/// </summary>
		void CloseDocument(UltraTreeNode node)
		{
			if (!(node.Tag is Document document))
			{
				return;
			}
			Application.DocManager.CloseDocument(Application.MDIParent, document);
		}
		void HideView(UltraTreeNode node)
		{
			if (node.Tag is IView view && Application.DocManager is DocManager documentManager)
			{
				// The document is read before CloseView so its subtree can still be rebuilt after
				// the view is gone.
				Document document = view.Document;
				documentManager.CloseView(view);
				UpdateDocumentNode(document);
			}
		}
		/// <summary>
		/// Activates the object on a node: a document, view, building, story, foil or apartment.
		/// Each branch ends by passing the document node to HighlightActiveItems.
		/// </summary>
		void SetActive(UltraTreeNode node)
		{
			if (node.Tag is Document document)
			{
				// An already active document returns early, so no highlight refresh happens then.
				if (Application.ActiveDocument == document)
				{
					return;
				}
				if (document.Views[0] != null)
				{
					Application.ActivateView(document.Views[0]);
				}
				// In a building environment, the active view map gets the current foil of the
				// current story of the current building.
				if (AECManager.GetEnvironment(document) is BEnvironment bEnvironment)
				{
					BFoil currentFoil = bEnvironment.CurrentBuilding.CurrentStory.CurrentFoil;
					Application.ActiveViewMap.ActiveFoil = currentFoil;
				}
				HighlightActiveItems(null, node);
				return;
			}
			IView view = node.Tag as IView;
			if (view != null)
			{
				if (Application.ActiveView == view)
				{
					return;
				}
				// The document node is looked up before activation and then used for both the
				// check-state and the highlight refresh.
				UltraTreeNode nodeForDocument = FindDocumentNode(view.Document);
				Application.ActivateView(view);
				UpdateCheckStates(null, nodeForDocument);
				HighlightActiveItems(null, nodeForDocument);
			}
			else if (node.Tag is BBuilding building)
			{
				ActivateBuilding(building);
				// Activating a building or story also checks its node if it was unchecked, so the
				// active item is never left hidden.
				if (node.CheckedState == CheckState.Unchecked)
				{
					node.CheckedState = CheckState.Checked;
				}
				UltraTreeNode nodeForDocument = FindDocumentNode(building.Document);
				HighlightActiveItems(null, nodeForDocument);
			}
			else if (node.Tag is BStory story)
			{
				ActivateStory(story, true);
				if (node.CheckedState == CheckState.Unchecked)
				{
					node.CheckedState = CheckState.Checked;
				}
				UltraTreeNode nodeForDocument = FindDocumentNode(story.Document);
				HighlightActiveItems(null, nodeForDocument);
			}
			else if (node.Tag is BFoil bFoil)
			{
				IViewMap activeViewMap = Application.ActiveViewMap;
				// The foil branch needs the active view map's ViewMan; without an active view map
				// nothing is activated.
				if (activeViewMap == null)
				{
					return;
				}
				ViewMan viewMan = activeViewMap.ViewMan;
				ActivateFoil(bFoil);
				if (node.CheckedState == CheckState.Unchecked)
				{
					node.CheckedState = CheckState.Checked;
					// ChangedCheckFoil is called only when the node has just been switched from
					// unchecked to checked.
					ChangedCheckFoil(bFoil, viewMan, true);
				}
				UltraTreeNode nodeForDocument = FindDocumentNode(bFoil.Document);
				HighlightActiveItems(null, nodeForDocument);
			}
			else if (node.Tag is BApartment bApartment)
			{
				// An apartment becomes current only if its parent is a building that sits directly
				// under a BEnvironment.
				BBuilding bBuilding = bApartment.Parent as BBuilding;
				if (bBuilding == null)
				{
					return;
				}
				if (!(bBuilding.Parent is BEnvironment))
				{
					return;
				}
				bBuilding.CurrentApartment = bApartment;
				UltraTreeNode nodeForDocument = FindDocumentNode(bApartment.Document);
				HighlightActiveItems(null, nodeForDocument);
			}
		}
		void ShowProperties(UltraTreeNode node)
		{
			if (node.Tag is Document document)
			{
				document.ShowDialog(Application.MDIWindow);
				// After the dialog the node text always ends up equal to DocumentName.
				node.Text = ((document.DocumentName != node.Text) ? document.DocumentName : node.Text);
				{
					// Each view name keeps its part from the first colon onward and gets the new
					// document name in front: view "Plan:Top" in document "House" becomes
					// "House:Top".
					foreach (IView view in document.Views)
					{
						int colonIndex = view.ViewName.IndexOf(':');
						string text = view.ViewName.Remove(0, colonIndex);
						view.ViewName = document.DocumentName + text;
					}
					return;
				}
			}
			if (node.Tag is BBuilding bBuilding)
			{
				bBuilding.ShowDialog();
				node.Text = ((bBuilding.Props.ObjectName != node.Text) ? bBuilding.Props.ObjectName : node.Text);
				return;
			}
			if (node.Tag is BStory bStory)
			{
				bStory.ShowDialog();
				node.Text = ((bStory.Props.ObjectName != node.Text) ? bStory.Props.ObjectName : node.Text);
				return;
			}
			if (node.Tag is BApartment bApartment)
			{
				if (bApartment.ShowDialog() == DialogResult.OK)
				{
					// Views are refreshed only when the dialog returns OK, with view mans disabled
					// meanwhile; EnableAllViewMans then gets the state that DisableAllViewMans
					// returned.
					bool viewMansEnabled = bApartment.Document.DisableAllViewMans(ViewManEnableToggleFlags.ConstructibleOnly);
					bApartment.Document.UpdateAllViews(ViewUpdateReason.Property, Application.ActiveViewMap);
					bApartment.Document.EnableAllViewMans(viewMansEnabled);
				}
				// The node text is synced whatever the dialog result was.
				node.Text = ((bApartment.Props.ObjectName != node.Text) ? bApartment.Props.ObjectName : node.Text);
			}
			if (node.Tag is BFoil || node.Tag is BFoilAEC)
			{
				// A tag that cannot be cast to BFoil returns without a dialog.
				BFoil bFoil = node.Tag as BFoil;
				if (bFoil == null)
				{
					return;
				}
				bFoil.ShowDialog();
				node.Text = ((bFoil.Name != node.Text) ? bFoil.Name : node.Text);
			}
		}
		/// <summary>
		/// Needs a document node, a BEnvironment and a current building, whose properties act as
		/// the template for the new building.
		/// </summary>
		void AddBuilding(UltraTreeNode node)
		{
			if (!(node.Tag is Document document))
			{
				return;
			}
			if (!(AECManager.GetEnvironment(document) is BEnvironment bEnvironment))
			{
				return;
			}
			if (!(bEnvironment.CurrentBuilding is { } bBuilding))
			{
				return;
			}
			BBuilding newBuilding = new BBuilding(document, bEnvironment);
			BasePropertiesCollList basePropertiesCollList = new BasePropertiesCollList();
			// The new building's own default name is saved, then all values are copied from the
			// current building and the name is put back, so only the name differs from the
			// template.
			string objectName = newBuilding.Props.ObjectName;
			newBuilding.Props.CopyValuesFrom(bBuilding.Props);
			newBuilding.Props.Parent = document;
			newBuilding.Props.ObjectName = objectName;
			basePropertiesCollList.Add(newBuilding.Props);
			CyListDialog cyListDialog = new CyListDialog(DialogCreateFlags.OkButton | DialogCreateFlags.CancelButton)
			{
				CustomizedDialogTitle = ResourceHelper.GetString("strNewBuilding")
			};
			cyListDialog.DataEventHandling = PageEventHandlingType.UpdateOnShowPage;
			cyListDialog.DefaultsEventHandling = PageEventHandlingType.ReadDefaults;
			// The model changes only on OK; after Cancel the new building is never inserted.
			if (cyListDialog.ShowDialog(_documentTree, basePropertiesCollList) == DialogResult.OK)
			{
				document.Insert(newBuilding, bEnvironment.Foil, CyAEC.ResourceHelper.GetString("strDefaultBuildingName"));
				StoryProperties storyProperties = new StoryProperties
				{
					ObjectName = ResourceHelper.GetString("strDefaultStoryName")
				};
				// The new building gets one default story at its BaseLevel, as edited in the
				// dialog.
				BStory bStory = new BStory(document, newBuilding, storyProperties, newBuilding.Props.BaseLevel);
				document.Insert(bStory, bEnvironment.Foil);
				bEnvironment.AddBuilding(newBuilding);
				newBuilding.AddStory(bStory);
				// Every view of the document switches to the foil of the new building's current
				// story.
				foreach (IView view in document.Views)
				{
					view.ViewMap.ActiveFoil = newBuilding.CurrentStory.CurrentFoil;
				}
				UpdateDocumentNode(document);
			}
		}
		/// <summary>
		/// Swaps a building node with its neighbour in the tree and moves the building at the same
		/// index in bEnvironment.Buildings. This relies on tree order and list order matching.
		/// Moving the node at index 2 up reinserts it at 1, and Buildings[2] moves to 1.
		/// </summary>
		void BuildingMove(UltraTreeNode node, bool up)
		{
			UltraTreeNode parent = node.Parent;
			if (!(parent?.Tag is Document))
			{
				return;
			}
			if (!(AECManager.GetEnvironment(parent.Tag as Document) is BEnvironment bEnvironment))
			{
				return;
			}
			if (up)
			{
				int index = parent.Nodes.IndexOf(node);
				// Nothing moves unless the neighbour is also a building node; UpdatePanel still
				// runs.
				if (index > 0 && parent.Nodes[index - 1].Tag is BBuilding)
				{
					parent.Nodes.RemoveAt(index);
					parent.Nodes.Insert(index - 1, node);
					parent.Nodes[index - 1].Selected = true;
					_documentTree.ActiveNode = parent.Nodes[index - 1];
					bEnvironment.Buildings.RemoveAt(index);
					bEnvironment.Buildings.Insert(index - 1, node.Tag as BBuilding);
				}
			}
			else
			{
				int index = parent.Nodes.IndexOf(node);
				if (index < parent.Nodes.Count - 1 && parent.Nodes[index + 1].Tag is BBuilding)
				{
					parent.Nodes.RemoveAt(index);
					parent.Nodes.Insert(index + 1, node);
					parent.Nodes[index + 1].Selected = true;
					_documentTree.ActiveNode = parent.Nodes[index + 1];
					bEnvironment.Buildings.RemoveAt(index);
					bEnvironment.Buildings.Insert(index + 1, node.Tag as BBuilding);
				}
			}
			UpdatePanel();
		}
		void BuildingSort(UltraTreeNode node, bool ascending)
		{
			UltraTreeNode parent = node.Parent;
			// The key is saved before the sort because UpdateDocumentNode rebuilds the nodes, so the old node
			// object no longer lives in the tree. The node found by key is used without a null
			// check.
			string key = node.Key;
			if (!(parent?.Tag is Document))
			{
				return;
			}
			if (!(AECManager.GetEnvironment(parent.Tag as Document) is BEnvironment bEnvironment))
			{
				return;
			}
			// For descending order the result of CompareBuildingEntryPoints is negated.
			bEnvironment.Buildings.Sort(!ascending ? ((IComparer)Comparer<BBuilding>.Create((BBuilding n1, BBuilding n2) => -BuildingManager.CompareBuildingEntryPoints(n1, n2))) : ((IComparer)Comparer<BBuilding>.Create((BBuilding n1, BBuilding n2) => BuildingManager.CompareBuildingEntryPoints(n1, n2))));
			UpdateDocumentNode(bEnvironment.Document);
			UltraTreeNode nodeByKey = _documentTree.GetNodeByKey(key);
			_documentTree.ActiveNode = nodeByKey;
			nodeByKey.Selected = true;
		}
		/// <summary>
		/// Needs an active view map.
		/// </summary>
		void AddStory(UltraTreeNode node, bool above)
		{
			if (Application.ActiveViewMap == null)
			{
				return;
			}
			if (node.Tag is BBuilding building)
			{
				BStory bStory = building.CurrentStory;
				if (bStory == null)
				{
					return;
				}
				// The question about which story to insert from only appears when the current
				// story is not already the top story (for above) or the bottom story (for below).
				// Otherwise the current story is the reference. With stories S0, S1, S2, current
				// S1, inserting above and declining "from current" makes S2 the reference.
				if ((above && bStory != building.Stories[building.Stories.Count - 1]) || (!above && bStory != building.Stories[0]))
				{
					InsertStoryDialog insertStoryDialog = new InsertStoryDialog(above);
					if (insertStoryDialog.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}
					if (!insertStoryDialog.InsertFromCurrent)
					{
						bStory = (above ? building.Stories[building.Stories.Count - 1] : building.Stories[0]);
					}
				}
				if (bStory == null)
				{
					return;
				}
				BasePropertiesCollList basePropertiesCollList = new BasePropertiesCollList();
				StoryProperties storyProperties = new StoryProperties();
				storyProperties.CopyValuesFrom(bStory.Props);
				storyProperties.Parent = building;
				storyProperties.SetDefaultName(above);
				// The height is copied from the reference story. For level 3.0 and height 2.8, a
				// story above gets level 5.8 and a story below gets 0.2.
				storyProperties.Level = (above ? (storyProperties.Level + bStory.Height) : (storyProperties.Level - storyProperties.Height));
				basePropertiesCollList.Add(storyProperties);
				// The transfer settings first load their defaults, then get the direction and the
				// computed level so both dialog pages agree.
				StoryTransferProperties storyTransferProperties = new StoryTransferProperties(bStory);
				storyTransferProperties.ReadDefaults(new CyDialogDefaultsEventArgs(storyTransferProperties, false));
				storyTransferProperties.Above = above;
				storyTransferProperties.StoryProps.Level = storyProperties.Level;
				basePropertiesCollList.Add(storyTransferProperties);
				CyListDialog cyListDialog = new CyListDialog(DialogCreateFlags.OkButton | DialogCreateFlags.CancelButton);
				if (above)
				{
					cyListDialog.CustomizedDialogTitle = ResourceHelper.GetString("strNewStoryAbove");
				}
				else
				{
					cyListDialog.CustomizedDialogTitle = ResourceHelper.GetString("strNewStoryBelow");
				}
				cyListDialog.DataEventHandling = PageEventHandlingType.UpdateOnShowPage;
				cyListDialog.DefaultsEventHandling = PageEventHandlingType.ReadDefaults;
				if (cyListDialog.ShowDialog(_documentTree, basePropertiesCollList) == DialogResult.OK)
				{
					bool viewMansEnabled = building.Document.DisableAllViewMans(ViewManEnableToggleFlags.ConstructibleOnly);
					// Edits made to storyProperties in the dialog are copied into the transfer
					// settings before the story is added.
					storyTransferProperties.StoryProps.CopyValuesFrom(storyProperties);
					building.AddStory(storyTransferProperties);
					foreach (IView view in building.Document.Views)
					{
						view.ViewMap.ActiveFoil = building.CurrentStory.CurrentFoil;
					}
					UpdateDocumentNode(building.Document);
					// View mans are enabled again only if they were enabled before.
					if (viewMansEnabled)
					{
						building.Document.EnableAllViewMans(true);
					}
				}
			}
		}
		/// <summary>
		/// Expects the node's parent to be a document node. After a category is created the tree is
		/// rebuilt and the document node is activated. SetActive returns early when that document
		/// is already active.
		/// </summary>
		void AddCategory(UltraTreeNode node)
		{
			Document document = node.Parent.Tag as Document;
			if (document != null && new CategoryCreation(document).ShowDialog() == DialogResult.OK)
			{
				UpdateDocumentNode(document);
				UltraTreeNode ultraTreeNode = FindDocumentNode(document);
				SetActive(ultraTreeNode);
			}
		}
		void RemoveCategory(UltraTreeNode node)
		{
			if (node.Tag is ViewCategory viewCategory)
			{
				Document document = node.Parent.Tag as Document;
				if (document != null)
				{
					// Only the category object is removed from the document's list here.
					document.ViewCategories.Remove(viewCategory);
					UpdateDocumentNode(document);
				}
			}
		}
		void RemoveFromCategory(UltraTreeNode node)
		{
			IView view = node.Tag as IView;
			// Takes the first category whose guid list contains the view; if the tag is not a view
			// or no category lists it, nothing changes.
			ViewCategory viewCategory = view?.Document.ViewCategories.Find(category => category.ViewGuidList.Contains(view.ViewGuid));
			if (viewCategory != null)
			{
				viewCategory.ViewGuidList.Remove(view.ViewGuid);
				UpdateDocumentNode(view.Document);
			}
		}
		void AddApartment(UltraTreeNode node)
		{
			if (node.Tag is BBuilding bBuilding)
			{
				ApartmentProperties apartmentProperties = new ApartmentProperties();
				if (apartmentProperties.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				bBuilding.AddApartment(apartmentProperties);
				// The last apartment in the list is made current, right after AddApartment.
				bBuilding.CurrentApartment = bBuilding.Apartments[bBuilding.Apartments.Count - 1];
				UpdateDocumentNode(bBuilding.Document);
			}
		}
		void AddApartmentView(UltraTreeNode node)
		{
			// An apartment with no rooms gets no view.
			if (!(node.Tag is BApartment bApartment) || bApartment.Props.Rooms.Count <= 0)
			{
				return;
			}
			ApartmentViewManTopView apartmentViewManTopView = new ApartmentViewManTopView(bApartment.Document, Matrix4.identityMatrix);
			// All foils are hidden first; the loop below then takes the foil of each room's floor
			// out of the exclusion list.
			apartmentViewManTopView.ViewVisibilities.SetNoFoilsVisible(bApartment.Document);
			bool differentStories = false;
			List<BaseFloor> list = (from r in bApartment.Props.Rooms.Cast<BRoom>()
				select r.Floor).ToList();
			// The first room's story is the reference. If any room lies on another story, the name
			// uses the "different stories" text.
			BStory story = list[0].Room.Story;
			foreach (BaseFloor item in list)
			{
				if (item.Room.Story != story)
				{
					differentStories = true;
				}
				if (apartmentViewManTopView.ViewVisibilities.ExcludedFoils.Contains(item.Foil))
				{
					apartmentViewManTopView.ViewVisibilities.ExcludedFoils.Remove(item.Foil);
				}
			}
			ApartmentView2DProperties apartmentView2DProperties = new ApartmentView2DProperties(isSectionView: false)
			{
				ApartmentGuid = bApartment.ObjectGuid
			};
			// For apartment "A1" in building "B" with all rooms on story "Ground", the view is
			// named "A1 - B - Ground".
			apartmentView2DProperties.ObjectName = bApartment.Props.ObjectName + " - " + bApartment.Props.Rooms[0].Building.Props.ObjectName + " - " + (differentStories ? Strings.strDifferentStories : bApartment.Props.Rooms[0].Story.Props.ObjectName);
			ApartmentView2D apartmentView2D = new ApartmentView2D(null, bApartment.Document, "ApartmentViewForm", new WorkingPlane("dummy"));
			apartmentView2D.Properties.Add(apartmentView2DProperties);
			Application.DocManager.NewCustomView(bApartment.Document, apartmentViewManTopView, apartmentView2D, Icon.FromHandle(ResourceHelper.LoadBitmap("Apartment_16x16.bmp").GetHicon()), null);
			// Objects are inserted, visibility is adjusted and the map is zoomed only after
			// NewCustomView has registered the view; ZoomAll runs only when the view map is an
			// IViewMapGeo.
			apartmentViewManTopView.InsertAllObjects();
			apartmentViewManTopView.AdjustVisibility();
			(apartmentViewManTopView.ViewMap as IViewMapGeo)?.ZoomAll();
		}
	}
}
