namespace Brivelin.PlugIns.SolarPlants.Flat.Tools
{
    using System.Collections.Generic;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.PlugIns.SolarPlants.PartsList;
    using Brivelin.CyCore;
    using Brivelin.CyMath;
    /// <summary>
    /// Represents a hole in a flat roof area.
    /// </summary>
    public interface IChooseAreaHoleTool
    {
        /// <summary>
        /// Gives one hole polygon per view map.
        /// </summary>
        IDictionary<IViewMapGeo, Poly3> ViewMapPolys
        {
            get;
        }
    }
    /// <summary>
    /// Cares for all operations that have to be done when  poly areas are drawn.
    /// </summary>
    public interface IPolyAreaToolExtended
    {
        /// <summary>
        /// Builds the area polygon for the given point.
        /// </summary>
        Poly3 CreatePolygon(Vector3 point);
        /// <summary>
        /// A distance value that callers can read and change.
        /// </summary>
        double Distance
        {
            get; set;
        }
        /// <summary>
        /// The area properties the polygon belongs to.
        /// </summary>
        SolarAreaProperties AreaProps
        {
            get;
        }
        
    }
}
