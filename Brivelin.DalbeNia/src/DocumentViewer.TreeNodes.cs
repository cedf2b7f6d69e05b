/*
 * Builds and refreshes a tree of documents. Each document node holds its buildings with their
 * stories and foils, an apartments group, the shell or terrain foil tree, and a views node grouped
 * by view category. Each node key is the document guid followed by the object's guid. The
 * building, story and apartment inserts replace an existing key at the same index.
 * UpdateDocumentNode clears and refills one document node between BeginUpdate and EndUpdate, with
 * isPopulatingDocument set during the rebuild. Static helpers read and write foil exclusion in a
 * ViewMan's ViewVisibilities, find nodes and activate buildings, stories and foils.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Brivelin.CyCore;
using Brivelin.CyUtil;
using Brivelin.CyAEC;
using Brivelin.CyCore.ViewCategories;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore.Collections;
using Brivelin.DalbeNia.Resources;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.DalbeNia
{
	public partial class DocumentViewer : System.Windows.Forms.UserControl, ISupportInitialize
	{
		/// <summary>
		/// Adds a checkbox node for one view category under parentNode and puts its views beneath
		/// it. A node is added only when documentNode.Tag is a Document. If Add throws, the error
		/// is logged and the method returns with nothing added.
		/// </summary>
		private void InsertViewCategoryNode( UltraTreeNode documentNode, UltraTreeNode parentNode, ViewCategory category )
		{
			string foil = category.ViewCategoryGuid.ToString(  );

			Document cmBDoc = documentNode.Tag as Document;

			if ( cmBDoc is not null )
				foil = cmBDoc.DocumentGuid + foil;

			UltraTreeNode child = null;

			try
			{
				if ( cmBDoc is not null )
				{
					child = parentNode.Nodes.Add( foil, category.ViewCategoryName );
				}
			}
			catch ( Exception ex )
			{
				Logging.Log( null, "InsertViewCategoryNode", ex, LoggingType.Exception );
				return;
			}

			if ( child is not null )
			{
				child.Override.LabelEdit = DefaultableBoolean.True;
				child.Override.NodeStyle = NodeStyle.CheckBox;

				child.Tag = category;
				child.LeftImages.Add( ResourceHelper.LoadBitmap( "Folder_16x16" ) );
				child.Expanded = true;

				if ( category.ViewGuidList.Count > 0 )
				{
					// Both flags are set together on the first view whose form is visible, so one
					// visible view is enough to check the category.
					bool anyVisible = false;
					bool isVisibleChild = false;

					foreach ( Guid viewGuid in category.ViewGuidList )
					{
						// cmBDoc is non-null here, because child can only be non-null when cmBDoc
						// was a Document.
						IView view = cmBDoc.Views.GetByKey( viewGuid );

						if ( view is not null )
						{
							if ( view.ViewMap.ViewForm.Visible && !isVisibleChild )
							{
								anyVisible = true;
								isVisibleChild = true;
							}

							InsertViewNode( documentNode, child, view );
						}
					}

					// When the category has views but none of their forms is visible, CheckedState
					// is not assigned.
					if ( anyVisible )
					{
						child.CheckedState = CheckState.Checked;
					}
				}
				else
				{
					// A category with no views always starts unchecked.
					child.CheckedState = CheckState.Unchecked;
				}
			}
		}

		/// <summary>
		/// Adds a checkbox node for a foil and then calls itself for each nested foil, so the whole
		/// foil hierarchy is mirrored beneath parentNode.
		/// </summary>
		private static void
		InsertFoilNode(
				UltraTreeNode documentNode,
				UltraTreeNode parentNode,
				BFoil foilObject
		)
		{
			string foil = foilObject.ObjectGuid.ToString(  );

			if ( documentNode.Tag is Document document )
			{
				foil = document.DocumentGuid + foil;
			}

			// Any exception in this block ends the insert of this foil without logging, and nodes
			// added so far stay in the tree.
			try
			{
				var child = parentNode.Nodes.Add( foil, foilObject.Name );

				SetupNode(
						child, true,
						ResourceHelper.LoadBitmap( "imgFoil16" ),
						foilObject, DefaultableBoolean.True
				);

				child.CheckedState = CheckState.Checked;

				// Disable IRestrictedFoils
				if ( foilObject is IRestrictedFoil restrictedFoil &&
					 Application.ActiveView?.ViewMap is not null )
				{
					// The node is enabled only if the active view's ViewMan type is in
					// AllowedViewMans. With no active view map, the node keeps its default enabled
					// state.
					child.Enabled = restrictedFoil.AllowedViewMans.Contains(
							Application.ActiveView.ViewMap.ViewMan.GetType(  )
					);
				}

				// With a null ViewMan, IsFoilVisible uses the active view map. It returns false
				// when no view map is active, or when this foil and all its descendant foils are
				// excluded.
				if ( !IsFoilVisible( null, foilObject ) )
				{
					child.CheckedState = CheckState.Unchecked;
				}

				// Only BFoil items recurse; other objects in BaseObjectList get no node.
				foreach ( IBaseObject item in foilObject.BaseObjectList )
				{
					if ( item is BFoil foil2 )
					{
						InsertFoilNode( documentNode, child, foil2 );
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Replaces an existing node with the same key at its old index, so order is kept on
		/// refresh. The old node's children are dropped with it.
		/// </summary>
		private void InsertApartmentNode( UltraTreeNode documentNode, UltraTreeNode parentNode, BApartment apartment )
		{
			string s = apartment.ObjectGuid.ToString(  );

			if ( documentNode.Tag is Document document )
			{
				s = document.DocumentGuid + s;
			}

			UltraTreeNode child;

			int index = parentNode.Nodes.IndexOf( s );

			if ( index >= 0 )
			{
				parentNode.Nodes.RemoveAt( index );
				child = parentNode.Nodes.Insert( index, s, apartment.Props.ObjectName );
			}
			else
			{
				child = parentNode.Nodes.Add( s, apartment.Props.ObjectName );
			}

			SetupNode( child, true,
				ResourceHelper.LoadBitmap( "Apartment_16x16.bmp"),
				apartment, DefaultableBoolean.True );
		}

		/// <summary>
		/// Same replace-or-add step as for apartments, then adds each of the story's foils beneath
		/// the story node.
		/// </summary>
		private void InsertStoryNode( UltraTreeNode documentNode, UltraTreeNode parentNode, BStory story )
		{
			string s = story.ObjectGuid.ToString(  );

			if ( documentNode.Tag is Document document )
			{
				s = document.DocumentGuid + s;
			}

			UltraTreeNode child;

			int index = parentNode.Nodes.IndexOf( s );

			if ( index >= 0 )
			{
				parentNode.Nodes.RemoveAt( index );
				child = parentNode.Nodes.Insert( index, s, story.Props.ObjectName);
			}
			else
			{
				child = parentNode.Nodes.Add( s, story.Props.ObjectName );
			}

			SetupNode( child, true, ResourceHelper.LoadBitmap( "Story_16x16.bmp" ), story,
				DefaultableBoolean.True );

			foreach ( BFoil foil in story.Foils.BaseObjectList )
			{
				// Null entries in the foil list are skipped.
				if ( foil is not null )
				{
					InsertFoilNode( documentNode, child, foil );
				}
			}
		}

		/// <summary>
		/// Building nodes go directly under documentNode and hold one child per story. When the
		/// building has apartments, an apartments group node is added as well.
		/// </summary>
		private void
		InsertBuildingNode(
				UltraTreeNode documentNode,
				BBuilding building
		)
		{
			string s = building.ObjectGuid.ToString(  );

			Document document = documentNode.Tag as Document;

			if ( document is not null )
			{
				s = document.DocumentGuid + s;
			}

			UltraTreeNode child;

			int index = documentNode.Nodes.IndexOf( s );

			if ( index >= 0 )
			{
				documentNode.Nodes.RemoveAt( index );
				child = documentNode.Nodes.Insert( index, s, building.Props.ObjectName );
			}
			else
			{
				child = documentNode.Nodes.Add( s, building.Props.ObjectName );
			}

			SetupNode( child, true,
				ResourceHelper.LoadBitmap( "Building_16x16.bmp" ), building,
				DefaultableBoolean.True
			);

			foreach ( BStory item in building.Stories )
			{
				InsertStoryNode( documentNode, child, item );
			}

			if ( building.Apartments.Count > 0 )
			{
				// The apartments group gets a fresh random guid as its key, so its key differs on
				// every rebuild. It is found through its Tag, the Apartments collection.
				s = Guid.NewGuid(  ).ToString(  );

				if ( document is not null )
				{
					s = document.DocumentGuid + s;
				}

				UltraTreeNode apt_tree = child.Nodes.Add( s, Strings.strApartments );

				apt_tree.Override.LabelEdit = DefaultableBoolean.True;

				apt_tree.Tag = building.Apartments;

				foreach ( BApartment apartment in building.Apartments )
				{
					InsertApartmentNode( documentNode, apt_tree, apartment );
				}
			}
		}

		/// <summary>
		/// Passes a null node, so the overload looks up the document's node itself.
		/// </summary>
		private void UpdateDocumentNode( Document doc )
		{
			UpdateDocumentNode( doc, null );
		}

		/// <summary>
		/// Rebuilds a document's subtree in this order: buildings, terrain or shell layers, then
		/// views. Categories come first, then views that belong to no category. The flag isPopulatingDocument is held
		/// true for the whole rebuild and cleared before EndUpdate.
		/// </summary>
		private void UpdateDocumentNode( Document doc, UltraTreeNode documentNode )
		{
			// No rebuild happens while isUpdatingVisiblity is set, or when the node or environment
			// cannot be found.
			if ( isUpdatingVisiblity || doc is null )
				return;

			if ( documentNode is null )
				documentNode = FindDocumentNode( doc );

			if ( documentNode is null )
				return;

			BEnvironment env = AECManager.GetEnvironment( doc );

			if ( env is null )
				return;

			_documentTree.BeginUpdate(  );
			// The subtree is cleared first, so every insert below runs against an empty
			// documentNode.
			documentNode.Nodes.Clear(  );

			isPopulatingDocument = true;

			foreach ( var node in env.Buildings )
			{
				InsertBuildingNode( documentNode, node );
			}

			if ( doc.FoilShell is not null )
			{
				InsertFoilNode( documentNode, documentNode, doc.FoilShell );
			}
			else
			{
				InsertFoilNode( documentNode, documentNode, env.Terrain.Foil );
			}

			documentNode.Expanded = true;

			// This key format, document guid plus ", Views", is the one FindViewsNode searches
			// for.
			UltraTreeNode viewsNode = documentNode.Nodes.Add( doc.DocumentGuid.ToString(  ) + ", Views",
				ResourceHelper.GetString( "strViews" ) );

			viewsNode.Tag = doc.Views;

			foreach ( var c in doc.ViewCategories )
			{
				if ( c.ViewGuidList is null )
					continue;

				// Iterating a ToArray snapshot allows removal from ViewGuidList inside the loop.
				// It prunes guids whose view no longer exists in doc.Views.
				foreach ( var g in c.ViewGuidList.ToArray(  ) )
				{
					if ( doc.Views.GetByKey( g ) is null )
					{
						c.ViewGuidList.Remove( g );
					}
				}
			}

			// Collects every guid that belongs to a category. For example, with views A, B and C
			// and one category holding A, A is placed under the category, and B and C go directly
			// under the views node.
			List<Guid> g_list = new(  );

			foreach ( var c in doc.ViewCategories )
			{
				if ( c.ViewGuidList is null )
					continue;

				c.ViewGuidList.ForEach( g_list.Add );

				InsertViewCategoryNode( documentNode, viewsNode, c );
			}

			foreach ( var v in doc.Views )
			{
				if ( !g_list.Contains( v.ViewGuid ) )
				{
					InsertViewNode( documentNode, viewsNode, v );
				}
			}

			viewsNode.Expanded = true;

			// These run after the whole subtree exists, because they walk the nodes just created.
			UpdateCheckStates( null, documentNode );
			ExpandActiveFoilNodes( doc, documentNode );
			HighlightActiveItems( null, documentNode );

			isPopulatingDocument = false;
			_documentTree.EndUpdate( true );
		}

		/// <summary>
		/// Add document to view
		/// </summary>
		/// <param name="doc">Document to add</param>
		private void AddDocument( Document doc )
		{
			// The nested rebuild clears isPopulatingDocument when it finishes. UpdatePanel
			// therefore runs with the flag false unless the rebuild returned early.
			isPopulatingDocument = true;

			UltraTreeNode mainTree = _documentTree.Nodes.Add(
				doc.DocumentGuid.ToString(  ),
				doc.DocumentName
			);

			mainTree.Override.LabelEdit = DefaultableBoolean.True;
			mainTree.Tag = doc;

			UpdateDocumentNode( doc );

			UpdatePanel(  );

			isPopulatingDocument = false;
		}

		private void RemoveDocument( Document document )
		{
			UltraTreeNode node = FindDocumentNode( document );

			if ( node is null )
				return;

			_documentTree.Nodes.Remove( node );
		}

		private void ReloadDocuments()
		{
			// The tree is left as it is when there is no active view or active foil.
			if ( Application.ActiveView is null ||
				 Application.ActiveView.ActiveFoil is null )
			{
				return;
			}

			_documentTree.Nodes.Clear(  );

			// Hides every toolbar except the one keyed "Actions".
			foreach ( UltraToolbar toolbar in _documentToolbarsManager.Toolbars )
			{
				if ( toolbar.Key != "Actions" )
				{
					toolbar.Visible = false;
				}
			}

			foreach ( Document document in Application.DocList )
			{
				AddDocument( document );
			}
		}

		private static UltraTreeNode FindNode( UltraTreeNode parent, BaseObject obj )
		{
			return FindNode( parent, obj, false );
		}

		/// <summary>
		/// Compares Tags by reference. When recursive, it searches depth-first, going through a
		/// child's descendants before the next sibling.
		/// </summary>
		private static
		UltraTreeNode
		FindNode(
				UltraTreeNode parent,
				BaseObject obj,
				bool recursive
		)
		{
			// A node with no children returns null before its own Tag is checked. In a recursive
			// search, a matching leaf is still found by its parent's loop.
			if ( parent.Nodes is null || parent.Nodes.Count is 0 )
				return null;

			if ( parent.Tag == obj )
				return parent;

			foreach ( UltraTreeNode node in parent.Nodes )
			{
				if ( node.Tag == obj )
				{
					return node;
				}

				if ( recursive )
				{
					UltraTreeNode n = FindNode( node, obj, true );

					if ( n is not null )
						return n;
				}
			}

			return null;
		}

		private static
		UltraTreeNode
		FindViewsNode(
				UltraTreeNode documentNode,
				Document doc
		)
		{
			if ( documentNode is null || doc is null )
				return null;

			string key = doc.DocumentGuid + ", Views";

			foreach ( UltraTreeNode node in documentNode.Nodes )
			{
				if ( node.Key == key )
				{
					return node;
				}
			}

			return null;
		}

		/// <summary>
		/// A foil counts as visible when it is absent from ExcludedFoils. The Contains checks keep
		/// the list free of duplicates.
		/// </summary>
		private static void
		SetFoilVisibility(
				BFoil foil,
				ViewMan vm,
				bool value
		)
		{
			if ( value )
			{
				if ( vm.ViewVisibilities.ExcludedFoils.Contains( foil ) )
				{
					vm.ViewVisibilities.ExcludedFoils.Remove( foil );
				}
			}
			else
			{
				if ( !vm.ViewVisibilities.ExcludedFoils.Contains( foil ) )
				{
					vm.ViewVisibilities.ExcludedFoils.Add( foil );
				}
			}
		}

		private static bool
		IsFoilVisible( ViewMan vm, BFoil foil )
		{
			ViewMan viewMan = vm;

			if ( viewMan is null )
			{
				IViewMap activeViewMap = Application.ActiveViewMap;

				if ( activeViewMap is null )
					return false;

				viewMan = activeViewMap.ViewMan;
			}

			// A foil counts as visible if it is not excluded or if any descendant foil is not
			// excluded. For example, an excluded parent with one non-excluded child returns true.
			return !viewMan.ViewVisibilities.ExcludedFoils.Contains( foil ) ||
				   AnyChildFoilVisible( foil.BaseObjectList, viewMan );
		}

		private static
		bool
		AnyChildFoilVisible(
				BaseObjectCollList foil_list,
				ViewMan vm
		)
		{
			// OfType skips non-foil objects, and the recursion reaches foils at any depth.
			foreach ( BFoil child_foil in foil_list.OfType<BFoil>(  ) )
			{
				if ( !vm.ViewVisibilities.ExcludedFoils.Contains( child_foil ) ||
					 AnyChildFoilVisible( child_foil.BaseObjectList, vm ) )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Foil, story and building nodes all resolve to a building, then to the map of that
		/// document's first view. A building Tag is checked last among them, so it wins. View nodes
		/// return their own map.
		/// </summary>
		private static IViewMap GetViewMapForNode( UltraTreeNode node )
		{
			BBuilding building = null;

			if ( node.Tag is BFoil foil )
			{
				BStory s = AECManager.GetStoryFromFoil( foil.Document, foil );

				if ( s is not null )
				{
					building = s.Building;
				}
			}

			if ( node.Tag is BStory story )
			{
				building = story.Building;
			}

			if ( node.Tag is BBuilding building1 )
			{
				building = building1;
			}

			if ( building is not null )
			{
				return building.Document.Views[ 0 ].ViewMap;
			}

			if ( node.Tag is IView ivw )
			{
				return ivw.ViewMap;
			}

			return null;
		}

		private static
		BBuilding
		GetCurrentBuilding(
				BEnvironment env
		)
		{
			// Prefers the building of the active view's active foil, through its story. Otherwise
			// it returns the environment's CurrentBuilding.
			IView view = Application.ActiveView;

			if ( view is not null )
			{
				BFoil foil = view.ActiveFoil;

				if ( foil is not null )
				{
					BStory story = AECManager.GetStoryFromFoil( foil.Document, foil );

					if ( story is not null )
					{
						return story.Building;
					}
				}
			}

			return env.CurrentBuilding;
		}

		private static BStory GetCurrentStory(  )
		{
			// Returns null when there is no active view or active foil, or when the foil lies on
			// no story.
			IView view = Application.ActiveView;

			if ( view is not null )
			{
				BFoil foil = view.ActiveFoil;

				if ( foil is not null )
				{
					return AECManager.GetStoryFromFoil( foil.Document, foil );
				}
			}

			return null;
		}

		private void ActivateFoil( BFoil foil )
		{
			if ( foil is null )
				return;

			// The finally block clears isPopulatingDocument even if SetActive throws.
			try
			{
				isPopulatingDocument = true;
				foil.SetActive(  );
			}
			finally
			{
				isPopulatingDocument = false;
			}
		}

		/// <summary>
		/// Makes the building current. It picks a story from the active foil, or else the first
		/// story, and points the active view map at that story's current foil.
		/// </summary>
		private void ActivateBuilding( BBuilding building )
		{
			if ( building is null )
				return;

			BEnvironment env = AECManager.GetEnvironment( building.Document );

			if ( env is null )
				return;

			IView view = Application.ActiveView;

			env.CurrentBuilding = building;

			if ( building.CurrentStory is null )
			{
				if ( view is not null )
				{
					building.CurrentStory = AECManager.GetStoryFromFoil(
							building.Document, view.ActiveFoil
					);
				}
				if ( building.CurrentStory is null && building.Stories.Count > 0 )
				{
					building.CurrentStory = building.Stories[ 0 ];
				}
			}

			if ( view is not null && building.CurrentStory is not null )
			{
				view.ViewMap.ActiveFoil = building.CurrentStory.CurrentFoil;
			}

			// env.CurrentBuilding was assigned above, so only a different active document leads to
			// ActivateView here.
			if ( Application.ActiveDocument != building.Document ||
				 env.CurrentBuilding != building )
			{
				Application.ActivateView( building.Document.Views[ 0 ] );
			}
		}

		/// <summary>
		/// Requires the story's parent to be a building and the building's parent to be an
		/// environment; otherwise it does nothing. It switches view first when the story belongs to
		/// another document.
		/// </summary>
		private static void ActivateStory( BStory story, bool recursive )
		{
			if ( story is null )
				return;

			BBuilding building = story.Parent as BBuilding;

			if ( building is null )
				return;

			BEnvironment env = building.Parent as BEnvironment;

			if ( env is null )
				return;

			if ( Application.ActiveDocument != story.Document )
			{
				Application.ActivateView( story.CurrentFoil.Document.Views[ 0 ] );
			}

			building.CurrentStory = story;
			env.CurrentBuilding = building;
			Application.ActiveViewMap.ActiveFoil = story.CurrentFoil;
		}

		private static void DisableNode( UltraTreeNode node )
		{
			node.Enabled = false;
		}

		/// <summary>
		/// When highlighted, the node gets _selectionForeColor and a collapsed building or story
		/// node is expanded. Otherwise its ForeColor is set from _selectionBackColor.
		/// </summary>
		private static void EnableNode( UltraTreeNode node, bool highlight )
		{
			node.Enabled = true;

			if ( highlight )
			{
				node.Override.NodeAppearance.ForeColor = _selectionForeColor;

				if ( !node.Expanded && node.Tag is BBuilding or BStory )
				{
					node.ExpandAll(  );
				}
			}
			else
			{
				node.Override.NodeAppearance.ForeColor = _selectionBackColor;
			}
		}

		/// <summary>
		/// Takes the active foil from the active view, or else from the current building's current
		/// story. It then expands the building and story nodes that directly contain that foil.
		/// </summary>
		private static void ExpandActiveFoilNodes( Document doc, UltraTreeNode documentNode )
		{
			BEnvironment env = AECManager.GetEnvironment( doc );

			if ( env is null )
				return;

			BFoil active_foil = null;
			IView view = Application.ActiveView;

			if ( view is not null )
			{
				active_foil = view.ActiveFoil;
			}
			else if ( env.CurrentBuilding is not null &&
					  env.CurrentBuilding.CurrentStory is not null )
			{
				active_foil = env.CurrentBuilding.CurrentStory.CurrentFoil;
			}

			if ( active_foil is null )
				return;

			// Only foil nodes directly under a story node are compared, so a foil nested inside
			// another foil triggers no expansion.
			foreach ( UltraTreeNode tree_node in documentNode.Nodes )
			{
				if ( tree_node.Tag is BBuilding )
				{
					foreach ( UltraTreeNode story_node in tree_node.Nodes )
					{
						if ( story_node.Tag is BStory )
						{
							foreach ( UltraTreeNode foil_node in story_node.Nodes )
							{
								if ( foil_node.Tag is BFoil foil && foil == active_foil )
								{
									tree_node.Expanded = true;
									story_node.Expanded = true;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// When check is true, the node becomes a checkbox that starts checked. The image is
		/// appended to LeftImages, and the tag and label edit setting are assigned.
		/// </summary>
		private static
		void
		SetupNode(
				UltraTreeNode node,
				bool check,
				Image bmp,
				object tag,
				DefaultableBoolean label_edit
		)
		{
			if ( check )
			{
				node.Override.NodeStyle = NodeStyle.CheckBox;
				node.CheckedState = CheckState.Checked;
			}

			node.LeftImages.Add( bmp );
			node.Override.LabelEdit = label_edit;
			node.Tag = tag;
		}
	}
}
