// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The base of the mounting systems that lay a plant's rails over the rafters.</summary>
	public abstract class BaseRafterMountingSystems
	{
		protected BaseSolarPanelProperties panelProps;
		protected BaseSolarPlantProperties plantProps;
		protected Line3List rafterAxes;
		protected RoofMountingData mountingData;
		protected RoofMountingResult mountingResult;
		protected double parentDepthOffset;
		/// <summary>The area the mounting is laid in, its bounds, and the bounds of the plant's modules.</summary>
		protected Poly2 mountingArea;
		protected BBox2 areaBounds;
		protected BBox2 plantBounds;

		protected BaseRafterMountingSystems()
		{
		}

		/// <summary>Takes the plant, its panels, the rafters (in the plant's plane) and the plant's distance to the roof.</summary>
		public void InitializeContext(BaseSolarPanelProperties solarPanelProps, BaseSolarPlantProperties solarPlantProps,
			IExtendedPlantProperties extendedProps, Line3List localRafterAxes, double plantDepthOffset)
		{
			panelProps = solarPanelProps;
			plantProps = solarPlantProps;
			rafterAxes = localRafterAxes;
			parentDepthOffset = plantDepthOffset;
			mountingData = solarPlantProps.MountingData;
			mountingResult = solarPlantProps.MountingResult;
		}

		/// <summary>How the rails are laid.</summary>
		protected abstract MountingSystemType SystemType { get; }

		/// <summary>Lays the mounting over the mounting area.</summary>
		public virtual void ComputeMountingResult(Poly2 currentMountingArea)
		{
			mountingArea = currentMountingArea;
			areaBounds = currentMountingArea == null ? null : currentMountingArea.GetBBox();
			mountingResult.Clear();
			invalidFields.Clear();
		}

		/// <summary>Sets the plant's bounds: the box of the fields that hold a module.</summary>
		protected virtual void ComputePlantBounds()
		{
			plantBounds = new BBox2();
			double width = panelProps.Orientation == PanelOrientation.Horizontal ? panelProps.Height : panelProps.Width;
			double height = panelProps.Orientation == PanelOrientation.Horizontal ? panelProps.Width : panelProps.Height;
			for (int x = 0; x < plantProps.CountX; x++)
			{
				for (int y = 0; y < plantProps.CountY; y++)
				{
					if (!plantProps.GridFieldHasModule(x, y))
						continue;
					Vector2 center = plantProps.GetGridFieldCenter(panelProps, x, y);
					plantBounds.Add(new Vector2(center.x - width / 2, center.y - height / 2));
					plantBounds.Add(new Vector2(center.x + width / 2, center.y + height / 2));
				}
			}
		}

		/// <summary>The size of a module field across (x) and up (y) the roof: the panel turned by its orientation, as the plant's grid lays it.</summary>
		private double FieldWidth
		{
			get { return panelProps.Orientation == PanelOrientation.Horizontal ? panelProps.Height : panelProps.Width; }
		}

		private double FieldHeight
		{
			get { return panelProps.Orientation == PanelOrientation.Horizontal ? panelProps.Width : panelProps.Height; }
		}

		private readonly List<int[]> invalidFields = new List<int[]>();

		/// <summary>Whether fields were found whose mounting is invalid, so that the plant is laid once more without them.</summary>
		public bool NeedRebuild
		{
			get { return invalidFields.Count > 0; }
		}

		/// <summary>The fields (x, y) whose mounting is invalid.</summary>
		public List<int[]> InvalidFields
		{
			get { return invalidFields; }
		}

		protected void AddInvalidField(int[] field)
		{
			if (!FindInvalidField(field))
				invalidFields.Add(field);
		}

		protected bool FindInvalidField(int[] field)
		{
			return invalidFields.Exists(f => f[0] == field[0] && f[1] == field[1]);
		}

		/// <summary>Links the field to its neighbours before it across and up.</summary>
		protected void SetNearbyFields(PlantGridField field, List<List<PlantGridField>> gridFields)
		{
			field.LastFieldX = field.X > 0 ? gridFields[field.X - 1][field.Y] : null;
			field.LastFieldY = field.Y > 0 ? gridFields[field.X][field.Y - 1] : null;
		}

		/// <summary>The positions across the plant of the rafters from first to last (with the extension on both sides), in order; actualDistance is their mean spacing (the horizontal anchor distance with fewer than two).</summary>
		protected List<double> GetRafterPositions(double firstPosition, double lastPosition, double maxExtension, out double actualDistance)
		{
			var positions = new List<double>();
			foreach (Line3 rafter in rafterAxes ?? new Line3List())
				if (rafter.p1.x >= firstPosition - maxExtension && rafter.p1.x <= lastPosition + maxExtension)
					positions.Add(rafter.p1.x);
			positions.Sort();
			actualDistance = positions.Count > 1 ? (positions[positions.Count - 1] - positions[0]) / (positions.Count - 1) : mountingData.MaxAnchorDistanceHori;
			return positions;
		}

		/// <summary>The rafter positions from left to right (inclusive).</summary>
		protected static List<double> GetCurrentRafters(double left, double right, List<double> rafterPositions)
		{
			return rafterPositions.FindAll(p => p >= left && p <= right);
		}

		/// <summary>Whether an axis cannot be anchored: a horizontal one that no rafter crosses, a vertical one off the mounting area; such a field is marked invalid.</summary>
		protected bool FindInvalidAxis(Line3 axis, int x, int y, bool horizontal)
		{
			bool invalid;
			if (horizontal)
			{
				double left = Math.Min(axis.p1.x, axis.p2.x), right = Math.Max(axis.p1.x, axis.p2.x);
				invalid = rafterAxes != null && rafterAxes.Count > 0 && !rafterAxes.Exists(r => r.p1.x >= left && r.p1.x <= right);
			}
			else
			{
				invalid = mountingArea != null && !mountingArea.IsPointInside(new Vector2(axis.p1.x, axis.p1.y)) && !mountingArea.IsPointInside(new Vector2(axis.p2.x, axis.p2.y));
			}
			if (invalid)
				AddInvalidField(new int[] { x, y });
			return invalid;
		}

		/// <summary>Whether the field's rails reach a rafter within the extension at their left (or right) end; when none does, the field is marked invalid.</summary>
		protected bool FindInvalidPositionsH(Line3List rafters, Line3List axes, int x, int y, double maxExtension, bool left)
		{
			if (rafters == null || rafters.Count == 0 || axes.Count == 0)
				return true;
			foreach (Line3 axis in axes)
			{
				double from = Math.Min(axis.p1.x, axis.p2.x), to = Math.Max(axis.p1.x, axis.p2.x);
				double end = left ? from : to;
				bool reached = rafters.Exists(r => r.p1.x >= from && r.p1.x <= to && Math.Abs(r.p1.x - end) <= Math.Max(maxExtension, to - from));
				if (!reached)
				{
					AddInvalidField(new int[] { x, y });
					return false;
				}
			}
			return true;
		}

		/// <summary>The module profiles of a field that holds a module, up the roof at the clamp ratio of its width, at the height.</summary>
		protected Line3List AddVerticalModuleProfiles(PlantGridField field, int x, int y, double z, double bottom, double top)
		{
			var profiles = new Line3List();
			if (field.IsVirtual || !plantProps.GridFieldHasModule(x, y))
				return profiles;
			double width = FieldWidth, left = plantProps.GetGridFieldCenter(panelProps, x, y).x - width / 2;
			double inset = width * (1.0 - mountingData.DistanceRatioHori) / 2;
			profiles.Add(new Line3(new Vector3(left + inset, bottom, z), new Vector3(left + inset, top, z)));
			profiles.Add(new Line3(new Vector3(left + width - inset, bottom, z), new Vector3(left + width - inset, top, z)));
			return profiles;
		}

		/// <summary>The module profiles of a field that holds a module, across the roof at the clamp ratio of its height, at the height.</summary>
		protected Line3List AddHorizontalModuleProfiles(PlantGridField field, int x, int y, double z, double bottom, double top)
		{
			var profiles = new Line3List();
			if (field.IsVirtual || !plantProps.GridFieldHasModule(x, y))
				return profiles;
			double height = FieldHeight, width = FieldWidth, left = plantProps.GetGridFieldCenter(panelProps, x, y).x - width / 2;
			double inset = height * (1.0 - mountingData.DistanceRatioVert) / 2;
			profiles.Add(new Line3(new Vector3(left, bottom + inset, z), new Vector3(left + width, bottom + inset, z)));
			profiles.Add(new Line3(new Vector3(left, bottom + height - inset, z), new Vector3(left + width, bottom + height - inset, z)));
			return profiles;
		}

		/// <summary>The rail axes of the fields that carry a module, collinear pieces joined.</summary>
		protected Line3List MergeAxes(List<List<PlantGridField>> gridFields, bool vertical)
		{
			var axes = new Line3List();
			foreach (List<PlantGridField> column in gridFields)
				foreach (PlantGridField field in column)
					if (!field.IsVirtual)
						foreach (Line3 axis in field.Axes)
							axes.Add(new Line3(axis));
			return Line3List.MergeLines(axes, vertical, true);
		}

		/// <summary>Lays the horizontal rails and anchors them on every n-th rafter they cross (every anchor distance where there are no rafters), at the height.</summary>
		protected void AddAnchorsHorizontalAndAxes(Line3List axes, double z, int rafterStep, double maxExtension, bool onlyAxes)
		{
			foreach (Line3 axis in axes)
			{
				mountingResult.ProfileAxesH.Add(axis);
				if (onlyAxes)
					continue;
				double from = Math.Min(axis.p1.x, axis.p2.x), to = Math.Max(axis.p1.x, axis.p2.x);
				List<double> rafters = new List<double>();
				foreach (Line3 rafter in rafterAxes ?? new Line3List())
					if (rafter.p1.x >= from && rafter.p1.x <= to)
						rafters.Add(rafter.p1.x);
				rafters.Sort();
				if (rafters.Count == 0)
					rafters = Raster(from + maxExtension, to - maxExtension, mountingData.MaxAnchorDistanceHori);
				for (int i = 0; i < rafters.Count; i += Math.Max(1, rafterStep))
					mountingResult.AnchorPositions.Add(new Vector3(rafters[i], axis.p1.y, z));
			}
		}

		/// <summary>Lays the vertical rails and anchors them along each at most the anchor distance apart, at the height.</summary>
		protected void AddAnchorsVerticalAndAxes(Line3List axes, double z, double maxAnchorDistance, bool onlyAxes)
		{
			foreach (Line3 axis in axes)
			{
				mountingResult.ProfileAxesV.Add(axis);
				if (onlyAxes)
					continue;
				foreach (double y in Raster(Math.Min(axis.p1.y, axis.p2.y) + mountingData.MinExtensionVert, Math.Max(axis.p1.y, axis.p2.y) - mountingData.MinExtensionVert, maxAnchorDistance))
					mountingResult.AnchorPositions.Add(new Vector3(axis.p1.x, y, z));
			}
		}

		/// <summary>Positions from first to last at most the distance apart (evenly spread, both ends included).</summary>
		private static List<double> Raster(double first, double last, double distance)
		{
			var positions = new List<double>();
			if (last < first)
			{
				positions.Add((first + last) / 2);
				return positions;
			}
			int gaps = distance > 0.0 ? Math.Max(1, (int)Math.Ceiling((last - first) / distance - 1e-9)) : 1;
			for (int i = 0; i <= gaps; i++)
				positions.Add(first + (last - first) * i / gaps);
			return positions;
		}

		/// <summary>
		/// The standard single layer of horizontal rails: per row of modules two rails at the clamp ratio of the module
		/// height, over the row's modules and the extension, anchored on the rafters (or the anchor distance).
		/// </summary>
		protected void StandardHorizontalMounted(double ratio, double maxAnchorDistance, int row)
		{
			double z = -0.5 * panelProps.Depth - parentDepthOffset + mountingData.AnchorHeight;
			for (int y = 0; y < plantProps.CountY; y++)
			{
				if (row >= 0 && y != row)
					continue;
				var rails = new Line3List();
				for (int x = 0; x < plantProps.CountX; x++)
				{
					if (!plantProps.GridFieldHasModule(x, y))
						continue;
					Vector2 center = plantProps.GetGridFieldCenter(panelProps, x, y);
					double half = FieldWidth / 2, inset = FieldHeight * (1.0 - ratio) / 2, bottom = center.y - FieldHeight / 2;
					rails.Add(new Line3(new Vector3(center.x - half - plantProps.DistanceX / 2, bottom + inset, z), new Vector3(center.x + half + plantProps.DistanceX / 2, bottom + inset, z)));
					rails.Add(new Line3(new Vector3(center.x - half - plantProps.DistanceX / 2, bottom + FieldHeight - inset, z), new Vector3(center.x + half + plantProps.DistanceX / 2, bottom + FieldHeight - inset, z)));
				}
				foreach (Line3 rail in Line3List.MergeLines(rails, false, true))
				{
					rail.p1.x -= mountingData.MinExtensionHori;
					rail.p2.x += mountingData.MinExtensionHori;
					AddAnchorsHorizontalAndAxes(new Line3List { rail }, z, 1, mountingData.MinExtensionHori, false);
				}
			}
		}

		/// <summary>The standard single layer of vertical rails: per column of modules two rails at the clamp ratio of the module width, anchored at most the anchor distance apart.</summary>
		public void StandardVerticalMounted(double ratio, double maxAnchorDistance)
		{
			double z = -0.5 * panelProps.Depth - parentDepthOffset + mountingData.AnchorHeight;
			for (int x = 0; x < plantProps.CountX; x++)
			{
				var rails = new Line3List();
				for (int y = 0; y < plantProps.CountY; y++)
				{
					if (!plantProps.GridFieldHasModule(x, y))
						continue;
					Vector2 center = plantProps.GetGridFieldCenter(panelProps, x, y);
					double half = FieldHeight / 2, inset = FieldWidth * (1.0 - ratio) / 2, left = center.x - FieldWidth / 2;
					rails.Add(new Line3(new Vector3(left + inset, center.y - half - plantProps.DistanceY / 2, z), new Vector3(left + inset, center.y + half + plantProps.DistanceY / 2, z)));
					rails.Add(new Line3(new Vector3(left + FieldWidth - inset, center.y - half - plantProps.DistanceY / 2, z), new Vector3(left + FieldWidth - inset, center.y + half + plantProps.DistanceY / 2, z)));
				}
				AddAnchorsVerticalAndAxes(Line3List.MergeLines(rails, true, true), z, maxAnchorDistance, false);
			}
		}

		/// <summary>The module clamps on horizontal rails: where a rail crosses a module's left or right edge, an end clamp at the plant's open edges and a mid clamp between two modules.</summary>
		protected void ComputeModuleClampsHori(double z, Line3List profileAxes)
		{
			for (int y = 0; y < plantProps.CountY; y++)
				for (int x = 0; x < plantProps.CountX; x++)
				{
					if (!plantProps.GridFieldHasModule(x, y))
						continue;
					Vector2 center = plantProps.GetGridFieldCenter(panelProps, x, y);
					double left = center.x - FieldWidth / 2, right = center.x + FieldWidth / 2;
					foreach (Line3 rail in profileAxes)
					{
						if (Math.Abs(rail.p1.y - center.y) > FieldHeight / 2)
							continue;
						AddClamp(new Vector3(left, rail.p1.y, z), !plantProps.GridFieldHasModule(x - 1, y));
						if (!plantProps.GridFieldHasModule(x + 1, y))
							AddClamp(new Vector3(right, rail.p1.y, z), true);
					}
				}
		}

		/// <summary>The module clamps on vertical rails: where a rail crosses a module's lower or upper edge.</summary>
		protected void ComputeModuleClampsVert(double z)
		{
			for (int x = 0; x < plantProps.CountX; x++)
				for (int y = 0; y < plantProps.CountY; y++)
				{
					if (!plantProps.GridFieldHasModule(x, y))
						continue;
					Vector2 center = plantProps.GetGridFieldCenter(panelProps, x, y);
					double bottom = center.y - FieldHeight / 2, top = center.y + FieldHeight / 2;
					foreach (Line3 rail in mountingResult.ProfileAxesV)
					{
						if (Math.Abs(rail.p1.x - center.x) > FieldWidth / 2)
							continue;
						AddClamp(new Vector3(rail.p1.x, bottom, z), !plantProps.GridFieldHasModule(x, y - 1));
						if (!plantProps.GridFieldHasModule(x, y + 1))
							AddClamp(new Vector3(rail.p1.x, top, z), true);
					}
				}
		}

		private void AddClamp(Vector3 position, bool end)
		{
			(end ? mountingResult.EndClampPositions : mountingResult.MidClampPositions).Add(position);
		}

		/// <summary>Overridden by the mounting systems, which keep the overhang of their profiles past the anchors; the base keeps none.</summary>
		protected virtual void SetOverhangInfo(bool lowerLayer, List<double> anchorPositions, double firstPos, double lastPos, double offset)
		{
		}
	}
}
