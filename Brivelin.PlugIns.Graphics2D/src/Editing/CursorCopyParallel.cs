using System.Drawing;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
	/// <summary>
	/// The cursor for the parallel copier tool.
	/// </summary>
	public class CursorCopyParallel : Cursor
	{
	#region private fields

		/// <summary>
		/// The original object which shall be copied.
		/// </summary>
		private readonly BaseObject baseObject;

		/// <summary>
		/// The lines of all parallel objects which shall be copied.
		/// </summary>
		private readonly Line2List lines = new Line2List();

	#endregion

	#region constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="tool">The parent tool.</param>
		/// <param name="baseObject">The object which shall be copied.</param>
		public CursorCopyParallel(Tool tool, BaseObject baseObject)
			: base(tool)
		{
			if (baseObject == null)
			{
				throw new BaseArgumentNullException(nameof(baseObject));
			}

			this.baseObject = baseObject;
		}

	#endregion

	#region public methods

		/// <summary>
		/// Inherited from <see cref="Cursor"/>.
		/// </summary>
		/// <param name="viewMap">The current view.</param>
		/// <param name="point">The current point in WCS.</param>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
		}

		/// <summary>
		/// Inherited from <see cref="Cursor"/>.
		/// </summary>
		/// <param name="graphics">Specifies <see cref="Graphics"/> with which drawing is done.</param>
		/// <param name="viewMap">The current view.</param>
		/// <param name="point">The current point in WCS.</param>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			// The base cursor is drawn first and the preview lines on top of it.
			base.Draw(graphics, viewMap, point);

			// The lines are already in view-manager coordinates, so a zero offset is passed.
			this.DrawViewManLines2D(graphics, viewMap, Vector3.zeroVector, this.lines);
		}

		/// <summary>
		/// Updates the copy path and gemoetry to be drawn with respect to the
		/// <see cref="ToolCopyParallelOptions.NumberOfCopies"/> and
		/// <see cref="ToolCopyParallelOptions.Distance"/> fields.
		/// </summary>
		/// <param name="viewMan">The current viewman.</param>
		/// <param name="options">The current options.</param>
		public void Update(ViewMan viewMan, ToolCopyParallelOptions options)
		{
			// Clearing first means a non-2D view or missing options leaves an empty preview
			// instead of a stale one.
			this.lines.Clear();

			if ((viewMan is ViewMan2D viewMan2D) == false ||
				options == null)
			{
				return;
			}

			if (this.baseObject is BaseLine line2d)
			{
				Line2 line = new Line2(
					new Vector2(viewMan2D.WCtoViewManC(line2d.StartPoint)),
					new Vector2(viewMan2D.WCtoViewManC(line2d.EndPoint)));
				double dist = options.Distance;
				// Copy i lies at Distance times (i+1) plus IncreaseDistance times the sum 1..i;
				// for example Distance 0.2 and IncreaseDistance 0.1 give offsets 0.2, 0.5, 0.9.
				for (int i = 0; i < options.NumberOfCopies; i++)
				{
					Line2 parallel = line.CreateParallel(dist);
					this.lines.Add(parallel);
					dist += options.Distance + (i + 1) * options.IncreaseDistance;
				}
			}

			if (this.baseObject is BasePoly poly2d)
			{
				Poly2 chain = new Poly2(viewMan2D.WCtoViewManC(poly2d.Polygon), Util.AxisType.Z);
				double dist = options.Distance;
				for (int i = 0; i < options.NumberOfCopies; i++)
				{
					Poly2 newPoly = (Poly2)chain.Clone();
					// A copy whose edges cannot be moved at this distance is skipped, but the
					// distance still grows, so later copies keep their spacing.
					if (newPoly.MoveEdgesParallel(dist))
					{
						this.lines.AddRange(newPoly.GetEdges());
					}

					dist += options.Distance + (i + 1) * options.IncreaseDistance;
				}
			}
		}

	#endregion
	}
}
