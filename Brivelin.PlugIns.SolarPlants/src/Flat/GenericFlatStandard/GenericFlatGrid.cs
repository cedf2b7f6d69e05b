/*
 * Computes, for each row of a generic flat-roof grid, where the support axes run and where stands
 * go, and stores them in the row's GridRow. Compute sizes gridRows and calls ComputeRow once per
 * row. RebuildVisuObject on the row element later reads these values. Plant-specific values such
 * as file names come from the parent area's GenericFlatProperties, with "NoName" or the base
 * result as fallbacks. Module counts are taken from the grid's field flags.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.PlugIns.SolarPlants.Flat.Internals;
using System;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard
{
	[Serializable]
	public class GenericFlatGrid : GridFlex
	{
		internal const double LowerFactor = 0.9;

		internal const double UpperFactor = 1.1;

		public GenericFlatGrid(BaseSolarArea parentArea)
			: base(parentArea)
		{
		}

		public GenericFlatGrid(BaseSolarArea parentArea, Vector2 fieldSize)
			: base(parentArea, fieldSize)
		{
		}

		public GenericFlatGrid(GenericFlatGrid srcGrid)
			: base(srcGrid)
		{
		}

		protected GenericFlatGrid(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			return new GenericFlatGrid(this);
		}

		/// <summary>
		/// Copying runs through destination.CopyValuesFrom, which ends in source.CopyGridTo(this,
		/// false). Copying a grid onto itself is skipped.
		/// </summary>
		public override void CopyValuesTo(Grid destination)
		{
			base.CopyValuesTo(destination);
			if (destination == null)
			{
				throw new BaseArgumentNullException("destination");
			}
			if (destination != this)
			{
				destination.CopyValuesFrom(this);
			}
		}

		public override void CopyValuesFrom(Grid source)
		{
			base.CopyValuesFrom(source);
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			if (source != this)
			{
				source.CopyGridTo(this, false);
			}
		}

		public override void OnDeserialization(object sender)
		{
			base.OnDeserialization(sender);
		}

		public override string PlantTypeName
		{
			get
			{
				GenericFlatProperties genericFlatProperties = parentArea.IPlantProperties as GenericFlatProperties;
				if (genericFlatProperties == null)
				{
					return "NoName";
				}
				return genericFlatProperties.TypeName;
			}
		}

		public override string ModuleFile
		{
			get
			{
				GenericFlatProperties genericFlatProperties = parentArea.IPlantProperties as GenericFlatProperties;
				if (genericFlatProperties == null)
				{
					return "NoName";
				}
				return genericFlatProperties.ModuleFile;
			}
		}

		/// <summary>
		/// Counts the fields flagged PlaceModule. Any exception from the count is reported as −1.
		/// </summary>
		public override int ModuleCntCommon
		{
			get
			{
				try
				{
					return GetNumberOfResultingItems(GridFieldResultFlags.PlaceModule, GridNodeResultFlags.None);
				}
				catch
				{
					return -1;
				}
			}
		}

		/// <summary>
		/// Counts only fields that are both PlaceModule and Assigned, and also gives −1 on an
		/// exception.
		/// </summary>
		public override int ModuleCntAssigned
		{
			get
			{
				try
				{
					return GetNumberOfResultingItems(GridFieldResultFlags.PlaceModule | GridFieldResultFlags.Assigned, GridNodeResultFlags.None);
				}
				catch
				{
					return -1;
				}
			}
		}

		public override int TraysCnt => 0;

		public override int TraysEndCnt => 0;

		public override string StandFile
		{
			get
			{
				GenericFlatProperties genericFlatProperties = parentArea.IPlantProperties as GenericFlatProperties;
				if (genericFlatProperties == null)
				{
					return "NoName";
				}
				return genericFlatProperties.StandFile;
			}
		}

		public override string GetProfileFile(eProfileMountingType type)
		{
			GenericFlatProperties genericFlatProperties = parentArea.IPlantProperties as GenericFlatProperties;
			if (genericFlatProperties == null)
			{
				return base.GetProfileFile(type);
			}
			return genericFlatProperties.GetProfileFile(type);
		}

		/// <summary>
		/// Needs a non-empty field array, a parent area with Props and GenericFlatProperties.
		/// Otherwise the rows are left untouched.
		/// </summary>
		public override void Compute()
		{
			base.Compute();
			int fieldCountX = fields.GetLength(0);
			int fieldCountY = fields.GetLength(1);
			if (fieldCountX == 0 || fieldCountY == 0)
			{
				return;
			}
			BaseSolarArea baseSolarArea = parentArea;
			if (baseSolarArea == null || baseSolarArea.Props == null)
			{
				return;
			}
			if (!(baseSolarArea.IPlantProperties is GenericFlatProperties genericFlatProperties))
			{
				return;
			}
			// gridRows is reallocated only when its length differs from rowDistances. Otherwise
			// the existing GridRow objects are reused, and ComputeRow overwrites them.
			if (gridRows == null || gridRows.Length != rowDistances.Length)
			{
				gridRows = new GridRow[rowDistances.Length];
				for (int i = 0; i < rowDistances.Length; i++)
				{
					gridRows[i] = new GridRow();
				}
			}
			for (int i = 0; i < fieldCountY; i++)
			{
				ComputeRow(fieldCountX, i, genericFlatProperties);
			}
		}

		/// <summary>
		/// Clears the row's axis and stand data first, so a row that no longer places any module
		/// ends with both set to null.
		/// </summary>
		private void ComputeRow(int fieldCountX, int rowIndex, GenericFlatProperties plantProps)
		{
			GridRow gridRow = gridRows[rowIndex];
			gridRow.AxisCoords = null;
			gridRow.StandCoords = null;
			bool hasModule = false;
			for (int i = 0; i < fieldCountX && !hasModule; i++)
			{
				if (fields[i, rowIndex].PlaceModule)
				{
					hasModule = true;
				}
			}
			if (!hasModule)
			{
				return;
			}
			Line3List line3List = new Line3List();
			Vector2List vector2List = new Vector2List();
			bool inRun = false;
			double runStartX = 0.0;
			int intervalCount = 1;
			// intervalCount is 1 here, so fieldWidth equals FieldSize.x. It is later reused as the
			// stand interval count.
			double fieldWidth = plantProps.FieldSize.x / (double)intervalCount;
			double axisExtension = 0.004;
			for (int j = 0; j < fieldCountX; j++)
			{
				if (!fields[j, rowIndex].PlaceModule)
				{
					continue;
				}
				Vector2 gridFieldPoint = GetGridFieldPoint(j, rowIndex);
				// The x is moved back by half a field width, and later forward by a full width,
				// giving the two ends of the field.
				gridFieldPoint.x -= plantProps.FieldSize.x * 0.5;
				// A run of consecutive module fields starts at column 0 or after a column without
				// a module. Example: with modules in columns 2–4, the run starts at column 2.
				if (!inRun)
				{
					int previousColumn = j - 1;
					if (previousColumn >= 0)
					{
						if (!fields[previousColumn, rowIndex].PlaceModule)
						{
							runStartX = gridFieldPoint.x;
							inRun = true;
						}
					}
					else
					{
						inRun = true;
						runStartX = gridFieldPoint.x;
					}
				}
				bool runEnds = false;
				int nextColumn = j + 1;
				if (nextColumn < fieldCountX)
				{
					runEnds = !fields[nextColumn, rowIndex].PlaceModule;
				}
				else
				{
					runEnds = true;
				}
				if (plantProps.StandOnTheEnds)
				{
					vector2List.Add(new Vector2(gridFieldPoint.x, gridFieldPoint.y));
				}
				gridFieldPoint.x += fieldWidth;
				// At the end of a run, one axis line spans it at StandLengthY/2 below the field y.
				// It is stretched by axisExtension at both ends. Example: with run ends at 0 and
				// 4, the axis runs from −0.004 to 4.004.
				if (runEnds)
				{
					if (plantProps.StandOnTheEnds)
					{
						vector2List.Add(new Vector2(gridFieldPoint.x, gridFieldPoint.y));
					}
					double axisY = gridFieldPoint.y - plantProps.StandLengthY * 0.5;
					line3List.Add(new Line3(new Vector3(runStartX - axisExtension, axisY, 0.0), new Vector3(gridFieldPoint.x + axisExtension, axisY, 0.0)));
					inRun = false;
				}
			}
			// Without end stands, stands are spread along each axis at StandDistance from its
			// inner start. Example: usable 4.5 and distance 2 give a remainder of 0.5 ≤ 0.6, so
			// the stands sit centred at +0.25, 2.25 and 4.25. Usable 5.0 gives a remainder of 1.0,
			// which adds a last stand at the axis end: 0, 2, 4 and 5.
			if (!plantProps.StandOnTheEnds)
			{
				foreach (Line3 item in line3List)
				{
					double usableLength = item.Length - 2.0 * axisExtension;
					if (usableLength < 0.001)
					{
						continue;
					}
					int fullIntervals = (int)(usableLength / plantProps.StandDistance);
					double fullIntervalsLength = plantProps.StandDistance * (double)fullIntervals;
					double remainder = usableLength - fullIntervalsLength;
					// Adding StandLengthY/2 undoes the axis offset, so the stands lie on the field
					// row's y again.
					double standY = item.p1.y + plantProps.StandLengthY * 0.5;
					intervalCount = fullIntervals;
					double standX = item.p1.x + axisExtension;
					if (remainder <= 0.6)
					{
						standX += remainder / 2.0;
					}
					else
					{
						intervalCount++;
					}
					for (int k = 0; k <= intervalCount; k++)
					{
						if (k > fullIntervals)
						{
							standX = item.p1.x + axisExtension + usableLength;
						}
						vector2List.Add(new Vector2(standX, standY));
						standX += plantProps.StandDistance;
					}
				}
			}
			// Lists are copied into arrays. An empty list leaves the row's array null.
			if (line3List.Count > 0)
			{
				gridRow.AxisCoords = new Line3[line3List.Count];
				for (int l = 0; l < line3List.Count; l++)
				{
					gridRow.AxisCoords[l] = line3List[l];
				}
			}
			if (vector2List.Count <= 0)
			{
				return;
			}
			gridRow.StandCoords = new Vector2[vector2List.Count];
			for (int m = 0; m < vector2List.Count; m++)
			{
				gridRow.StandCoords[m] = vector2List[m];
			}
		}
	}
}
