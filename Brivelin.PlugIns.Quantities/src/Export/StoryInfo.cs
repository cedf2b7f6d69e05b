// vim: set noet ts=4 sw=4 ai fo=croql ru:
using System.Collections.Generic;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;

namespace Brivelin.PlugIns.Quantities.Export
{
	/// <summary>
	/// Summary of one story. Area and volume, with their formulas, come from the story's own
	/// results. The DIN 277 room list is filled by the caller and is what the boundary sums and the
	/// net room volume are computed from.
	/// </summary>
	public class StoryInfo
	{
		private string name;
		private string formula;
		private double area;
		private readonly double volume;
		private string volumeFormula;
		private List<RoomInfo> roomListDin277 = new List<RoomInfo>();
		public StoryInfo(BStory story)
		{
			AreaResult areaResult = story.GetAreaResult(new object[0]);
			this.name = story.Props.ObjectName;
			if (areaResult != null && areaResult.Formula != null)
			{
				this.formula = areaResult.Formula;
			}
			else
			{
				this.formula = string.Empty;
			}
			if (areaResult != null)
			{
				this.area = areaResult.Area;
			}
			else
			{
				this.area = 0.0;
			}
			VolumeResult volumeResult = story.GetVolumeResult(new object[0]);
			// The volume is taken only when both the result and its solid exist. Otherwise it
			// stays 0 and the formula is empty; being readonly, it is set only here.
			if (volumeResult != null && volumeResult.Solid != null)
			{
				this.volume = volumeResult.Solid.Volume();
				this.volumeFormula = volumeResult.Formula;
				return;
			}
			this.volumeFormula = string.Empty;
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

		public string AreaFormula
		{
			get
			{
				return this.formula;
			}
			set
			{
				this.formula = value;
			}
		}

		public double Area
		{
			get
			{
				return this.area;
			}
			set
			{
				this.area = value;
			}
		}

		public List<RoomInfo> RoomListDin277
		{
			get
			{
				return this.roomListDin277;
			}
			set
			{
				this.roomListDin277 = value;
			}
		}

		/// <summary>
		/// Sums the DIN 277 areas of rooms with boundary type A; SumB and SumC do the same for B
		/// and C. Example: rooms A 12, B 5 and A 8 give SumA 20, SumB 5 and SumC 0.
		/// </summary>
		public double SumA
		{
			get
			{
				double sum = 0.0;
				foreach (RoomInfo room in this.roomListDin277)
				{
					if (room.Bounds == RoomAreaProperties.BoundaryType.A)
					{
						sum += room.AreaDin277;
					}
				}
				return sum;
			}
		}

		public double SumB
		{
			get
			{
				double sum = 0.0;
				foreach (RoomInfo room in this.roomListDin277)
				{
					if (room.Bounds == RoomAreaProperties.BoundaryType.B)
					{
						sum += room.AreaDin277;
					}
				}
				return sum;
			}
		}

		public double SumC
		{
			get
			{
				double sum = 0.0;
				foreach (RoomInfo room in this.roomListDin277)
				{
					if (room.Bounds == RoomAreaProperties.BoundaryType.C)
					{
						sum += room.AreaDin277;
					}
				}
				return sum;
			}
		}

		public double Volume
		{
			get
			{
				return this.volume;
			}
		}

		public string VolumeFormula
		{
			get
			{
				if (this.volumeFormula == null)
				{
					return string.Empty;
				}
				// Capped at 1750 characters on read, like the room formulas.
				if (this.volumeFormula.Length > 1750)
				{
					return this.volumeFormula.Substring(0, 1750);
				}
				return this.volumeFormula;
			}
			set
			{
				this.volumeFormula = value;
			}
		}

		/// <summary>
		/// Adds up the DIN 277 volumes of all listed rooms, whatever their boundary type.
		/// </summary>
		public double NetRoomVolume
		{
			get
			{
				double sum = 0.0;
				foreach (RoomInfo room in this.roomListDin277)
				{
					sum += room.VolumeDin277;
				}
				return sum;
			}
		}
	}
}
