/*
 * Carries out the document tree's commands: adding a foil to a story, moving foils, views, view
 * folders and apartments up or down, removing buildings, stories, apartments, foils and view
 * folders, and refreshing foil check boxes from the active view. Most move handlers shift the
 * UltraTree node and the matching model list entry by one position, so tree order and model order
 * stay aligned, then make the moved node active and selected. Adding and removing change the model
 * and then rebuild the document's node through UpdateDocumentNode. Populate raises
 * isPopulatingDocument while it sets foil check states, then calls UpdateCheckStates for each
 * top-level node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.ViewCategories;
using Brivelin.CyCore.ViewVisibilities;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Model;


using Infragistics.Win.UltraWinTree;

namespace Brivelin.DalbeNia
{
	/// <summary>
	/// This control allows displaying and managing hierarchical structure of viewer's nodes.
	/// </summary> 
	public partial class DocumentViewer : UserControl, ISupportInitialize
	{
		#region Commands

		#region New Foil

		/// <summary>
		/// Adds new foil to a story.
		/// </summary>
		/// <param name="node">A model node.</param>
		private void cmdNewFoilHandle(UltraTreeNode node)
		{
			// Only a story node reacts; any other tag leaves the tree and model unchanged.
			if (node.Tag is BStory)
			{
				var story = node.Tag as BStory;
				// The new foil's working plane is constructed from the story's current foil plane,
				// so it starts with the same placement.
				var plane = new WorkingPlane(story.CurrentFoil.WorkingPlane);

				var foil = new BFoilAEC(story.Document, story, ResourceHelper.GetString("strNewFoil"), plane);
				// Cancelling the dialog returns before anything is inserted into the document or
				// story.
				if (foil.ShowDialog() != DialogResult.OK)
					return;

				story.Document.Insert(foil, null, Document.UndoMode.Standard);

				story.AddFoil(foil);

                var bld = story.Parent as BBuilding;
                if (bld != null)
                {
                    // The story becomes its building's current story, so the new foil is on the
                    // story being edited.
                    bld.CurrentStory = story;
                }

                // Every view of the document switches its active foil to the new one.
                foreach (var view in story.Document.Views)
                    view.ViewMap.ActiveFoil = foil;

				UpdateDocumentNode(story.Document);
			}
		}

		#endregion

		#region Lower, Raise

		private void cmdLowerRaiseFoilModelHandle(UltraTreeNode node, bool raise)
		{
			var parent = node.Parent;
			// Only foils whose parent node holds a story can move; other parents are ignored.
			if (parent?.Tag is BStory)
			{
				if (raise)
				{
					// Raising moves toward index 0, e.g. a node at index 2 is removed and
					// reinserted at 1; the first node cannot rise.
					int index = parent.Nodes.IndexOf(node);
					if (index > 0)
					{
						parent.Nodes.RemoveAt(index);
						parent.Nodes.Insert(index - 1, node);

						parent.Nodes[index - 1].Selected = true;
						_documentTree.ActiveNode = parent.Nodes[index - 1];

						// Performs actions on CyAec objects
						var foils = ((BStory)parent.Tag).Foils.BaseObjectList;

						// The foil list is shifted with the same indexes as the tree, which relies
						// on the story's child nodes being in Foils.BaseObjectList order.
						foils.RemoveAt(index);
						foils.Insert(index - 1, node.Tag as BFoil);
					}
				}
				else
				{
					int index = parent.Nodes.IndexOf(node);
					// Lowering stops at the last child node.
					if (index < parent.Nodes.Count - 1)
					{
						parent.Nodes.RemoveAt(index);
						parent.Nodes.Insert(index + 1, node);

						parent.Nodes[index + 1].Selected = true;
						_documentTree.ActiveNode = parent.Nodes[index + 1];

						// Performs actions on CyAec objects
						var foils = ((BStory)parent.Tag).Foils.BaseObjectList;

						foils.RemoveAt(index);
						foils.Insert(index + 1, node.Tag as BFoil);
					}
				}
			}
		}

    private void cmdLowerRaiseFoilNameHandle(UltraTreeNode node, bool raise)
    {
      var parent = node.Parent;
      // The key is read before the tree is rebuilt, so the node can be found again afterwards.
      string key = node.Key;

      if (parent?.Tag is BStory)
      {
        // Sorts foils
        var story = (BStory)parent.Tag;

        // All foils of the story are sorted by name, ignoring case: ascending when raise is true,
        // descending otherwise, e.g. "B","a","C" becomes "a","B","C" or "C","B","a".
        story.Foils.BaseObjectList.Sort(raise ?
          Comparer<BFoil>.Create((a, b) => string.Compare(a.FoilName, b.FoilName, StringComparison.OrdinalIgnoreCase)) :
          Comparer<BFoil>.Create((a, b) => - string.Compare(a.FoilName, b.FoilName, StringComparison.OrdinalIgnoreCase)));

        UpdateDocumentNode(story.Document);

        var sel = _documentTree.GetNodeByKey(key);
        _documentTree.ActiveNode = sel;
        sel.Selected = true;
      }
    }

		private void cmdLowerRaiseViewModelHandle(UltraTreeNode node, bool raise)
		{
			var view = node.Tag as IView;
			if (view != null)
			{
				var doc = view.Document;
				var parent = node.Parent;
				// Views directly under the view list share their parent with folder nodes, which
				// are counted as leading the child list.
				if (parent.Tag is ViewCollList)
				{
					//Counts folders
					int folderCount = node.Parent.Nodes.Cast<UltraTreeNode>().Count(x => x.Tag is ViewCategory);
					// With 2 folders, views sit at indexes 2, 3, 4; a view at 3 can rise to 2,
					// while one at 2 stays after the folders.
					int currIndex = node.Parent.Nodes.IndexOf(node);

					if (raise && currIndex > folderCount)
					{
						//Updates the tree
						parent.Nodes.RemoveAt(currIndex);
						parent.Nodes.Insert(currIndex - 1, node);

						parent.Nodes[currIndex - 1].Selected = true;
						_documentTree.ActiveNode = parent.Nodes[currIndex - 1];

						int indexDocView = -1;
						int indexDocViewAfter = -1;

						// Updates the documents
						for (int i = 0; i < doc.DocumentGroup.BaseObjectList.Count; i++)
						{
							if (doc.DocumentGroup.BaseObjectList[i] is BView)
							{
								if (((BView)doc.DocumentGroup.BaseObjectList[i]).View.ViewGuid == view.ViewGuid)
								{
									indexDocView = i;
								}
								var viewAfter = node.Parent.Nodes[currIndex - 1].Tag as IView;
								if (viewAfter != null && ((BView)doc.DocumentGroup.BaseObjectList[i]).View.ViewGuid == viewAfter.ViewGuid)
								{
									indexDocViewAfter = i - 1;
								}
							}
						}
						
						// When the view is the group's first entry, i - 1 gives -1 and the group
						// order is left unchanged.
						if (indexDocView > -1 && indexDocViewAfter > -1)
						{
							var temp = doc.DocumentGroup.BaseObjectList[indexDocView];

							doc.DocumentGroup.BaseObjectList.Remove(temp);
							// E.g. the view at group index 5 is removed and inserted at 4, before
							// the entry that preceded it.
							doc.DocumentGroup.BaseObjectList.Insert(indexDocViewAfter, temp);
						}

						// Updates the views
						int indexView = doc.Views.IndexOf(view),
							indexViewAfter = doc.Views.IndexOf(node.Parent.Nodes[currIndex].Tag as IView);

						// The node now at currIndex is the former previous neighbour; the view is
						// inserted at that neighbour's index in doc.Views.
						var tmp = doc.Views[indexView];

						doc.Views.Remove(tmp);
						doc.Views.Insert(indexViewAfter, tmp);
					}

					// Lowering is allowed up to the last child node.
					if (!raise && currIndex < node.Parent.Nodes.Count - 1)
					{
						// Updates tree
						parent.Nodes.RemoveAt(currIndex);
						parent.Nodes.Insert(currIndex + 1, node);

						parent.Nodes[currIndex + 1].Selected = true;
						_documentTree.ActiveNode = parent.Nodes[currIndex + 1];

						int indexDocView = -1;
						int indexDocViewAfter = -1;

						// Updates the documents
						for (int i = 0; i < doc.DocumentGroup.BaseObjectList.Count; i++)
						{
							if (doc.DocumentGroup.BaseObjectList[i] is BView)
							{
								if (((BView)doc.DocumentGroup.BaseObjectList[i]).View.ViewGuid == view.ViewGuid)
								{
									indexDocView = i;
								}
								// As in raising, Nodes[currIndex + 1] is now the moved node, so
								// indexDocViewAfter is the view's own group index plus one.
								var viewAfter = node.Parent.Nodes[currIndex + 1].Tag as IView;
								if (viewAfter != null && ((BView)doc.DocumentGroup.BaseObjectList[i]).View.ViewGuid == viewAfter.ViewGuid)
								{
									indexDocViewAfter = i + 1;
								}
							}
						}


						if (indexDocView > -1 && indexDocViewAfter > -1)
						{
							// Lowering takes the entry just after the view and reinserts it at the
							// view's index, e.g. entries 3 and 4 swap.
							var temp = doc.DocumentGroup.BaseObjectList[indexDocViewAfter];

							doc.DocumentGroup.BaseObjectList.Remove(temp);
							doc.DocumentGroup.BaseObjectList.Insert(indexDocView, temp);
						}

						// Updata Views
						int indexView = doc.Views.IndexOf(view),
							indexViewAfter = doc.Views.IndexOf(node.Parent.Nodes[currIndex].Tag as IView);

						// The view that now sits at currIndex, the former next neighbour, is moved
						// into the view's old place in doc.Views, pushing the view one later.
						var tmp = doc.Views[indexViewAfter];

						doc.Views.Remove(tmp);
						doc.Views.Insert(indexView, tmp);

					}
				}
				else
				{
					//Working with view model
					var viewCategory = doc.ViewCategories.Find(vc => vc.CategoryGuid == ((ViewCategory)parent.Tag).CategoryGuid);
					// Inside a folder, order is kept in the category's ViewGuidList, looked up in
					// doc.ViewCategories by CategoryGuid rather than through the node's tag.
					var currIndex = node.Parent.Nodes.IndexOf(node);

					if (raise && currIndex > 0)
					{
						var guidToMove = viewCategory.ViewGuidList.IndexOf(view.ViewGuid);
						var viewAfter = node.Parent.Nodes[currIndex - 1].Tag as IView;

						// The tree changes only when the neighbouring node holds a view; otherwise
						// nothing moves.
						if (viewAfter != null)
						{
							//viewAfter part
							var guidAfter = viewCategory.ViewGuidList.IndexOf(viewAfter.ViewGuid);

							//Updates the document
							var vt = viewCategory.ViewGuidList[guidToMove];

							viewCategory.ViewGuidList.Remove(vt);
							// The moved guid takes the neighbour's list position, pushing the
							// neighbour one later.
							viewCategory.ViewGuidList.Insert(guidAfter, vt);

							//Updates the tree
							parent.Nodes.RemoveAt(currIndex);
							parent.Nodes.Insert(currIndex - 1, node);

							parent.Nodes[currIndex - 1].Selected = true;
							_documentTree.ActiveNode = parent.Nodes[currIndex - 1];
						}
					}

					if (!raise && currIndex < node.Parent.Nodes.Count - 1)
					{
						var guidToMove = viewCategory.ViewGuidList.IndexOf(view.ViewGuid);
						var viewBefore = node.Parent.Nodes[currIndex + 1].Tag as IView;

						if (viewBefore != null)
						{
							//viewAfter part
							var guidBefore = viewCategory.ViewGuidList.IndexOf(viewBefore.ViewGuid);

							//Updates the collection (Document)
							var vt = viewCategory.ViewGuidList[guidBefore];

							viewCategory.ViewGuidList.Remove(vt);
							// For lowering, the neighbour's guid is reinserted at the view's
							// position, which pushes the view one later.
							viewCategory.ViewGuidList.Insert(guidToMove, vt);

							//Updates the tree
							parent.Nodes.RemoveAt(currIndex);
							parent.Nodes.Insert(currIndex + 1, node);

							parent.Nodes[currIndex + 1].Selected = true;
							_documentTree.ActiveNode = parent.Nodes[currIndex + 1];
						}
					}
				}
			}
		}

		private void cmdLowerRaiseViewFolderModelHandle(UltraTreeNode node, bool raise)
		{
 			// The document is the grandparent of a folder node; if it is not a Document nothing
 			// moves.
 			var doc = node.Parent.Parent.Tag as Document;
			if (doc == null) 
				return;

			var folder = node.Tag as ViewCategory;
			var parent = node.Parent;

			int folderCount = parent.Nodes.Cast<UltraTreeNode>().Count(x => x.Tag is ViewCategory);

			int index = parent.Nodes.IndexOf(node);

			if (raise && index > 0)
			{
				int catIndex = doc.ViewCategories.IndexOf(folder);
				doc.ViewCategories.RemoveAt(catIndex);
				doc.ViewCategories.Insert(catIndex - 1, folder);

				parent.Nodes.RemoveAt(index);
				parent.Nodes.Insert(index - 1, node);

				_documentTree.ActiveNode = parent.Nodes[index - 1];
				parent.Nodes[index - 1].Selected = true;
			}

			// Folders lead the child list, so lowering stops at folderCount - 1 and a folder never
			// passes a view.
			if (!raise && index < folderCount - 1)
			{
				// ViewCategories is shifted by one from the folder's own index, which assumes the
				// folder nodes follow ViewCategories order.
				int catIndex = doc.ViewCategories.IndexOf(folder);
				doc.ViewCategories.RemoveAt(catIndex);
				doc.ViewCategories.Insert(catIndex + 1, folder);

				parent.Nodes.RemoveAt(index);
				parent.Nodes.Insert(index + 1, node);

				_documentTree.ActiveNode = parent.Nodes[index + 1];
				parent.Nodes[index + 1].Selected = true;
			}
		}

		#endregion

		#region LOD

		private void cmdLowerRaiseApartmentModelHandle(UltraTreeNode node, bool raise)
		{
			var apartment = node.Tag as BApartment;
			if (apartment != null)
			{
				var parent = node.Parent;
				// Only apartments under an ApartmentList node move.
				var apartmentList = parent.Tag as ApartmentList;
				if (apartmentList != null)
				{
					int index = parent.Nodes.IndexOf(node);

					if (raise && index > 0)
					{
						//Updates document
						int indexListApartment = apartmentList.IndexOf(apartment);
						apartmentList.RemoveAt(indexListApartment);
						apartmentList.Insert(indexListApartment - 1, apartment);

						//Updates tree
						parent.Nodes.RemoveAt(index);
						parent.Nodes.Insert(index - 1, node);

						_documentTree.ActiveNode = parent.Nodes[index - 1];
						parent.Nodes[index - 1].Selected = true;

					}
					if (!raise && index < parent.Nodes.Count - 1)
					{
						//Updates document
						int indexListApartment = apartmentList.IndexOf(apartment);
						apartmentList.RemoveAt(indexListApartment);
						apartmentList.Insert(indexListApartment + 1, apartment);

						//Updates tree
						parent.Nodes.RemoveAt(index);
						parent.Nodes.Insert(index + 1, node);

						_documentTree.ActiveNode = parent.Nodes[index + 1];
						parent.Nodes[index + 1].Selected = true;
					}
				}
			}
		}

		#endregion
		#endregion

		/// <summary>
		/// True when at least one foil of the story is shown, that is not excluded from the view's visibilities.
		/// </summary>
		private bool checkIfFoilsAreSelected(ViewMan viewMan, BStory story)
		{
			return story.Foils.BaseObjectList.OfType<BFoil>().Any(foil => !viewMan.ViewVisibilities.ExcludedFoils.Contains(foil));
		}

		// Checks if any foil of the building's stories is excluded from the view.
		private bool checkIfFoilsAreSelected(ViewMan viewMan, BBuilding building)
        {
			// True when any story of the building has at least one foil not excluded from the
			// view.
			return building.Stories.Cast<BStory>().Any(story => checkIfFoilsAreSelected(viewMan, story));
		}

        #region Public Methods

        /// <summary>
        /// Command Remove.
        /// </summary>
        /// <param name="node">A model node.</param>
        private void cmdRemovePublic(UltraTreeNode node)
		{
			if (node.Tag is BBuilding)
			{
				var bld = node.Tag as BBuilding;
				var env = bld.Parent as BEnvironment;

				if (env == null)
					return;

				// The tree node is removed before the building is removed from the environment
				// with standard undo.
				node.Parent.Nodes.Remove(node);

				env.RemoveBuilding(bld, Document.UndoMode.Standard);
				UpdateDocumentNode(env.Document);
			}
			else if (node.Tag is BStory)
			{
				var story = node.Tag as BStory;
				var bld = story.Parent as BBuilding;
				if (bld == null)
					return;

				node.Parent.Nodes.Remove(node);

				// The story leaves its building and then the document before the tree is rebuilt.
				bld.RemoveStory(story, false);

				bld.Document.Remove(story);

				UpdateDocumentNode(bld.Document);

				var env = bld.Parent as BEnvironment;
				// Terrain is rebuilt only when a terrain object exists.
				if (env?.Terrain.TerrainObject == null)
					return;

				double top = story.Level + story.Height;
				// A story spanning the terrain top level triggers the rebuild, e.g. level 0,
				// height 3, top level 1.5: 0 < 1.5 and 3 >= 1.5.
				if (story.Level < env.Terrain.TopLevel && top >= env.Terrain.TopLevel)
					env.Terrain.TerrainObject.Rebuild(false);

			}
			else if (node.Tag is BApartment)
			{
				var apartment = node.Tag as BApartment;
				var bld = apartment.Parent as BBuilding;

				if (bld == null)
					return;


				// Rooms are collected into a separate list first so removing them does not disturb
				// the index loop over apartment.Props.Rooms.
				var rooms = new RoomList();

				for (int i = 0; i < apartment.Props.Rooms.Count; i++)
				{
					var room = apartment.Props.Rooms[i];

					// Each room's link to the apartment is cleared before the room leaves the
					// apartment's room list.
					room.Props.Apartment = null;

					rooms.Add(room);
				}

				foreach (var room in rooms)
				{
					apartment.Props.Rooms.Remove(room);
					// A changed event is raised for each room after its removal.
					room.FireChangedEvent(false);
				}


				bld.Apartments.Remove(apartment);
				node.Parent.Nodes.Remove(node);

				UpdateDocumentNode(bld.Document);
				
			}
			else if (((node.Tag is BFoil) || node.Tag is BFoilAEC))
			{
				// BFoilAEC tags also enter this branch; a tag that is not a BFoil returns here.
				var foil = node.Tag as BFoil;
				if (foil == null)
					return;

				var parent = node.Parent;
				// The last remaining foil of a story cannot be removed.
				if (parent.Nodes.Count == 1)
					return;
				var story = parent.Tag as BStory;
				
				if (story == null)
					return;

				parent.Nodes.Remove(node); // remove the foil node
				story.RemoveFoil(foil, false, Document.UndoMode.Standard);
				story.Document.Remove(foil);

				UpdateDocumentNode(story.Document);
				
			}

			else
			if (node.Tag is ViewCategory)  // a view folder
			{
				var folder = node.Tag as ViewCategory;
				var doc = node.Parent.Parent.Tag as Document;
				if (doc != null)
				{
					// After the folder leaves ViewCategories the document node is rebuilt, and its
					// check states are refreshed with no view manager.
					doc.ViewCategories.Remove(folder);
					UpdateDocumentNode(doc);
					var documentNode = FindDocumentNode(doc);

					UpdateCheckStates(null, documentNode);
				}
			}
		}

		private void Populate(Document document)
		{
			// Nothing is done while a visibility update is in progress.
			if (isUpdatingVisiblity)
				return;

			if (document == null)
				return;

			isPopulatingDocument = true;

			var viewMap = Brivelin.CyCore.Application.ActiveViewMap;
			if (viewMap == null)
				return;

			var viewMan = viewMap.ViewMan;

			foreach (var node in _documentTree.Nodes)
			{
				if (node.Tag is Document)
				{
					foreach (var bnode in node.Nodes)
					{
						if (bnode.Tag is BBuilding)
						{
							foreach (var story in bnode.Nodes)
							{
								if(story.Tag is BStory)
								{ 
									foreach (var foil in story.Nodes)
									{
										var item = foil.Tag as BFoil;
										if (item != null)
										{
											// Each foil node starts checked and is unchecked only
											// when the active view excludes that foil.
											foil.CheckedState = CheckState.Checked;
											if (viewMan.ViewVisibilities.ExcludedFoils.Contains(item))
											{
												foil.CheckedState = CheckState.Unchecked;
											}
										}
									}
								}
							}
						}
					}
				}

				// Check states are updated for every top-level node, whether or not it holds a
				// document.
				UpdateCheckStates(viewMan, node);
			}

			isPopulatingDocument = false;
		}

		#endregion

	}
}
