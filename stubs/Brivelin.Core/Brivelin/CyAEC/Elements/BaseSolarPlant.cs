// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore.Export;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A plant of solar panels on a roof crease: its plant, panel and parts-list properties (kept in
	/// its properties list), the mounting properties a plug-in gives it, the crease it lies on and
	/// the holes the user cut into it.
	/// </summary>
	[Serializable]
	public class BaseSolarPlant : BaseRoofPanel, ICustomTaskProvider
	{
		private Poly3List userPlantHoles = new Poly3List();

		[NonSerialized]
		private Roof.AECRoofElement parentRoof;

		private Poly3ExList elementRep = new Poly3ExList();

		/// <summary>Builds plants from code (set by the plug-in that lays them).</summary>
		public static ISolarPlantBuilder SolarPlantbuilder { get; set; }

		/// <summary>
		/// A plant with the list itself (or copies of its properties), at the position, in the parent (may be null). Both
		/// callers hand the defaults with true and go on setting them for the plant: the builder its grid (counts, fields
		/// left out), the tool its cursor plant's; the tool inserts a clone.
		/// </summary>
		public BaseSolarPlant(Document doc, BFoil foil, AECElement parent, Vector3 position, BasePropertiesCollList properties, bool useList)
			: base(doc)
		{
			if (properties != null)
			{
				if (useList)
				{
					// The list becomes the plant's: its properties belong to the plant (their Parent).
					objectProps = properties;
					objectProps.Owner = this;
					foreach (BaseProperties props in properties)
						props.Parent = this;
				}
				else
					foreach (BaseProperties props in properties)
						objectProps.Add((BaseProperties)props.Clone());
			}
			if (parent != null)
				Parent = parent;
			else if (foil != null)
				Parent = foil;
			Transformation.Move(position);
		}

		public BaseSolarPlant(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>A copy with new ids, on the same crease and roof.</summary>
		public override object Clone()
		{
			BaseSolarPlant clone = (BaseSolarPlant)base.Clone();
			clone.SetParentRoofCrease(ParentRoofCrease);
			clone.parentRoof = parentRoof;
			return clone;
		}


		/// <summary>Whether the plant checks that it still lies on its crease when it is changed.</summary>
		public bool AutoValidateRoofCrease { get; set; }

		/// <summary>The roof the plant lies on.</summary>
		public Roof.AECRoofElement ParentRoof
		{
			get { return parentRoof; }
		}

		public void SetParentRoof(Roof.AECRoofElement roof)
		{
			parentRoof = roof;
		}

		/// <summary>Sets the element the plant is inserted under (none while it follows the cursor).</summary>
		public void SetInsertionParent(AECElement parent)
		{
			Parent = parent;
		}

		/// <summary>The crease's slope: the turn about x that tilts the plant's plane into the roof's.</summary>
		public double RefNormalRotationXY
		{
			get { return Math.Acos(Math.Max(-1.0, Math.Min(1.0, RefNormal.z))); }
		}

		/// <summary>The turn about z that brings the plant's y axis up the crease's fall line.</summary>
		public double RefNormalRotationZ
		{
			get
			{
				Vector3 normal = RefNormal;
				return new Vector2(normal.x, normal.y).Length < CyMath.Util.Epsilon ? 0.0 : Math.Atan2(normal.x, -normal.y);
			}
		}

		/// <summary>How far the roof's cladding lies above the crease plane (the roof engine's: none).</summary>
		public double ParentDepthOffset
		{
			get { return 0.0; }
		}

		/// <summary>The surface of the crease the plant lies on, in world coordinates; null without a crease.</summary>
		public Poly3 PlantArea
		{
			get
			{
				Poly3List surfaces = ParentRoofCrease == null ? null : ParentRoofCrease.GetSurfaces();
				return surfaces == null || surfaces.Count == 0 ? null : surfaces[0];
			}
		}

		/// <summary>The plane of the plant (the crease's surface through the plant's point).</summary>
		public Plane GetRefPlane()
		{
			return new Plane(RefNormal, Transformation.ExtractTranslate());
		}

		/// <summary>The matrix from the plant's grid (x across, y up the roof, z off it) into the world.</summary>
		public Matrix4 GetFinalTransformation(BaseSolarPanelProperties panelProps, bool withRotation, bool withTranslation)
		{
			Matrix4 matrix = withRotation ? Matrix4.RotationX(-RefNormalRotationXY) * Matrix4.RotationZ(-RefNormalRotationZ) : new Matrix4();
			return withTranslation ? matrix * Matrix4.Translation(Transformation.ExtractTranslate()) : matrix;
		}

		/// <summary>The outlines of the plant's modules in its grid's plane.</summary>
		public Poly3ExList ElementRep
		{
			get { return elementRep; }
		}

		public void UpdateSolarPlant(bool computeMounting)
		{
			UpdateSolarPlant(computeMounting, false, true, false);
		}

		/// <summary>
		/// Lays the modules: with MaxModules, as many fields as fit into the crease's surface less the border (the grid
		/// starting at its lower left corner); then one outline per field that holds a module and lies on the surface
		/// outside the holes.
		/// </summary>
		public void UpdateSolarPlant(bool computeMounting, bool cursorOnly, bool rebuild, bool keepCounts)
		{
			BaseSolarPlantProperties plantProps = PlantProps;
			BaseSolarPanelProperties panelProps = PanelProps;
			elementRep.Clear();
			if (plantProps == null || panelProps == null)
				return;
			Poly3 area = LocalArea();
			if (plantProps.MaxModules && area != null && !keepCounts)
			{
				BBox3 box = area.GetBBox();
				double width = plantProps.GetPlantWidth(panelProps, false) / plantProps.CountX - (plantProps.CountX - 1) * plantProps.DistanceX / plantProps.CountX;
				double height = plantProps.GetPlantHeight(panelProps, false) / plantProps.CountY - (plantProps.CountY - 1) * plantProps.DistanceY / plantProps.CountY;
				plantProps.CountX = (int)Math.Floor((box.max.x - box.min.x - 2 * plantProps.AreaBorder + plantProps.DistanceX) / (width + plantProps.DistanceX));
				plantProps.CountY = (int)Math.Floor((box.max.y - box.min.y - 2 * plantProps.AreaBorder + plantProps.DistanceY) / (height + plantProps.DistanceY));
				Vector3 corner = GetFinalTransformation(panelProps, true, true).MultPoint(new Vector3(box.min.x + plantProps.AreaBorder, box.min.y + plantProps.AreaBorder, 0.0));
				Transformation.Reset();
				Transformation.RotateZ(RefNormalRotationZ);
				Transformation.Move(corner);
				area = LocalArea();
			}
			foreach (Poly3 field in FieldOutlines(plantProps, panelProps, true))
				if (area == null || FieldOnArea(field, area))
					elementRep.Add(new Poly3Ex(field));
			if (computeMounting && ExtendedProps != null)
				ComputeMounting(plantProps, panelProps, area);
		}

		/// <summary>The plant built anew at the end of a change of it (a hole cut, a module switched off): its modules and their mounting, the counts kept.</summary>
		public override void OnReconstructSolidGeometry()
		{
			UpdateSolarPlant(true, false, true, true);
		}

		/// <summary>
		/// Lays the plant's mounting: the crease's surface (in the plant's plane) is its mounting area; the crease's rafters
		/// run up its fall line, evenly at most its rafter distance apart across the surface; those from the last one at or
		/// left of the plant to the first one at or right of it are those it rests on; the plant's mounting properties
		/// compute the rails, anchors and clamps from them.
		/// </summary>
		private void ComputeMounting(BaseSolarPlantProperties plantProps, BaseSolarPanelProperties panelProps, Poly3 area)
		{
			plantProps.MountingAreas.Clear();
			if (area == null)
			{
				plantProps.MountingResult.Clear();
				return;
			}
			plantProps.MountingAreas.Add(new Poly2(area, CyMath.Util.AxisType.Z));
			Matrix4 matrix = GetFinalTransformation(panelProps, true, true);
			BBox3 box = area.GetBBox();
			RoofCrease crease = ParentRoofCrease;
			double spacing = crease != null && crease.Rafter != null && crease.Rafter.MaxDistance > 0.0 ? crease.Rafter.MaxDistance : box.max.x - box.min.x;
			int gaps = Math.Max(1, (int)Math.Ceiling((box.max.x - box.min.x) / spacing - 1e-9));
			double width = plantProps.GetPlantWidth(panelProps, false);
			var rafters = new Line3List();
			int first = 0, last = gaps;
			for (int i = 0; i <= gaps; i++)
			{
				double x = box.min.x + (box.max.x - box.min.x) * i / gaps;
				if (x <= CyMath.Util.Epsilon)
					first = i;
				if (x >= width - CyMath.Util.Epsilon && last == gaps)
					last = i;
				var rafter = new Line3(new Vector3(x, box.min.y, 0.0), new Vector3(x, box.max.y, 0.0));
				rafter.Transform(matrix);
				rafters.Add(rafter);
			}
			plantProps.FirstRafterIndex = Math.Min(first, last);
			plantProps.LastRafterIndex = Math.Max(first, last) - plantProps.FirstRafterIndex;
			ExtendedProps.BeforeRebuild(rafters, matrix);
			ExtendedProps.ComputeMountingResult(panelProps, plantProps, rafters, ParentDepthOffset, matrix);
		}

		/// <summary>The outlines of the modules (with deactivated fields when asked), in world coordinates.</summary>
		public Poly3List GetPanelPolys(bool activeOnly)
		{
			var polys = new Poly3List();
			if (PlantProps == null || PanelProps == null)
				return polys;
			Poly3 area = LocalArea();
			Matrix4 matrix = GetFinalTransformation(PanelProps, true, true);
			foreach (Poly3 field in FieldOutlines(PlantProps, PanelProps, activeOnly))
				if (area == null || FieldOnArea(field, area))
				{
					field.Transform(matrix);
					polys.Add(field);
				}
			return polys;
		}

		/// <summary>The plant in plan: the bounds of its modules' outlines (switched off ones too); null without modules.</summary>
		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			var points = new System.Collections.Generic.List<Vector2>();
			foreach (Poly3 poly in GetPanelPolys(false))
				foreach (Vector3 p in poly.Points)
					points.Add(new Vector2(p));
			if (points.Count == 0)
				return null;
			BBox2 box = new BBox2(points);
			return new Poly2(new[] { box.min, new Vector2(box.max.x, box.min.y), box.max, new Vector2(box.min.x, box.max.y) }) { Closed = true };
		}

		/// <summary>Switches the module of the field whose outline holds the point (world coordinates) on or off; false when none does.</summary>
		public bool TogglePanelState(Vector3 point)
		{
			BaseSolarPlantProperties plantProps = PlantProps;
			if (plantProps == null || PanelProps == null)
				return false;
			Vector3 local = GetFinalTransformation(PanelProps, true, true).Inverse().MultPoint(point);
			for (int x = 0; x < plantProps.CountX; x++)
				for (int y = 0; y < plantProps.CountY; y++)
					if (FieldOutline(plantProps, PanelProps, x, y).IsPointInside(new Vector3(local.x, local.y, 0.0)))
					{
						plantProps.MountingGrid[x, y] ^= MountingGridFieldFlags.Deactivated;
						return true;
					}
			return false;
		}

		/// <summary>The crease's surface less nothing, in the plant's grid plane; null without a crease.</summary>
		private Poly3 LocalArea()
		{
			Poly3 area = PlantArea;
			if (area == null || PanelProps == null)
				return null;
			area = new Poly3(area);
			area.Transform(GetFinalTransformation(PanelProps, true, true).Inverse());
			return area;
		}

		/// <summary>Whether the plant lays the field's module: on the crease's surface, outside the holes.</summary>
		internal bool FieldOnArea(BaseSolarPlantProperties plantProps, int x, int y)
		{
			Poly3 area = LocalArea();
			return area == null || FieldOnArea(FieldOutline(plantProps, PanelProps, x, y), area);
		}

		private bool FieldOnArea(Poly3 field, Poly3 area)
		{
			Matrix4 toLocal = GetFinalTransformation(PanelProps, true, true).Inverse();
			foreach (Vector3 p in field.Points)
			{
				Vector3 flat = new Vector3(p.x, p.y, 0.0);
				if (!new Poly2(area, CyMath.Util.AxisType.Z).IsPointInside(new Vector2(flat)))
					return false;
				foreach (Poly3 hole in userPlantHoles)
				{
					Poly3 localHole = new Poly3(hole);
					localHole.Transform(toLocal);
					if (new Poly2(localHole, CyMath.Util.AxisType.Z).IsPointInside(new Vector2(flat)))
						return false;
				}
			}
			return true;
		}

		private static Poly3List FieldOutlines(BaseSolarPlantProperties plantProps, BaseSolarPanelProperties panelProps, bool activeOnly)
		{
			var outlines = new Poly3List();
			for (int x = 0; x < plantProps.CountX; x++)
				for (int y = 0; y < plantProps.CountY; y++)
					if (!activeOnly || plantProps.GridFieldHasModule(x, y))
						outlines.Add(FieldOutline(plantProps, panelProps, x, y));
			return outlines;
		}

		private static Poly3 FieldOutline(BaseSolarPlantProperties plantProps, BaseSolarPanelProperties panelProps, int x, int y)
		{
			Vector2 c = plantProps.GetGridFieldCenter(panelProps, x, y);
			double w = (panelProps.Orientation == PanelOrientation.Horizontal ? panelProps.Height : panelProps.Width) / 2;
			double h = (panelProps.Orientation == PanelOrientation.Horizontal ? panelProps.Width : panelProps.Height) / 2;
			return new Poly3(new[] { new Vector3(c.x - w, c.y - h, 0), new Vector3(c.x + w, c.y - h, 0), new Vector3(c.x + w, c.y + h, 0), new Vector3(c.x - w, c.y + h, 0) }) { Closed = true };
		}


		/// <summary>The plant's task (its menu in the document tree): its mounting properties edit the module layout.</summary>
		public bool AddCustomTasks(CustomTaskList customTasks)
		{
			if (ExtendedProps == null)
				return false;
			customTasks.Add(new CustomTask("Edit module layout", (sender, e) => ExtendedProps.EditModulLayout(), System.Windows.Forms.Shortcut.None));
			return true;
		}

		/// <summary>The plant's properties (module grid, mounting), or null.</summary>
		public BaseSolarPlantProperties PlantProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseSolarPlantProperties)) as BaseSolarPlantProperties; }
		}

		/// <summary>The properties of the plant's panels, or null.</summary>
		public BaseSolarPanelProperties PanelProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseSolarPanelProperties)) as BaseSolarPanelProperties; }
		}

		/// <summary>The properties of the plant's parts list, or null.</summary>
		public PartsListProperties PartsListProps
		{
			get { return objectProps.GetTypedObject(typeof(PartsListProperties)) as PartsListProperties; }
		}

		/// <summary>The mounting properties a plug-in gives the plant: those of its properties list (setting them replaces them there).</summary>
		public IExtendedPlantProperties ExtendedProps
		{
			get { return objectProps.GetTypedObject(typeof(IExtendedPlantProperties)) as IExtendedPlantProperties; }
			set
			{
				objectProps.Remove(objectProps.GetTypedObject(typeof(IExtendedPlantProperties)));
				if (value is BaseProperties)
					objectProps.Add((BaseProperties)value);
			}
		}



		/// <summary>The holes cut into the plant, in world coordinates.</summary>
		public Poly3List UserPlantHoles
		{
			get { return userPlantHoles; }
		}
	}
}
