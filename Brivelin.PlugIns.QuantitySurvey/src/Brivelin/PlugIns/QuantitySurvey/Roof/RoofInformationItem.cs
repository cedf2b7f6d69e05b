/*
 * Collects quantity data for one roof element: its area, the summed lengths of five kinds of roof
 * edge, and a 480 by 480 bitmap of its surfaces. The constructor fills these only for BaseRoof or
 * BaseDormerShape elements. Any other element leaves every length and the area at zero and the
 * bitmap null. The lengths come from the element's length result for each RoofLengthType. The
 * picture is built by turning the roof surfaces into filled 2D polygons, loading them into an
 * off-screen FrontViewForm and drawing that form into a bitmap.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.ModelUI.Tools;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.Dimension;
using Brivelin.CyCore.LineDescription;
using Brivelin.CyCore.Quantities;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Forms;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyPlugIn;
using Brivelin.CyRoof;
using Brivelin.CySolid.Presentation;
using Brivelin.CyUtil.Collections;
using Brivelin.CyUtil;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements.Roof;
  
namespace Brivelin.PlugIns.QuantitySurvey.Roof
{
	public class RoofInformationItem
	{
		public RoofInformationItem(AECRoofElement element)
		{
			if ((element is BaseRoof) || (element is BaseDormerShape))
			{
				AreaResult areaResult = element.GetAreaResult();

				RoofArea = areaResult.Area;

				// Each edge property gets the summed length of its matching RoofLengthType, for
				// example LengthTraufe from Eaves and LengthKehle from Crease.
				LengthTraufe = GetRoofLengthType(element, RoofLengthType.Eaves);
				LengthFirst = GetRoofLengthType(element, RoofLengthType.Ridge);
				LengthOrtgang = GetRoofLengthType(element, RoofLengthType.Verge);
				LengthGrat = GetRoofLengthType(element, RoofLengthType.Hip);
				LengthKehle = GetRoofLengthType(element, RoofLengthType.Crease);

				RoofBitmap = GetRoofBitmap(element);
			}
		}

		public double LengthTraufe { get; private set; }
		public double LengthFirst { get; private set; }
		public double LengthOrtgang { get; private set; }
		public double LengthGrat { get; private set; }
		public double LengthKehle { get; private set; }

		public double RoofArea { get; set; }
		public Bitmap RoofBitmap { get; set; }
		#region Private Methods
		/// <summary>
		/// Adds up the Length of every polygon in the element's length result for the given type. A
		/// null result gives 0, so a roof without such edges reports zero. For two polygons of
		/// length 4 and 6 the result is 10.
		/// </summary>
		private static double GetRoofLengthType(AECRoofElement roof, RoofLengthType roofLengthType)
		{
			double totalLength = 0;
			ILengthProvider lengthQuantityProvider = roof;
			if (lengthQuantityProvider != null)
			{
				LengthResult lengthResult = lengthQuantityProvider.GetLengthResult(roofLengthType);
				if (lengthResult == null)
				{
					return totalLength;
				}
				totalLength += lengthResult.Polygons.Cast<Poly3>().Sum(polygon => polygon.Length);
			}
			return totalLength;
		}

		/// <summary>
		/// Sizes the form to 480 by 480 before the display list is inserted, draws its client area
		/// into a bitmap of the same size, then disposes the form so that only the bitmap is
		/// returned.
		/// </summary>
		private static Bitmap GetRoofBitmap(AECRoofElement roof)
		{
			FrontViewForm fvf = new FrontViewForm();
			DefaultFrontViewObject frontViewObject = new DefaultFrontViewObject(null as Document);
			frontViewObject.DisplayList = GetFrontViewObjectDisplayList(roof);

			fvf.Size = new System.Drawing.Size(480, 480);
			fvf.Insert(new BaseList<IFrontViewRepresentable>() { frontViewObject}, true);

			Bitmap roofBitmap = new Bitmap(480, 480);
			fvf.DrawToBitmap(roofBitmap, fvf.ClientRectangle);
			fvf.Dispose();

			return roofBitmap;
		}

		private static List<FrontViewDisplayItem> GetFrontViewObjectDisplayList(AECRoofElement roof)
		{
			Poly3ExList p3Ex = new Poly3ExList();

			foreach (Poly3 roofPoly in roof.GetRoofPolygons(roof.RoofCladdingBottom))
			{
				CyRoofSurface roofSurface = (CyRoofSurface)roofPoly;

				// Surfaces that carry rungs are left out of the picture; only surfaces without
				// rungs become display polygons.
				if (roofSurface.Rungs == null)
				{
					Poly3Ex p3 = new Poly3Ex(new Poly3(roofSurface));

					if (roofSurface.Holes != null)
					{
						foreach (Poly3 rp in roofSurface.Holes)
						{
							CyRoofSurface rpPoly = (CyRoofSurface)rp;

							p3.AddHole(new Poly3(rpPoly));
						}
					}

					RoofCrease crease = roofSurface.Crease == null ? null : roofSurface.Crease.CreaseDataReference as RoofCrease;

					if ((crease != null) && (crease.RoofWindowList != null) && (crease.RoofWindowList.Count > 0))
					{
						Plane p = roofSurface.GetPolygonPlane();

						foreach (BaseOpening opening in crease.RoofWindowList)
						{
							BaseRoofWindow rw = (BaseRoofWindow)opening;

							Poly3 rwP = rw.GetTopViewPoly();
							rwP.Transform(rw.Transformation.Matrix);

							// The window outline comes from its top view, so each point's z is
							// reset to the surface plane's height at that x and y. This places the
							// opening on the roof slope before it is added as a hole.
							foreach (Vector3 v in rwP.Points)
							{
								v.z = p.GetZHeightAt(v.x, v.y);
							}

							p3.AddHole(rwP);
						}
					}

					p3Ex.Add(p3);
				}
			}

			List<FrontViewDisplayItem> displayList = new List<FrontViewDisplayItem>();

			for (int i = 0; i < p3Ex.Count; i++)
			{
				for (int j = 0; j < p3Ex[i].Contours.Count; j++)
				{
					V2DPolygon v2D;

					// Each contour is flattened onto the XY plane. The first contour of each
					// polygon is filled with the print selection colour, and every later contour
					// is filled with white.
					if (j == 0)
					{
						v2D = new V2DPolygon(new Poly2(p3Ex[i].Contours[j], AxisType.XY),
							new HatchFillProperties(FillStyle.Solid, QuantitySurvey.PrintSelection.FillColor),
							new LineProperties(),
							V2DObjectBehaviorFlags.HighlightOnSelect | V2DObjectBehaviorFlags.TreeViewCanDelete);
					}
					else
					{
						v2D = new V2DPolygon(new Poly2(p3Ex[i].Contours[j], AxisType.XY),
							new HatchFillProperties(FillStyle.Solid, Color.White),
							new LineProperties(),
							V2DObjectBehaviorFlags.HighlightOnSelect | V2DObjectBehaviorFlags.TreeViewCanDelete);
					}

					FrontViewDisplayItem fvDisplayItem = new FrontViewDisplayItem(v2D, false);

					displayList.Add(fvDisplayItem);
				}
			}

			return displayList;
			#endregion Private Methods
		}
	}
}
