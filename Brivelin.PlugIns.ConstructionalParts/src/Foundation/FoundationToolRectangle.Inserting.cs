/*
 * Places a rectangular foundation from two opposite corner points, using the shared base
 * properties registered for BaseFoundation. The constructor gets or creates those properties,
 * applies the foundation type, prepares the materials and raises the working plane to the story
 * height. Once the base tool reports that input is finished, Insert builds a closed four-corner
 * polygon and adds the foundation. The collected points are then cleared, so the next rectangle
 * starts fresh.
 */
using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using AxisType = Brivelin.CyMath.AxisType;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
	/// <summary>
	/// Class for a Foundation rectangle tool
	/// </summary>
	public class FoundationToolRectangle : ToolRectangle
	{
		/// <summary>
		/// Props
		/// </summary>
		private readonly BasePropertiesCollList props;

		#region Construction

	    /// <summary>
		/// Constructor for ToolFondationRectangle
		/// </summary>
		/// <param name="doc">Document for this tool</param>
		/// <param name="foil">The creationFoil</param>
		/// <param name="undoText">Undo text</param>
		/// <param name="type">Type of the foundation</param>
		/// <param name="exclusiveMode">Exclusive mode</param>
		public FoundationToolRectangle(Document doc, BFoil foil, String undoText, FoundationType type, Tool.ExclusiveMode exclusiveMode) : base(doc, foil, undoText, null, exclusiveMode, (int)AxisType.ZAxis, RectType.Square)
		{
			// Using base properties
			adjustAtObjectFlags = SnapOnObjectFlags.PlanningObjects | SnapOnObjectFlags.Sketch;
			// The list comes from the application's shared base properties, so it is the same list
			// that the Properties getter exposes and that Insert passes to each new foundation.
			props = Application.BaseProps.FindBasePropertiesList(typeof(BaseFoundation), ID.Common);
			// With nothing registered, foundation and layout defaults are added to the shared list
			// after a warning is logged.
			if (props.Count == 0)
			{
				Logging.Log(this, "FoundationToolRectangle", "No base properties registered!", LoggingType.Warning);
				props.Add(new BaseFoundationProperties(type, true));
				props.Add(new BaseLayoutProperties(typeof(BaseFoundation), ID.Common, true));
			}
			BaseFoundationProperties fProps = props.GetTypedObject(typeof(BaseFoundationProperties)) as BaseFoundationProperties;
			// The type is applied only when the list holds foundation properties; otherwise the
			// step is skipped.
			fProps?.InitType(type, false);
			// Each entry is cast to AECProperties, so every item in the list must be of that kind.
			foreach (BaseProperties prop in props)
			{
				((AECProperties)prop).Materials.InstantiateVisuMaterials(true);
			}
			BStory story = AECManager.GetStoryFromFoil(document, this.foil);
			if (story != null && fProps != null)
			{
				// The working plane is moved only when both the story and the foundation
				// properties are found.
				workingPlaneOffset = story.Height;
			}
			cursor = new FoundationRectangleCursor(this, true);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the creation properties
		/// </summary>
		public override BasePropertiesCollList Properties
		{
			get { return props; }
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Transfers a point
		/// </summary>
		/// <param name="point">Point</param>
		protected override Result TransferPoint(Vector3 point)
		{
			Result result = base.TransferPoint(point);
			if (result == Result.FINISH)
			{
				// The points are used by Insert before they are cleared. Count is reset to 0 so
				// the tool waits for a new first corner.
				Insert();
				Points.Clear();
				Count = 0;
				return Result.NONE;
			}

			return result;
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Inserts a foundation
		/// </summary>
		void Insert()
		{
			// View managers are re-enabled in finally only if this call disabled them.
			Boolean toggleViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.SPECIFIC_USER_CONTROLLED_CURSOR);
			try
			{
				Poly2 poly = new Poly2();
				poly.Closed = true;
				// The two corners are expanded into an axis-aligned rectangle. For example, (0,0)
				// and (4,3) give (0,0), (4,0), (4,3), (0,3).
				poly.Points.Add(new Vector2(Points[0]));
				poly.Points.Add(new Vector2(Points[1].x, Points[0].y));
				poly.Points.Add(new Vector2(Points[1]));
				poly.Points.Add(new Vector2(Points[0].x, Points[1].y));
				BaseFoundation foundation = new BaseFoundation(document, foil, poly, props);
				document.Insert(foundation, foil, undoText);
			}
			catch (Exception e)
			{
				// Any failure is logged and not rethrown, so no foundation is inserted but the
				// tool keeps running.
				Logging.Log(this, e);
			}
			finally
			{
				if (toggleViewMans)
					document.EnableAllViewMans(true);
			}
		}
		#endregion
	}
}
