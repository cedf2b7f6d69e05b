// vim: set noet ts=4 sw=4 ai fo=croql ru:
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;

namespace Brivelin.PlugIns.Quantities.Export
{
	/// <summary>
	/// Snapshot of one room's quantities, taken once in the constructor; afterwards the properties
	/// are plain stored values and are not recomputed.
	/// </summary>
	public class RoomInfo
	{
		private string name;
		private double areaFloor;
		private string areaFormulaFloor;
		/// <summary>
		/// Not filled by the constructor; it stays 0 until set.
		/// </summary>
		private double wallArea;
		private RoomAreaProperties.BoundaryType bound;
		private string roomType;
		private double areaContactSurface;
		private double volumeContour;
		private string areaFormulaWoFlV;
		private double areaDin277;
		private string areaFormulaDin277;
		private double volumeDin277;
		private string volumeFormulaDin277;

		public RoomInfo(BRoom room)
		{
			// Any area result may be null; the area then stays 0 and the formula stays null. Most
			// formula getters turn a null formula into an empty string.
			AreaResult areaResult = room.GetAreaResult(new object[]
			{
				BRoom.AreaType.ContourFloorNet
			});
			if (areaResult != null)
			{
				this.areaFloor = areaResult.Area;
				this.areaFormulaFloor = areaResult.Formula;
			}
			this.volumeContour = room.GetVolume(new object[]
			{
				BRoom.VolumeType.Contour
			});
			areaResult = room.GetAreaResult(new object[]
			{
				BRoom.AreaType.Din277
			});
			if (areaResult != null)
			{
				this.areaDin277 = areaResult.Area;
				this.areaFormulaDin277 = areaResult.Formula;
			}
			this.volumeDin277 = room.GetVolume(new object[]
			{
				BRoom.VolumeType.Din277
			});
			// The DIN 277 volume value comes from GetVolume above, while its formula text is read
			// from a separate volume result.
			VolumeResult volumeResult = room.GetVolumeResult(new object[]
			{
				BRoom.VolumeType.Din277
			});
			if (volumeResult != null)
			{
				this.volumeFormulaDin277 = volumeResult.Formula;
			}
			// The room type text is the localized name option of the AEC table category for the
			// room's area type entry; its value is read further down.
			Brivelin.CyUtil.Configuration.CyConfigOption cyConfigOption = Brivelin.CyAEC.AECManager.AecTables.FindCategory(room.AreaProps.AreaTypeEntry).Options["LocalizedName"];
			this.bound = room.AreaProps.Bounds;
			areaResult = room.GetAreaResult(new object[]
			{
				BRoom.AreaType.ContourContactSurfaceWoFlv
			});
			if (areaResult != null)
			{
				RoomAreaProperties roomAreaProperties = room.Properties.GetTypedObject(typeof(RoomAreaProperties)) as RoomAreaProperties;
				// The contact surface area is scaled by the room's contribution factor, or by 1 if
				// the room has no RoomAreaProperties. Example: area 20 with factor 0.5 gives 10,
				// and the formula is wrapped as "(...) * 0.5". Without RoomAreaProperties the
				// formula stays null.
				this.areaContactSurface = areaResult.Area * ((roomAreaProperties != null) ? roomAreaProperties.ContributionFactor : 1.0);
				if (roomAreaProperties != null)
				{
					if (roomAreaProperties.ContributionFactor == 1.0)
					{
						this.areaFormulaWoFlV = areaResult.Formula;
					}
					else
					{
						// The factor is appended through default double-to-string conversion, so
						// its decimal separator follows the current culture.
						this.areaFormulaWoFlV = "(" + areaResult.Formula + ") * " + roomAreaProperties.ContributionFactor;
					}
				}
			}
			this.roomType = cyConfigOption.Value.ToString();
			this.name = room.Props.ObjectName;
		}

		public string AreaFormulaDin277
		{
			get
			{
				return this.areaFormulaDin277;
			}
			set
			{
				this.areaFormulaDin277 = value;
			}
		}

		public string AreaFormulaWoFlV
		{
			get
			{
				if (this.areaFormulaWoFlV == null)
				{
					return string.Empty;
				}
				return this.areaFormulaWoFlV;
			}
			set
			{
				this.areaFormulaWoFlV = value;
			}
		}

		public string AreaFormulaFloor
		{
			get
			{
				if (this.areaFormulaFloor == null)
				{
					return string.Empty;
				}
				return this.areaFormulaFloor;
			}
			set
			{
				this.areaFormulaFloor = value;
			}
		}

		public double AreaWoFlV
		{
			get
			{
				return this.areaContactSurface;
			}
			set
			{
				this.areaContactSurface = value;
			}
		}

		public double AreaDin277
		{
			get
			{
				return this.areaDin277;
			}
			set
			{
				this.areaDin277 = value;
			}
		}

		public double VolumeDin277
		{
			get
			{
				return this.volumeDin277;
			}
			set
			{
				this.volumeDin277 = value;
			}
		}

		public double VolumeContour
		{
			get
			{
				return this.volumeContour;
			}
			set
			{
				this.volumeContour = value;
			}
		}

		public double AreaFloor
		{
			get
			{
				return this.areaFloor;
			}
			set
			{
				this.areaFloor = value;
			}
		}

		/// <summary>
		/// Net floor area minus the weighted contact surface; for example, 20 - 10 gives 10.
		/// </summary>
		public double SubstractionAreaWoFlV
		{
			get
			{
				return this.areaFloor - this.AreaWoFlV;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public string RoomType
		{
			get
			{
				return this.roomType;
			}
			set
			{
				this.roomType = value;
			}
		}

		public double WallArea
		{
			get
			{
				return this.wallArea;
			}
			set
			{
				this.wallArea = value;
			}
		}

		public RoomAreaProperties.BoundaryType Bounds
		{
			get
			{
				return this.bound;
			}
			set
			{
				this.bound = value;
			}
		}

		public string VolumeFormulaDin277
		{
			get
			{
				if (this.volumeFormulaDin277 == null)
				{
					return string.Empty;
				}
				// The returned text is capped at 1750 characters, while the full formula remains
				// stored.
				if (this.volumeFormulaDin277.Length > 1750)
				{
					return this.volumeFormulaDin277.Substring(0, 1750);
				}
				return this.volumeFormulaDin277;
			}
			set
			{
				this.volumeFormulaDin277 = value;
			}
		}
	}
}
