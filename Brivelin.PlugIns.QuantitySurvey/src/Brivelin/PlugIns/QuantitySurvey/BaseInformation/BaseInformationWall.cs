using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// The quantities of a wall and its layers.
    /// </summary>
    public class BaseInformationWall
    {
        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public BaseInformationWall(AnyBaseInformation information)
        {
            Identifier = information.FeatureList[1];
            WallType = information.FeatureList[2];
            Length = information.FeatureList[3];
            Height = information.FeatureList[4];
            Thickness = information.FeatureList[5];
            Area = information.FeatureList[6];
            Volume = information.FeatureList[7];
        }

        public string Identifier { get; set; }

        public string WallType { get; set; }

        public string Length { get; set; }

        public string Height { get; set; }

        public string Thickness { get; set; }

        public string Area { get; set; }

        public string Volume { get; set; }

        public List<BaseInformationWallLayer> LayerInfoList { get; set; } = new List<BaseInformationWallLayer>();
    }
}
