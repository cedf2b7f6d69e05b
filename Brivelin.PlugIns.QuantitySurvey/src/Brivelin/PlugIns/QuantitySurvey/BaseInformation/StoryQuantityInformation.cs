/*
 * Carries one story's name, height, area and volume as display strings, together with one list of
 * information objects per element kind. The converting constructor reads these four values from
 * positions 1 to 4 of a row's FeatureList, in that order, and leaves position 0 unread. The
 * parameterless constructor leaves all four null for callers to set.
 */
using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// The quantities of one story and the elements in it.
    /// </summary>
    public class StoryQuantityInformation
    {
        public StoryQuantityInformation()
        {
        }

        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public StoryQuantityInformation(AnyBaseInformation information)
        {
            // FeatureList needs at least five entries here. A shorter list makes the indexer throw
            // partway through, and the object is never returned.
            StoryName = information.FeatureList[1];
            Height = information.FeatureList[2];
            Area = information.FeatureList[3];
            Volume = information.FeatureList[4];
        }

        public string StoryName { get; set; }

        public string Height { get; set; }

        public string Area { get; set; }

        public string Volume { get; set; }

        /// <summary>
        /// Each list is created with the instance, so callers can add to it at once. It becomes
        /// null only if null is assigned through the setter.
        /// </summary>
        public List<BaseInformationRoom> RoomDetailsInformationList { get; set; } = new List<BaseInformationRoom>();

        public List<BaseInformationWall> WallDetailsInformationList { get; set; } = new List<BaseInformationWall>();

        public List<BaseInformationDoor> DoorDetailsInformationList { get; set; } = new List<BaseInformationDoor>();

        public List<BaseInformationWinCon> WinConDetailsInformationList { get; set; } = new List<BaseInformationWinCon>();

        public List<BaseInformationWin> WinDetailsInformationList { get; set; } = new List<BaseInformationWin>();

        public List<BaseInformationSupport> SuppDetailsInformationList { get; set; } = new List<BaseInformationSupport>();

        public List<BaseInformationCeiling> CeilDetailsInformationList { get; set; } = new List<BaseInformationCeiling>();

        public List<BaseInformationChimney> ChimDetailsInformationList { get; set; } = new List<BaseInformationChimney>();

        public List<BaseInformationRoof> RoofDetailsInformationList { get; set; } = new List<BaseInformationRoof>();

        public List<BaseInformationFoundation> FoundationDetailsInformationList { get; set; } = new List<BaseInformationFoundation>();

        public List<BaseInformationStripFoundation> StripFoundationDetailsInformationList { get; set; } = new List<BaseInformationStripFoundation>();
    }
}
