/*
 * Groups the RoofInformationItem results of one building under its name, starting with an empty
 * list.
 */
using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.Roof
{
	public class RoofInformationItemCollection
	{
		public RoofInformationItemCollection(string chosenBuilding)
		{
			BuildingName = chosenBuilding;
			RoofInformationItems = new List<RoofInformationItem>();
		}

		public string BuildingName { get; set; }
		public List<RoofInformationItem> RoofInformationItems { get; set; }
	}
}
