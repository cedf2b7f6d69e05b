/*
 * Holds one building's name, area formula and area as the caller passes them, plus the StoryInfo
 * entries the exporter fills. Each sum property walks the story list on every read and adds one
 * StoryInfo value per story, so it changes as stories are added and gives 0.0 when the list is
 * empty.
 */
using System;
using System.Collections.Generic;

namespace Brivelin.PlugIns.Quantities.Export
{
	public class BuildingInfo
	{
		private String name;
		private String areaFormula;
		private Double area;

		/// <summary>
		/// Created per instance, so StoryList is never null unless a caller assigns null through
		/// the setter.
		/// </summary>
		private List<StoryInfo> storyInfoList = new List<StoryInfo>();
		
		public BuildingInfo(String name, String areaFormula, Double area)
		{
			this.name = name;
			this.areaFormula = areaFormula;
			this.area = area;
		}

		public String Name
		{
			get{ return this.name;}
			set{ this.name = value;}
		}

		public String AreaFormula
		{
			get{ return this.areaFormula;}
			set{ this.areaFormula = value;}
		}

		public Double Area
		{
			get{ return this.area;}
			set{ this.area = value;}
		}

		public List<StoryInfo> StoryList
		{
			get{ return this.storyInfoList;}
			set{ this.storyInfoList = value;}
		}

		/// <summary>
		/// Independent of Area: Area is the value handed in (the exporter passes the building's cut
		/// area), while this adds up the stories, so the two can differ.
		/// </summary>
		public Double StoryAreaSum
		{
			get
			{
				Double sum = 0.0;

				foreach(StoryInfo sInfo in this.StoryList)
				{
					sum += sInfo.Area;
				}

				return sum;
			}
		}

		/// <summary>
		/// SumA, SumB and SumC follow the same pattern, each adding the like-named StoryInfo value.
		/// </summary>
		public Double SumA
		{
			get
			{
				Double sum = 0.0;

				foreach(StoryInfo sInfo in this.storyInfoList)
				{
					sum += sInfo.SumA;
				}

				return sum;
			}
		}

		public Double SumB
		{
			get
			{
				Double sum = 0.0;

				foreach(StoryInfo sInfo in this.storyInfoList)
				{
					sum += sInfo.SumB;
				}

				return sum;
			}
		}

		public Double SumC
		{
			get
			{
				Double sum = 0.0;

				foreach(StoryInfo sInfo in this.storyInfoList)
				{
					sum += sInfo.SumC;
				}

				return sum;
			}
		}

		public Double SumVolume
		{
			get
			{
				Double sum = 0.0;

				foreach(StoryInfo sInfo in this.storyInfoList)
				{
					sum += sInfo.Volume;
				}
				
				return sum;
			}
		}

		/// <summary>
		/// Uses NetRoomVolume, where SumVolume above uses each story's Volume.
		/// </summary>
		public Double SumVolumeNet
		{
			get
			{
				Double sum = 0.0;

				foreach(StoryInfo sInfo in this.StoryList)
				{
					sum += sInfo.NetRoomVolume;
				}
				
				return sum;
			}
		}
	}
}
