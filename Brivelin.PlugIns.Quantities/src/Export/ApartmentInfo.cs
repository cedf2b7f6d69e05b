/*
 * Holds the room list and counts for one apartment, or for one building's rooms that belong to no
 * apartment, as the exporter in this document builds them for the living-area room book. AreaSum
 * adds up the AreaWoFlV of whatever rooms are in the current list, so the total always reflects
 * the list as it is at the time of reading.
 */
using System;
using System.Collections.Generic;

namespace Brivelin.PlugIns.Quantities.Export
{
	public class ApartmentInfo
	{
		String name;
		String buildingName;
		bool enclosed;

		List<RoomInfo> RoomInfoList = new List<RoomInfo>();
		Int32 sheds;
		Int32 garages;
		Int32 apartmentsCount;

		public ApartmentInfo(String name, Int32 sheds, Int32 garages, Int32 apartmentsCount, String buildingName,Boolean isEnclosed)
		{
			this.name = name;
			this.sheds = sheds;
			this.garages = garages;
			this.RoomInfoList = new List<RoomInfo>();
			this.apartmentsCount = apartmentsCount;
			this.buildingName = buildingName;
			this.enclosed = isEnclosed;
		}

		/// <summary>
		/// The setter replaces the whole list, and AreaSum then reads the new list.
		/// </summary>
		public List<RoomInfo> RoomList
		{
			get{ return this.RoomInfoList;}
			set{ this.RoomInfoList = value;}
		}

		public String Name
		{
			get{ return this.name;}
			set{ this.name = value;}
		}

		public Int32 Sheds
		{
			get{ return this.sheds;}
			set{ this.sheds = value;}
		}

		public Int32 Garages
		{
			get{ return this.garages;}
			set{ this.garages = value;}
		}

		public Int32 ApartmentsCount
		{
			get{ return this.apartmentsCount;}
			set{ this.apartmentsCount = value;}
		}

		public String BuildingName
		{
			get{ return this.buildingName;}
			set{ this.buildingName = value;}
		}

		public Boolean IsEnclosed
		{
			get{ return this.enclosed; }
			set{ this.enclosed = value; }
		}

		/// <summary>
		/// Recomputed on every read; an empty list gives 0.0, and rooms of 12.5 and 20.0 give 32.5.
		/// </summary>
		public Double AreaSum
		{
			get
			{
				Double sum = 0.0;

				foreach(RoomInfo roomInfo in this.RoomInfoList)
				{
					sum += roomInfo.AreaWoFlV;
				}

				return sum;
			}
		}
	}
}
