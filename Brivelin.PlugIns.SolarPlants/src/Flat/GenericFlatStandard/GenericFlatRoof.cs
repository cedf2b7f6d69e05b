using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.PlugIns.SolarPlants.Flat.Internals;

namespace Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard {
	/// <summary>
	/// Solar area grid for plant type GenericFlatStandard.
	/// This class is for internal engine use only.
	/// Do not use in other APIs.
	/// This is not an accessible API.
	/// </summary>
	[Serializable]
	public class GenericFlatRoof : GridFlex {
		/// <summary>
		/// The spacing constants are not read anywhere in this class.
		/// </summary>
		internal const double gridSpacingLeft = 0.9;
		internal const double gridSpacingRight = 1.1;

		/// <summary>Initializing constructor for use by <see cref="BaseSolarArea"/>.</summary>
		/// <param name="parentArea">Parent solar area this grid applies to.</param>
		public GenericFlatRoof(BaseSolarArea parentArea) : base(parentArea) {
		}

		/// <summary>Constructor for building from a field size.</summary>
		public GenericFlatRoof(BaseSolarArea parentArea, Vector2 fieldSize) : base(parentArea, fieldSize) {
		}

		/// <summary>Copying constructor</summary>
		public GenericFlatRoof(GenericFlatRoof srcGrid) : base(srcGrid) {
		}

		/// <summary>Constructor for de-serializing from a <see cref="SerializationInfo"/> object.</summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		protected GenericFlatRoof(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
		#region Implementation of ICloneable
		/// <summary>Clone method</summary>
		public override object Clone() {
			// The copy constructor does the copying, so a clone shares no state set up after
			// construction.
			return new GenericFlatRoof(this);
		}
		#endregion	// Implementation of ICloneable
		#region Implimentation of Cloner
		/// <summary>Copies all local members to another isntance.</summary>
		/// <param name="destination">Destination instance.</param>
		/// <exception cref="BaseArgumentNullException"> is thrown if destination is null.</exception>
		public override void CopyValuesTo(Grid destination) {
			// Base copying runs before the null check, so a null destination reaches the base
			// method first.
			base.CopyValuesTo(destination);
			if(destination == null) {
				throw new BaseArgumentNullException("destination");
			}
			if(destination == this) {
				return;
			}
			// Local members are copied by the destination pulling from this instance, which keeps
			// one copy path for both directions.
			destination.CopyValuesFrom(this);
		}

		/// <summary>Copies all local members from another instance.</summary>
		/// <param name="source">Source instance.</param>
		/// <exception cref="BaseArgumentNullException"> is thrown if source is null.</exception>
		public override void CopyValuesFrom(Grid source) {
			// Base copying runs before the null check, so a null source reaches the base method
			// first.
			base.CopyValuesFrom(source);
			if(source == null) {
				throw new BaseArgumentNullException("source");
			}
			if(source == this) {
				return;
			}
			// Handle with the CopyValuesTo method from a different instance
			source.CopyValuesTo(this, false);
		}
		#endregion	// Implimentation of Cloner
		#region Properties
		/// <summary>
		/// The type name of the plant type the grid belongs to.
		/// </summary>
		public override string PlantTypeName {
			get {
				// cast to specific version
				GenericFlatProperties specificProps = parentArea.IPlantProperties as GenericFlatProperties;
				if(specificProps != null) {
					// and back-up type name
					return specificProps.TypeName;
				}
				// Used when the area properties are not GenericFlatProperties.
				return "NoName";
			}
		}

		/// <summary>
		/// The catalog file name of the module in use.
		/// </summary>
		public override string ModuleFile {
			get {
				try {
					// cast to specific version
					GenericFlatProperties specificProps = parentArea.IPlantProperties as GenericFlatProperties;
					if(specificProps != null) {
						return specificProps.ModuleFile;
					}
					// Null here means the properties are of another plant type; "NoName" is
					// returned only when reading them throws.
					return null;
				}
				catch {
					return "NoName";
				}
			}
		}

		/// <summary>
		/// Returns the number of modules used in the area (corresponds to the result of <see cref="ModuleCntAssigned"/>)
		/// </summary>
		public override int ModuleCntCommon {
			get {
				try {
					return GetNumberOfResultingItems(GridFieldResultFlags.PlaceModule, GridNodeResultFlags.None);
				}
				catch {
					// -1 marks a failed count, so callers must not add it to totals unchecked.
					return -1;
				}
			}
		}

