using System;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using AxisType = Brivelin.CyMath.AxisType;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
	/// <summary>
	/// Class for a Foundation polygon tool
	/// </summary>
	public class FoundationToolPolygon : ToolPolygon
	{
		/// <summary>
		/// Props
		/// </summary>
		private readonly BasePropertiesCollList props;

		#region Construction

	    /// <summary>
		/// Constructor for ToolFoundationPolygon
		/// </summary>
		/// <param name="doc">Document for this tool</param>
		/// <param name="foil">The creation foil</param>
		/// <param name="undoText">Undo text</param>
		/// <param name="type">Type of the foundation</param>
		/// <param name="exclusiveMode">Exclusive mode</param>
		public FoundationToolPolygon(Document doc, BFoil foil, String undoText, FoundationType type, Tool.ExclusiveMode exclusiveMode) : base(doc, foil, undoText, null, exclusiveMode, PolyType.ClosedPolygon)
		{
			// Using base properties
			props = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseFoundation), ID.Common);
			// An empty registry means no defaults exist. The fallback builds a foundation and
			// layout property set of the requested type and logs a warning.
			if (props.Count == 0)
			{
				Logging.Log(this, "FoundationToolPolygon", "No base properties registered!", LoggingType.Warning);
				props.Add(new BaseFoundationProperties(type, true));
				props.Add(new BaseLayoutProperties(typeof(BaseFoundation), ID.Common, true));
			}
			BaseFoundationProperties fProps = props.GetTypedObject(typeof(BaseFoundationProperties)) as BaseFoundationProperties;
			// The type is applied to the registered properties too, not only to freshly created
			// ones.
			fProps?.InitType(type, false);
			foreach (BaseProperties prop in props)
			{
				((AECProperties)prop).Materials.InstantiateVisuMaterials(true);
			}
			BStory story = AECManager.GetStoryFromFoil(document, this.foil);
			// The working plane sits one foundation thickness below the story height, for example
			// 2.8 minus 0.3 gives 2.5.
			if (story != null && fProps != null)
			{
				workingPlaneOffset = story.Height - fProps.Thickness;
			}
			cursor = new FoundationPolygonCursor(this, true);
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
		/// Finishes the tool
		/// </summary>
		/// <param name="aborted">Aborted or not</param>
		public override Result Finish(Boolean aborted)
		{
			Result result = base.Finish(aborted);
			if (!aborted)
			{
				// A completed, non-aborted polygon is inserted and the points are cleared, so the
				// tool stays ready for the next slab.
				Insert();
				Poly.Points.Clear();
				return Result.NONE;
			}
			return result;
		}

		/// <summary>
		/// Transfers a point
		/// </summary>
		/// <param name="point">Point</param>
		protected override Result TransferPoint(Vector3 point)
		{
			Result result = base.TransferPoint(point);
			if (result == Result.FINISH)
			{
				// Duplicate points are removed before insertion on this path only, so that
				// repeated clicks do not produce zero-length edges.
				Poly.RemoveDuplicates();
				Insert();
				Poly.Points.Clear();
				return Result.NONE;
			}
			return result;
		}

		/// <summary>
		/// Handler for keys pressed down while the tool is active
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event arguments</param>
		/// <param name="viewMap">View map that contains the window</param>
		public override Result OnKeyDown(Object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			Result result = base.OnKeyDown(sender, e, viewMap);
			if (result == Result.FINISH)
			{
				Insert();
				Poly.Points.Clear();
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
			Boolean toggleViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.SPECIFIC_USER_CONTROLLED_CURSOR);
			try
			{
				// The polygon is projected along the Z axis and forcibly closed, whatever the
				// input's state.
				Poly2 poly = new Poly2(Poly, AxisType.ZAxis);
				poly.Closed = true;
				BaseFoundation foundation = new BaseFoundation(document, foil, poly, props);
				document.Insert(foundation, foil, undoText);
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
	}
}
