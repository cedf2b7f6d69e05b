using System;
using System.Drawing;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.PlugIns.ConstructionalParts.Wall;

namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
	/// <summary>
	/// Creates linear strip foundations in a selectable input mode
	/// </summary>
	public class FoundationToolStripes : WallTool
	{
		/// <summary>
		/// Storey
		/// </summary>
		private readonly BStory story;

		#region Construction

	    /// <summary>
		/// Constructor for FoundationToolStripes
		/// </summary>
		/// <param name="doc">Document for this tool</param>
		/// <param name="foil">Foil for this tool</param>
		/// <param name="undoText">Undo text</param>
		/// <param name="cursor">Cursor for this tool</param>
		/// <param name="cursorType">Cursor type for this tool</param>
		/// <param name="exclusiveMode">Exclusive mode of this tool</param>
		/// <param name="numericRefinish">Numeric refinish</param>
		public FoundationToolStripes(Document doc, BFoil foil, String undoText, Cursor cursor, CursorType cursorType, ExclusiveMode exclusiveMode, Boolean numericRefinish) : base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// Using base properties
			wallProps = (BaseStripFoundationProperties)Application.BaseProps.FindBaseProperties(typeof(BaseStripFoundation), 10, typeof(BaseStripFoundationProperties));
			// No strip-foundation defaults are registered, so fresh properties are created and
			// filled from the stored configuration defaults.
			if (wallProps == null)
			{
				wallProps = new BaseStripFoundationProperties(typeof(BaseStripFoundation), 10, true);
				CyDialogDefaultsEventArgs args = new CyDialogDefaultsEventArgs();
				args.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(default(CyConfigCategoryType), wallProps)] as CyConfigCategory;
				wallProps.ReadDefaults(args);
			}
			// A strip foundation needs at least one material, so defaults are created when the
			// list is empty.
			if (wallProps.Materials.Count == 0)
				wallProps.CreateDefaultMaterials();
			wallProps.Materials.InstantiateVisuMaterials(true);
			layoutProps = (BaseLayoutProperties)Application.BaseProps.FindBaseProperties(typeof(BaseStripFoundation), 10, typeof(BaseLayoutProperties));
			// When no strip-foundation layout defaults are registered, a fresh set is created.
			if (layoutProps == null)
			{
				layoutProps = new BaseLayoutProperties(typeof(BaseStripFoundation), 10, true);
				CyDialogDefaultsEventArgs args = new CyDialogDefaultsEventArgs();
				args.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(default(CyConfigCategoryType), layoutProps)] as CyConfigCategory;
				layoutProps.ReadDefaults(args);
			}

			layoutProps.Materials.InstantiateVisuMaterials(true);
			theCursorType = cursorType;
			this.numericRefinish = numericRefinish;
			this.story = AECManager.GetStoryFromFoil(doc, foil);
			// Starts the working plane at the story height, the level that TransferPoint later
			// drops by the foundation height.
			workingPlaneOffset = StoryHeight;
			this.cursor = new FoundationCursor(this);
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Inserts a strip foundation from the start point to the new point
		/// </summary>
		/// <param name="newPoint">New point</param>
		private void InsertStripFoundation(Vector3 newPoint)
		{
			// Cursor-controlled view managers are switched off while inserting and switched back
			// on in finally only if this call disabled them.
			bool toggleViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.SPECIFIC_USER_CONTROLLED_CURSOR);
			try
			{
				Vector2 p1 = new Vector2(StartPoint);
				Vector2 p2 = new Vector2(newPoint);

				switch (InputMode)
				{
					case InputMode.Left:
					{
						// Left mode shifts both ends by half the thickness to the right of the
						// drawn direction, so the drawn line becomes the strip's left edge. For
						// example, with thickness 0.4 the axis moves 0.2. If both points coincide,
						// the direction has zero length.
						Vector2 offset = p2.Subtracted(p1).Normalized().PerpendicularedRight();
						p1.AddToPoint(0.5 * wallProps.Thickness, offset);
						p2.AddToPoint(0.5 * wallProps.Thickness, offset);
						break;
					}

					case InputMode.Right:
					{
						// Right mode is the mirror image, shifting the axis to the left so the
						// drawn line becomes the right edge.
						Vector2 offset = p2.Subtracted(p1).Normalized().Perpendiculared();
						p1.AddToPoint(0.5 * wallProps.Thickness, offset);
						p2.AddToPoint(0.5 * wallProps.Thickness, offset);
						break;
					}
				}
				BFoil foil = CurrentViewMap.ActiveFoil;
				// The foil of the view where input started takes precedence over the currently
				// active view.
				if (StartViewMap != null)
				{
					foil = StartViewMap.ActiveFoil;
				}

				BasePropertiesCollList props = new BasePropertiesCollList();
				props.Add(wallProps);
				props.Add(layoutProps);

				// The top and bottom of the strip are both derived from the story. For example,
				// with level 3.0, story height 2.8 and height 0.5, the strip runs from 5.3 to 5.8.
				Double overstoryHeight = story.Level + storyHeight - wallProps.Height;
				Double understoryHeight =  story.Level + storyHeight;
				BaseStripFoundation foundation = new BaseStripFoundation(document, story, new Vector3(p1, overstoryHeight), new Vector3(p2, overstoryHeight), overstoryHeight, understoryHeight, props);
				try
				{
					document.Insert(foundation, foil, undoText);
				}
				catch
				{
					// When insertion fails, the undo entry is dropped and the element is removed
					// again. In sequenced mode the chain restarts at the clicked point.
					document.DocUndoManager.RemoveOneEntry();
					document.Remove(foundation, Document.UndoMode.ADD_NEW_UNDO);
					if (theCursorType == CursorType.TwoPointsSequenced)
					{
						Count = 1;
						StartPoint = newPoint;
					}
				}
			}
			catch (Exception e)
			{
				Logging.Log(this, e);
			}
			finally
			{
				if (toggleViewMans)
					document.EnableAllViewMans(true);
			}
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Transfers a point
		/// </summary>
		/// <param name="point">Point</param>
		protected override Result TransferPoint(Vector3 point)
		{
			// Every picked point is pinned to the strip's top elevation before the base class
			// records it.
			point.z = StoryLevel + StoryHeight - wallProps.Height;
			base.TransferPoint(point);

			// The second point completes a strip. Single mode resets the input, while sequenced
			// mode continues from the end point.
			if (Count == 2)
			{
				InsertStripFoundation(point);
				if (theCursorType == CursorType.TwoPoints)
					Count = 0;
				if (theCursorType == CursorType.TwoPointsSequenced)
				{
					Count = 1;
					StartPoint = point;
				}
			}
			return Result.NONE;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the story
		/// </summary>
		internal BStory Story
		{
			get { return story; }
		}

		/// <summary>
		/// Gets the input mode
		/// </summary>
		internal InputMode InputMode
		{
			get { return mode; }
		}
		#endregion

		/// <summary>
		/// The line of the strip the points are taken on (axis, left or right).
		/// </summary>
		public InputMode InputType
		{
			get { return this.mode; }
		}
	}
}
