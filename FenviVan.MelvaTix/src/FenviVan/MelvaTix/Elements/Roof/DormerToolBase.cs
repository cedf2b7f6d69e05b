using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Base of the dormer tools: keeps the roof surfaces a dormer may sit on, picks the roof section
	/// under a view point and shows the dormer to be placed as the cursor.
	/// </summary>
	public abstract class DormerToolBase : Tool
	{
		/// <summary>The roof surfaces the dormer tools pick on, shared by all of them.</summary>
		protected static List<AECRoofSurface> mSurfaces;

		/// <summary>The section under the current point, or null.</summary>
		protected RoofSection mCurrentSection;

		/// <summary>The dormer type the tool places.</summary>
		protected eDormerTypes mType;

		/// <summary>The application's (or the tool's) properties of the dormer type.</summary>
		protected DormerBaseProperties dormerProps;

		private readonly BasePropertiesCollList wallProps = new BasePropertiesCollList();
		private readonly BasePropertiesCollList layoutProps = new BasePropertiesCollList();

		protected DormerToolBase(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, eDormerTypes dormerType)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			mType = dormerType;
			foreach (WallLocation location in new[] { WallLocation.Front, WallLocation.Left, WallLocation.Right })
			{
				int subType = BaseDormer.WallSubType(location);
				BaseProperties wall = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), subType, typeof(Brivelin.CyAEC.Elements.Wall.BaseWallProperties));
				wallProps.Add(wall ?? new Brivelin.CyAEC.Elements.Wall.BaseWallProperties(typeof(BaseDormerShape), subType, false));
				BaseProperties layout = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), subType, typeof(Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties));
				layoutProps.Add(layout ?? new Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties(typeof(BaseDormerShape), subType, false));
			}
		}

		/// <summary>Forgets the roof surfaces that the dormer tools look at (the roofs have changed).</summary>
		public static void ClearRoofSurfaceBuffer()
		{
			mSurfaces = null;
		}

		/// <summary>The faces the cursor shows: the dormer's roof at the current point.</summary>
		public Poly3List CursorFaces { get; set; }

		/// <summary>The properties of the walls of the dormer (front, left, right).</summary>
		public BasePropertiesCollList WallProps
		{
			get { return wallProps; }
		}

		/// <summary>The properties of the wall layouts of the dormer (front, left, right).</summary>
		public BasePropertiesCollList LayoutProps
		{
			get { return layoutProps; }
		}

		/// <summary>The dormer properties the tool places with.</summary>
		public virtual DormerBaseProperties DormerProps
		{
			get { return dormerProps; }
		}

		protected abstract Type DormerObjectType { get; }

		protected abstract Type DormerPropertiesType { get; }

		/// <summary>Creates the dormer at a point of the section's reference frame.</summary>
		protected abstract BaseDormer NewDormer(Vector2 refPoint, RoofSection pickedSection, BasePropertiesCollList propsList, bool cursorring);

		/// <summary>Collects the roof surfaces of the foil that a dormer may sit on.</summary>
		protected abstract void CreateSufaceBuffer();

		/// <summary>The roof surface of the surface buffer (built when it is empty) that the ray hits first, with the point hit.</summary>
		protected virtual AECRoofSurface PickRoofSurface(Ray viewRay, ref Vector3 outInterPt)
		{
			if (mSurfaces == null)
				CreateSufaceBuffer();
			return mSurfaces == null ? null : BaseRoofShape.PickRoofSurface(mSurfaces, viewRay, ref outInterPt);
		}

		/// <summary>
		/// The roof section under a view point: a ray from the point (straight down in a plan view)
		/// picks the roof surface, whose section is returned with the point hit.
		/// </summary>
		protected RoofSection PickRoofSection(IViewMapGeo viewMap, Point devicePoint, ref Vector3 interPt)
		{
			IViewMap map = viewMap as IViewMap;
			Vector3 point = map != null ? map.DCtoWC(devicePoint) : currentPoint;
			if (point == null)
				return null;
			Ray ray = new Ray(new Vector3(point.x, point.y, 1e6), new Vector3(0.0, 0.0, -1.0));
			Vector3 hit = new Vector3();
			AECRoofSurface surface = PickRoofSurface(ray, ref hit);
			if (surface == null)
				return null;
			interPt = hit;
			return surface.ParentRoofSectionData;
		}

		/// <summary>The faces of the dormer placed on the section at the point.</summary>
		// Rendering: the faces are only drawn by the cursor; the base tool's stand-in shows none (the wall-aware tool makes its own).
		protected virtual Poly3List CreateTheCursor(RoofSection pickedSection, Vector3 interPt)
		{
			return new Poly3List();
		}

		public override void OnActivate()
		{
			CreateSufaceBuffer();
			SetStatusbarText();
		}

		public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			return Result.Continue;
		}

		public virtual Result OnMouseDown(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			return Result.Continue;
		}
	}
}
