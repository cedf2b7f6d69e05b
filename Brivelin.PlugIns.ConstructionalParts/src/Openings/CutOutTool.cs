using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Places a cut-out into a wall.
	/// </summary>
	public class CutOutTool : WallElementTool
	{
		/// <summary>
		/// Constructor for CutOutTool
		/// </summary>
		public CutOutTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode, 1)
		{
			// The cut-out takes the registered properties of sub type 0; a missing registration
			// is filled with a default, as the door and hole tools do.
			BasePropertiesCollList props = Application.BaseProps.FindBasePropertiesList(typeof(BaseCutOut), 0);
			if (props.Count == 0)
			{
				props.Add(new BaseCutOutProperties());
			}
			// The template previewed at the cursor and cloned on each placement.
			cursoringObject = new BaseCutOut(doc, null, null, Vector3.zeroVector, props, true);
			UpdateToggleOffsets();
			CreateDefaultCursor();
		}

		/// <summary>
		/// Places a clone of the cut-out into the wall under the point; off a wall nothing is
		/// placed and the tool stays active.
		/// </summary>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			if (InsertionWall == null || !ValidPosition)
			{
				return Tool.Result.Continue;
			}
			bool disabled = document.DisableAllViewMans(ViewManEnableToggleFlags.ToggledVisible | ViewManEnableToggleFlags.ToggleSelectable);
			try
			{
				BaseCutOut cutOut = cursoringObject.Clone() as BaseCutOut;
				if (cutOut == null)
				{
					return Tool.Result.Error;
				}
				cutOut.SetInsertionParent(null);
				document.ViewManRemove(InsertionWall, false);
				// Rotated into the wall's direction before it is moved to the point.
				cutOut.Transformation.Reset();
				cutOut.Transformation.RotateZ(cutOut.RefNormalRotationZ);
				cutOut.Transformation.Move(currentPoint + ToggleOffset);
				document.Insert(cutOut, foil, undoText);
				InsertionWall.AddChildElement(cutOut, false);
				document.ViewManInsert(InsertionWall, false);
			}
			catch (Exception e)
			{
				Logging.Log(this, e);
			}
			finally
			{
				if (disabled)
				{
					document.EnableAllViewMans(true);
				}
			}
			return Tool.Result.Continue;
		}
	}
}
