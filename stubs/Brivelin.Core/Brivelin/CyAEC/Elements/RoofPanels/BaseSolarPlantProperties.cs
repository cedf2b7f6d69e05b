// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>
	/// The properties of a solar plant on a roof crease: its grid of CountX by CountY module fields
	/// (DistanceX, DistanceY apart, laid from the StartEdge; a field may be deactivated in the
	/// MountingGrid), the border kept to the crease's edges, the mounting's data and result, and how
	/// the plant is drawn.
	/// </summary>
	[Serializable]
	public class BaseSolarPlantProperties : AECProperties
	{
		private int countX = 1;
		private int countY = 1;
		private MountingGridFieldFlags[,] mountingGrid = new MountingGridFieldFlags[1, 1];

		public BaseSolarPlantProperties() : base(typeof(BaseSolarPlant), 0)
		{
		}

		/// <summary>The count of module fields across and up the roof (the grid keeps the fields' flags where it can).</summary>
		public int CountX
		{
			get { return countX; }
			set { countX = Math.Max(1, value); ResizeGrid(); }
		}

		public int CountY
		{
			get { return countY; }
			set { countY = Math.Max(1, value); ResizeGrid(); }
		}

		/// <summary>The gap between modules across and up the roof.</summary>
		public double DistanceX { get; set; }

		public double DistanceY { get; set; }

		/// <summary>Whether the plant takes as many modules as fit on the crease.</summary>
		public bool MaxModules { get; set; }

		/// <summary>The distance kept to the crease's edges.</summary>
		public double AreaBorder { get; set; }

		/// <summary>Whether the plant's offset on the crease is kept.</summary>
		public bool FixOffset { get; set; }

		public StartEdge StartEdge { get; set; }

		/// <summary>The flags of each field (CountX by CountY).</summary>
		public MountingGridFieldFlags[,] MountingGrid
		{
			get { return mountingGrid; }
		}

		/// <summary>The areas the mounting is laid in (the plant's outline less its holes).</summary>
		public Poly2List MountingAreas { get; set; } = new Poly2List();

		/// <summary>The rafters the plant's mounting rests on.</summary>
		public int FirstRafterIndex { get; set; }

		public int LastRafterIndex { get; set; }

		public RoofMountingData MountingData { get; set; } = new RoofMountingData(string.Empty);

		public RoofMountingResult MountingResult { get; set; } = new RoofMountingResult();

		/// <summary>The mounting properties the plant carries beside these.</summary>
		public IExtendedPlantProperties ExtendedPlantProperties { get; set; }

		public LineProperties ElementLineProps { get; set; } = new LineProperties();

		public FillProperties ElementFillProps { get; set; } = new FillProperties();

		public LineProperties AreaLineProps { get; set; } = new LineProperties();

		public FillProperties AreaFillProps { get; set; } = new FillProperties();

		public LineProperties HoleLineProps { get; set; } = new LineProperties();

		public FillProperties HoleFillProps { get; set; } = new FillProperties();

		public LineProperties MountingLineProps { get; set; } = new LineProperties();

		public LineProperties AnchorLineProps { get; set; } = new LineProperties();

		/// <summary>Whether modules may be laid into the border kept to the crease's edges.</summary>
		public bool AllowBuildingAtBorderArea { get; set; }

		/// <summary>The width of the module grid across the roof (with the border on both sides when asked).</summary>
		public double GetPlantWidth(BaseSolarPanelProperties panelProps, bool withBorder)
		{
			double width = panelProps.Orientation == PanelOrientation.Horizontal ? panelProps.Height : panelProps.Width;
			return countX * width + (countX - 1) * DistanceX + (withBorder ? 2 * AreaBorder : 0.0);
		}

		/// <summary>The height of the module grid up the roof (with the border on both sides when asked).</summary>
		public double GetPlantHeight(BaseSolarPanelProperties panelProps, bool withBorder)
		{
			double height = panelProps.Orientation == PanelOrientation.Horizontal ? panelProps.Width : panelProps.Height;
			return countY * height + (countY - 1) * DistanceY + (withBorder ? 2 * AreaBorder : 0.0);
		}

		/// <summary>The height up the roof of the rows that hold a module (from the lowest to the highest such row).</summary>
		public double GetRealPlantHeight(BaseSolarPanelProperties panelProps)
		{
			int low = -1, high = -1;
			for (int y = 0; y < countY; y++)
				for (int x = 0; x < countX; x++)
					if (GridFieldHasModule(x, y))
					{
						if (low < 0)
							low = y;
						high = y;
					}
			if (low < 0)
				return 0.0;
			double height = panelProps.Orientation == PanelOrientation.Horizontal ? panelProps.Width : panelProps.Height;
			int rows = high - low + 1;
			return rows * height + (rows - 1) * DistanceY;
		}

		/// <summary>Whether the field holds a module (it lies in the grid, is not deactivated nor left out as off limits, and its plant lays it: on the crease outside the holes).</summary>
		public bool GridFieldHasModule(int x, int y)
		{
			if (x < 0 || y < 0 || x >= countX || y >= countY)
				return false;
			return (mountingGrid[x, y] & (MountingGridFieldFlags.Deactivated | MountingGridFieldFlags.AttachmentOfflimits)) == 0
				&& (!(Parent is BaseSolarPlant) || ((BaseSolarPlant)Parent).FieldOnArea(this, x, y));
		}

		/// <summary>The count of fields that hold a module.</summary>
		public int GetNumberOfModules()
		{
			int count = 0;
			for (int x = 0; x < countX; x++)
				for (int y = 0; y < countY; y++)
					if (GridFieldHasModule(x, y))
						count++;
			return count;
		}

		/// <summary>The centre of a field in the plant's plane, the first field's corner at the origin.</summary>
		public Vector2 GetGridFieldCenter(BaseSolarPanelProperties panelProps, int x, int y)
		{
			double width = panelProps.Orientation == PanelOrientation.Horizontal ? panelProps.Height : panelProps.Width;
			double height = panelProps.Orientation == PanelOrientation.Horizontal ? panelProps.Width : panelProps.Height;
			return new Vector2(x * (width + DistanceX) + width / 2, y * (height + DistanceY) + height / 2);
		}

		private void ResizeGrid()
		{
			var grid = new MountingGridFieldFlags[countX, countY];
			for (int x = 0; x < Math.Min(countX, mountingGrid.GetLength(0)); x++)
				for (int y = 0; y < Math.Min(countY, mountingGrid.GetLength(1)); y++)
					grid[x, y] = mountingGrid[x, y];
			mountingGrid = grid;
		}
	}
}