		/// <summary>
		/// Returns the number of assigned modules (corresponds to the result of <see cref="ModuleCntCommon"/>)
		/// </summary>
		public override int ModuleCntAssigned {
			get {
				try {
					return GetNumberOfResultingItems(GridFieldResultFlags.PlaceModule | GridFieldResultFlags.Assigned, GridNodeResultFlags.None);
				}
				catch {
					return -1;
				}
			}
		}

		/// <summary>
		/// The number of trays.
		/// </summary>
		public override int TraysCnt {
			get {
				// This plant type has no trays, so both tray counts are always zero.
				return 0;
			}
		}

		/// <summary>
		/// The number of tray ends.
		/// </summary>
		public override int TraysEndCnt {
			get {
				return 0;
			}
		}

		/// <summary>
		/// The catalog file name of the trays in use.
		/// </summary>
		public override string StandFile {
			get {
				try {
					// cast to specific version
					GenericFlatProperties specificProps = parentArea.IPlantProperties as GenericFlatProperties;
					if(specificProps != null) {
						return specificProps.StandFile;
					}
					return null;
				}
				catch {
					return "NoName";
				}
			}
		}

		/// <summary>
		/// Returns the catalog file name of the profile in use.
		/// </summary>
		public override string GetProfileFile(eProfileMountingType type) {
			try {
				// cast to specific version
				GenericFlatProperties specificProps = parentArea.IPlantProperties as GenericFlatProperties;
				if(specificProps != null) {
					return specificProps.GetProfileFile(type);
				}
				return null;
			}
			catch {
				// If reading the specific properties throws, the base class profile file is used
				// instead.
				return base.GetProfileFile(type);
			}
		}
		#endregion	// Properties
		#region Methods
		/// <summary>Builds the grid data</summary>
		public override void Compute() {
			// Perform base operations.
			base.Compute();

			// Compute the grid
			int cntX = fields.GetLength(0);
			int cntY = fields.GetLength(1);
			// An empty field array leaves gridRows untouched, so rows from an earlier compute stay
			// in place.
			if(cntX == 0 || cntY == 0) {
				return;
			}
			if(parentArea == null) {
				return;
			}
			if(parentArea.Props == null) {
				return;
			}
			// Cast properties to a subtype to have access to all its parameters
			GenericFlatProperties props = parentArea.IPlantProperties as GenericFlatProperties;
			if(props == null) {
				return;
			}
			// Ensure a field_row array.
			if(gridRows == null || gridRows.Length != rowDistances.Length) {
				// Allocate an empty array.
				gridRows = new GridRow[rowDistances.Length];
				for(int i = 0; i < rowDistances.Length; ++i) {
					// Populate with empty valued
					gridRows[i] = new GridRow();
				}
			}

			for(int fieldRow = 0; fieldRow < cntY; ++fieldRow) {
				ComputeRowCoordinates(cntX, fieldRow, props);
			}
		}

