#region File Description
///
///  													File: HoleWallTools.cs
///  
///  					System: Constructional Parts
/// 

///		This file contains the implementation of the HoleWallTool class.
#endregion File Description

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	using System;
	using System.Windows.Forms;
	using CyAEC.Elements;
	using CyAEC.Elements.Openings;
	using CyAEC.Elements.Wall;
	using CyCore;
	using CyCore.Collections;
	using CyCore.Cursors;
	using static CyCore.Cursors.CursorStandard;
	using CyCore.Tools;
	using CyMath;
	using CyMath.Collections;
	using CyUtil;
	using CyVisu.Collections;
	using CyVisu.Public;
	using Application = CyCore.Application;
	using Cursor = CyCore.Cursors.Cursor;


	/// <summary>
	/// <b> Tool for inserting holes into walls.</b><p></p>
	/// </summary>
	public class HoleWallTool : WallElementTool
	{
		// constructors
		#region Constructors ----------------------------------------------------------------------

		/// <summary>
		/// Initializes a new instance of the <see cref="HoleWallTool"/> class.
		/// </summary>
		/// 
		/// <param name="doc">
		/// The document.
		/// </param>
		/// <param name="foil">
		/// The foil.
		/// </param>
		/// <param name="undoText">
		/// The undo txt.
		/// </param>
		/// <param name="cursor">
		/// The cursor.
		/// </param>
		/// <param name="exclusiveMode">
		/// The movement toggle.
		/// </param>
		public HoleWallTool (Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
			: base (doc, foil, undoText, cursor, exclusiveMode, 1)
		{
			// This tool always creates wall holes. A missing property registration is filled with
			// a wall default added to the shared list.
			BasePropertiesCollList props =
				Application.BaseProps.FindBasePropertiesList (typeof (BaseHole), (int) HoleType.Wall);
			if (props.Count == 0)
			{
				props.Add (new BaseHoleProperties (HoleType.Wall));
			}
			// The hole has no parent, contour or transform. It serves only as the template
			// previewed at the cursor and cloned on each placement.
			BaseHole hole = new BaseHole (doc, null, null, null, Vector3.zeroVector, props, HoleType.Wall, true);
			cursoringObject = hole;

			// Compensate toggle system offsets into center of hole
			UpdateToggleOffsets ();

			HoleCursor cursor3D = new HoleCursor (this);
			cursor3D.Cursor3D = SceneManager.CreateGroupNode ();
			cursor3D.Cursor3D.AddChild (hole.OpeningSolid.VisualizationObject (null));
			if (arrowObject != null)
			{
				cursor3D.Cursor3D.AddChild (arrowObject);
			}
			this.cursor = cursor3D;
		}

		#endregion Constructors -------------------------------------------------------------------

		#region Public Properties -----------------------------------------------------------------

		/// <summary>
		/// Gets or sets the element width.
		/// </summary>
		///
		/// <value>
		/// The element width.
		/// </value>
		public override double ElementWidth
		{
			get
			{
				BaseHole hole = cursoringObject as BaseHole;
				if (hole != null)
				{
					return hole.Width;
				}
				return base.ElementWidth;
			}
			// Writes are ignored when the cursoring object is not a BaseHole.
			set
			{
				BaseHole hole = cursoringObject as BaseHole;
				if (hole != null)
				{
					hole.Width = value;
				}
			}
		}

		#endregion Public Properties --------------------------------------------------------------

		#region Public Overrides ------------------------------------------------------------------

		/// <summary>
		/// Returns the current insertion level.
		/// </summary>
		/// 
		/// <returns>
		/// The current insertion level.
		/// </returns>
		public override double GetInsertionLevel()
		{
			BaseHole hole = cursoringObject as BaseHole;
			if (hole != null)
			{
				// The insertion level is the hole centre: plane z plus the sill level plus half
				// the height. Example: 0 + 0.9 + 0.5 × 1.2 = 1.5.
				return foil.WorkingPlane.PlanePoint.z + hole.Level + 0.5 * hole.Height;
			}
			return base.GetInsertionLevel ();
		}

		#endregion Public Overrides ---------------------------------------------------------------

		#region Protected Methods (CursorHandler) -------------------------------------------------

		/// <summary>
		/// Updates the cursor.
		/// </summary>
		///
		protected override void UpdateCursor ()
		{
			HoleCursor holeCursor = cursor as HoleCursor;
			if (holeCursor == null)
			{
				return;
			}

			// With no wall under the cursor or an invalid position, the outline is cleared. The
			// "no" pointer appears only when over a wall at an invalid spot.
			if (InsertionWall == null || !ValidPosition)
			{
				holeCursor.Lines3DClear ();
				holeCursor.TypeOfCursor = CursorType.NotAvailable;
				if (InsertionWall != null)
				{
					FormCursor = Cursors.No;
				}
				else
				{
					FormCursor = Cursors.Default;
				}
				return;
			}

			BaseHole hole = cursoringObject as BaseHole;
			if (hole == null)
			{
				return;
			}

			FormCursor = Cursors.Default;
			Poly3ExList polys = hole.GetOpeningPolys ();
			if (arrowEdges != null && polys != null)
			{
				polys.AddRange (arrowEdges.Copy ());
			}
			if (polys != null)
			{
				// The outline polygons are rotated into the wall direction. The arrow edges are
				// copied first so the rotation does not alter the stored arrow.
				polys.Rotate (Vector3.zeroVector, Vector3.unitZ, hole.RefNormalRotationZ);
			}
			holeCursor.TypeOfCursor = CursorType.Standard;
			holeCursor.Lines3DClear ();
			if (polys != null)
			{
				holeCursor.Lines3DAddPolys (polys);
			}
		}

		/// <summary>
		/// Updates the cursor3 d.
		/// </summary>
		///
		protected override void UpdateCursor3D ()
		{
			BaseOpening opening = cursoringObject as BaseOpening;
			if (opening == null)
			{
				return;
			}

			// The visual node is rebuilt from the current opening solid, so changed dimensions
			// show in the 3D cursor.
			cursor.Cursor3D = SceneManager.CreateGroupNode ();
			cursor.Cursor3D.AddChild (opening.OpeningSolid.VisualizationObject (null));
			if (arrowObject != null)
			{
				cursor.Cursor3D.AddChild (arrowObject);
			}
		}
		#endregion Protected Methods (CursorHandler) ----------------------------------------------

		#region Protected Overrides ---------------------------------------------------------------

		/// <summary>
		/// Places the supplied point.
		/// </summary>
		/// 
		/// <param name="point">
		///		The point to be placed.
		/// </param>
		/// 
		/// <returns>
		///		Result of the tool execution.
		/// </returns>
		protected override Tool.Result TransferPoint (Vector3 point)
		{
			// The base call updates the wall and the valid-position state, so it must run before
			// those are checked.
			base.TransferPoint (point);
			
			if (InsertionWall == null || !ValidPosition)
			{
				return Tool.Result.Continue;
			}

			bool disabled = document.DisableAllViewMans ((ViewManEnableToggleFlags.ToggledVisible | ViewManEnableToggleFlags.ToggleSelectable));
			try
			{
				BaseHole hole;
				// A clone is inserted so the template keeps previewing for further placements. Its
				// parent is detached and reassigned to the wall.
				hole = cursoringObject.Clone () as BaseHole;
				if (hole == null)
				{
					return Tool.Result.Error;
				}
				hole.SetInsertionParent (null);

				document.ViewManRemove (InsertionWall, false);
				// The transform is reset before rotating and moving, so nothing from the
				// template's earlier placement builds up.
				hole.Transformation.Reset ();

				hole.Transformation.RotateZ (hole.RefNormalRotationZ);

				// The toggle offset moves the reference point from the cursor to the hole centre.
				hole.Transformation.Move (currentPoint + ToggleOffset);
				document.Insert (hole, foil, undoText);
				InsertionWall.AddChildElement (hole, false);
				document.ViewManInsert (InsertionWall, false);
			}
			catch (Exception e)
			{
				Logging.Log (this, e);
			}
			finally
			{
				if (disabled)
				{
					document.EnableAllViewMans (true);
				}
			}
			return Tool.Result.Continue;
		}

		#endregion Protected Overrides ------------------------------------------------------------
	}
}
