using System.Collections.Generic;
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyUtil;
using Brivelin.CyMath;
using Brivelin.CyCore.V2D;


namespace Brivelin.PlugIns.QuantitySurvey.Facade
{

    /// <summary>
    ///  A container class for storing the wall and window information for one wall.
    /// </summary>
    /// 
    public class FacadeWallInfoCollection
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="FacadeWallInfoCollection" /> class.
        /// </summary>
        /// 
        public FacadeWallInfoCollection()
        {
            // A new instance starts with an empty list, a 1 by 1 placeholder bitmap and an empty
            // name, so none of the three is null.
            FacadeWallInfos = new List<FacadeWallInfo>();
            FacadeBitmap = new Bitmap(1, 1);
            FacadeName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FacadeWallInfoCollection" /> class.
        /// </summary>
        /// <param name="facadeWallInfoCollection">The source facade wall information collection.</param>
        public FacadeWallInfoCollection(FacadeWallInfoCollection facadeWallInfoCollection)
        {
            // Copy constructor: the bitmap and the list are new objects, so adding or removing
            // entries does not affect the source. The FacadeWallInfo entries themselves are shared
            // with the source.
            FacadeBitmap = new Bitmap(facadeWallInfoCollection.FacadeBitmap);
            FacadeWallInfos = new List<FacadeWallInfo>(facadeWallInfoCollection.FacadeWallInfos);
            FacadeName = facadeWallInfoCollection.FacadeName;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the list of facade wall information.
        /// </summary>
        public List<FacadeWallInfo> FacadeWallInfos { get; set; }

        /// <summary>
        /// Gets or sets the facade bitmap.
        /// </summary>
        public Bitmap FacadeBitmap { get; set; }

        /// <summary>
        /// Gets or sets the name of the facade.
        /// </summary>
        public string FacadeName { get; set; }

        #endregion
    }
}
