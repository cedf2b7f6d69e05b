/*
 * Before the base writer runs, Write builds an object graph from the active document and stores it
 * in genericExportList. The kind of Props decides the shape. Living-area data gives a flat list of
 * ApartmentInfo. DIN 277 data gives BuildingInfo entries holding StoryInfo and RoomInfo, plus the
 * ShowVolume and ShowArea export variables. In both cases only rooms whose guid is in RoomGuids
 * are taken.
 */
using System;
using System.Collections.Generic;

using Brivelin.CyCore;
using Brivelin.CyAEC;
using Brivelin.CyCore.Export;
using Brivelin.CyAEC.Model;
using Brivelin.PlugIns.Quantities.Export;

namespace Brivelin.PlugIns.Quantities
{
	/// <summary>
	/// Collects the rooms selected in RoomGuids and hands them to the report writer, either as
	/// apartments for living area or as buildings and storeys for floor area.
	/// </summary>
	class RoomBookDin277Exporter : AECReportWriter
	{
		#region Constructor

		internal RoomBookDin277Exporter(RoomBookExportData data, bool showDialog) : base(data, showDialog)
		{
		}
		#endregion
		
		#region Main processing functions
		public override ExportError Write(ExportMode exportMode)
		{
			// Stays null when Props is not room book data or matches neither branch, and is then
			// passed on as is.
			object data = null;
			RoomBookExportData readData = this.Props as RoomBookExportData;

			BEnvironment env = AECManager.GetEnvironment(CyCore.Application.ActiveDocument);
			List<ApartmentInfo> apartmentInfoList = new List<ApartmentInfo>();

			if( env != null )
			{
				if( readData != null)
				{
					if(readData is RoomBookWoFlVExportData)
					{
						List<ApartmentInfo> tmpApartmentInfoList = new List<ApartmentInfo>();

						foreach(BBuilding building in env.Buildings)
						{
							// Collects the building's selected rooms that belong to no apartment;
							// it uses the building name for both names, marks itself enclosed, and
							// has no sheds or garages.
							ApartmentInfo extraBuildingInfo = new ApartmentInfo(building.Props.ObjectName, 0, 0, building.Apartments.Count,
								building.Props.ObjectName, true);

							foreach(BApartment apartment in building.Apartments)
							{
								ApartmentProperties apartmentProperties = (apartment.Properties.GetTypedObject(typeof(ApartmentProperties)) as ApartmentProperties);
								
								// Sheds and garages stay 0; only IsEnclosed is read, and it
								// defaults to true when the apartment has no ApartmentProperties.
								int nrShed = 0;
								int nrGarages = 0;
								bool isEnclosed = true;
								
								if ( apartmentProperties != null )
								{									
									isEnclosed = apartmentProperties.IsEnclosed;
								}

								ApartmentInfo apartmentInfo = new ApartmentInfo(apartment.Props.ObjectName, nrShed, nrGarages, building.Apartments.Count,
									building.Props.ObjectName, isEnclosed);

								foreach (BRoom room in apartment.Props.Rooms)
								{
									if ( readData.RoomGuids.Contains( room.ObjectGuid ) )
									{
										RoomInfo roomInfo = new RoomInfo(room);
										apartmentInfo.RoomList.Add(roomInfo);
									}
								}

								// Added even when none of its rooms is selected.
								apartmentInfoList.Add(apartmentInfo);
							}

							foreach(BStory story in building.Stories)
							{
								foreach(BRoom room in story.Rooms)
								{
									if (room.Props.Apartment == null && readData.RoomGuids.Contains (room.ObjectGuid))
									{
										RoomInfo roomInfo = new RoomInfo(room);
										extraBuildingInfo.RoomList.Add(roomInfo);
									}
								}
							}

							// A building group is kept only if it holds at least one selected
							// room.
							if(extraBuildingInfo.RoomList.Count > 0)
							{
								tmpApartmentInfoList.Add(extraBuildingInfo);
							}
						}

						// The building groups come after all apartments; for buildings A and B
						// with apartments A1 and B1, the order is A1, B1, then A's group, then B's
						// group.
						apartmentInfoList.AddRange(tmpApartmentInfoList);
						data = apartmentInfoList;
					}
					else if(readData is RoomBookDIN277ExportData)
					{
						List<BuildingInfo> buildingInfoList = new List<BuildingInfo>();

						foreach(BBuilding building in env.Buildings)
						{
							// The building's area and formula come from the cut area type.
							CyCore.Quantities.AreaResult areaResult = building.GetAreaResult(new object[1] { BRoom.AreaType.Cut });
							BuildingInfo buildingInfo = new BuildingInfo(building.Props.ObjectName, areaResult.Formula, areaResult.Area);

							foreach(BStory story in building.Stories)
							{
								StoryInfo storyInfo = new StoryInfo(story);

								List<RoomInfo> tmpInternalSpace = new List<RoomInfo>();
								List<RoomInfo> tmpExternalSpace = new List<RoomInfo>();
								List<RoomInfo> tmpUncompletedSpace = new List<RoomInfo>();

								foreach(BRoom room in story.Rooms)
								{
									if ( readData.RoomGuids.Contains( room.ObjectGuid ))
									{
										RoomInfo roomInfo = new RoomInfo(room);

										// Rooms are grouped by boundary type; a selected room with
										// any other boundary value is left out.
										if(room.AreaProps.Bounds == RoomAreaProperties.BoundaryType.Boundaries)
											tmpInternalSpace.Add(roomInfo);
										else if(room.AreaProps.Bounds == RoomAreaProperties.BoundaryType.BoundariesExternal)
											tmpExternalSpace.Add(roomInfo);
										else if(room.AreaProps.Bounds == RoomAreaProperties.BoundaryType.NoBoundaries)
											tmpUncompletedSpace.Add(roomInfo);
									}
								}

								// Fixes the list order as internal, then external, then
								// uncompleted, whatever order the rooms had in the storey.
								storyInfo.RoomListDin277.AddRange(tmpInternalSpace);
								storyInfo.RoomListDin277.AddRange(tmpExternalSpace);
								storyInfo.RoomListDin277.AddRange(tmpUncompletedSpace);

								// Stories and buildings with no selected rooms are left out of the
								// export.
								if(storyInfo.RoomListDin277.Count > 0)
								{
									buildingInfo.StoryList.Add(storyInfo);
								}
							} 								
							if ( buildingInfo.StoryList.Count > 0 )
							{
								buildingInfoList.Add( buildingInfo );
							}
						}

						data = buildingInfoList;

						RoomBookDIN277ExportData din77Data = readData as RoomBookDIN277ExportData;
						
						// The variable names come from the resources.
						this.ExportVariables.Add(ResourceHelper.GetString("strExportShowVolume"), din77Data.ShowVolume);
						this.ExportVariables.Add(ResourceHelper.GetString("strExportShowArea"), din77Data.ShowArea);
					}
				}
			}
			else
			{
				return ExportError.FileNotCreated;
			}

			this.genericExportList = data;

			// Only Write mode needs an export file; other modes go straight to the base writer.
			if(exportMode == ExportMode.Write && GetExportFile() == false )
				return ExportError.NoOrWrongFileSupplied;

			return base.Write(exportMode);
		}
		#endregion
	}
}