		/// <summary>
		/// Builds the axis and stand coordinates of one grid row.
		/// </summary>
		/// <param name="countX">Count of GridFields in the row(X-Coordinate in grid)</param>
		/// <param name="fieldRow">Y-Index in grid</param>
		/// <param name="props">Flat roof properties from the solar area</param>
		private void ComputeRowCoordinates(int countX, int fieldRow, GenericFlatProperties props) {
			// Coordinates are cleared first so a row without modules ends up with null arrays, not
			// stale ones.
			gridRows[fieldRow].AxisCoords = null;
			gridRows[fieldRow].StandCoords = null;
			bool rowHasModule = false;
			// The loop stops at the first module found; only whether one exists matters.
			for(int fieldCol = 0; fieldCol < countX && !rowHasModule; ++fieldCol) {
				if(fields[fieldCol, fieldRow].PlaceModule) {
					rowHasModule = true;
				}
			}
			if(!rowHasModule) {
				return;
			}
			Line3List linesAxis = new Line3List();
			Vector2List linesStand = new Vector2List();

			// Adjacent module fields form one run, and each run gets a single axis line from its
			// first to its last module edge.
			bool betweenSolarmodul = false;		// True while a run of adjacent modules is open
			double rowBegin = 0.0;
			// With divider 1 a step is one whole field width; it is reused below as the stand
			// count per axis line.
			int divider = 1;		// Intermediate steps for the stand distance
			double stangAway = props.FieldSize.x / divider;
			double betw = 0.004; // 4 mm overlap at the profile ends
			for (int fieldColumn = 0; fieldColumn < countX; ++fieldColumn) {
				if(fields[fieldColumn, fieldRow].PlaceModule) {
					// Read out the position associated with the grid field
					Vector2 fieldP = GetGridFieldPoint(fieldColumn, fieldRow); // Struct also copy
					// Move the start point to the module edge
					fieldP.x -= props.FieldSize.x * 0.5;
					bool lastSolarmodul;
					// A run opens at a module whose left neighbour is empty or that sits in column
					// 0; rowBegin is its left edge.
					if(!betweenSolarmodul) {
						int indexBack = fieldColumn - 1;
						if (indexBack >= 0) {
							betweenSolarmodul = fields[indexBack, fieldRow].PlaceModule;
							if (!betweenSolarmodul) {
								rowBegin = fieldP.x; // save value of x
								betweenSolarmodul = true;
							}
						} else {
							// first position, no place module with index smaller zero
							betweenSolarmodul = true;
							rowBegin = fieldP.x; // save value of x
						}
					}

					int indexForward = fieldColumn + 1;
					if (indexForward < countX) {
						lastSolarmodul = !fields[indexForward, fieldRow].PlaceModule;
					}
					 else {
						lastSolarmodul = true;
					}

					// With stands on the ends, each module adds a stand at its left edge, and the
					// last module of a run also at its right edge.
					if (props.StandOnTheEnds) {
						linesStand.Add(new Vector2(fieldP.x, fieldP.y));
					}
					fieldP.x += stangAway;
					if (lastSolarmodul) {
						if (props.StandOnTheEnds) {
							linesStand.Add(new Vector2(fieldP.x, fieldP.y));
						}
						// The axis line sits half a stand length below the field centre line.
						double pos = fieldP.y - props.StandLengthY / 2;
						// The line is lengthened by betw at both ends, e.g. a run from 0 to 3.0
						// gives a line from -0.004 to 3.004.
						linesAxis.Add(new Line3(new Vector3(rowBegin - betw, pos, 0), new Vector3(fieldP.x + betw, pos, 0)));
						betweenSolarmodul = false;
					}
				}
			}

			// Distribute stands along the axis lines
			if (!props.StandOnTheEnds) {
			   foreach (Line3 line in linesAxis) {

					// The overlap is removed again so stands are spread over the true run length;
					// near-zero runs get none.
					double lengthLine = line.Length - 2 * betw;
					if (lengthLine < 0.001) {
						continue;
					}
					// Example: length 5.0 and StandDistance 1.2 give intrest 4, nolap 4.8, diff
					// 0.2, so the first stand moves by 0.1 and five stands are placed.
					int intrest = (int)(lengthLine / props.StandDistance);
					double nolap = props.StandDistance * intrest;
					double diff = lengthLine - nolap;
					double posY = line.p1.y + props.StandLengthY / 2;
							divider = intrest;
							double posX = line.p1.x + betw;

					// A remainder up to 0.6 is split across both ends; a larger one adds one more
					// stand placed exactly at the run end.
					if (diff <= 0.6) {
						posX += diff / 2.0; // centering
					} else {
						divider++;
					}

					// Place the stands
					for (int i = 0; i <= divider; i++) {
						// Only the extra stand exceeds intrest; it is pinned to the end, not
						// placed a full StandDistance further on.
						if (i > intrest) {
							posX = line.p1.x + betw + lengthLine;
						}

						linesStand.Add(new Vector2(posX, posY));
						posX += props.StandDistance;

					}

				}
			}

			// Add Line 3D
			if (linesAxis.Count > 0) {
					// Lists are copied into arrays only when filled, so an empty result stays
					// null.
					gridRows[fieldRow].AxisCoords = new Line3[linesAxis.Count];
				for (int i = 0; i < linesAxis.Count; ++i) {
					gridRows[fieldRow].AxisCoords[i] = linesAxis[i];
				}
			}
			// Add Line Stand
			if (linesStand.Count > 0) {
				gridRows[fieldRow].StandCoords = new Vector2[linesStand.Count];
				for (int i = 0; i < linesStand.Count; ++i) {
						gridRows[fieldRow].StandCoords[i] = linesStand[i];
				}
			}
		} // ComputeRowCoordinates(countX, fieldRow, props)
		#endregion // Methods
	} // GenericFlatRoof
} // Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard
