// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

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

		/// <summary>Keeps the overhang of the profiles past their anchors.</summary>
		protected virtual void SetOverhangInfo(bool lowerLayer, List<double> anchorPositions, double firstPos, double lastPos, double offset)
		{
		}
	}
}
