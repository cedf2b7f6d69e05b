// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Model
{
    /// <summary>The terrain's model: how a form combines with it.</summary>
    public static class BTerrain
    {
        /// <summary>
        /// How a terrain form goes into the terrain: as a form of its own (Shaper), or as the height points it
        /// makes (HeightPoints, which the form tools also call Add, Replace, HOLLOW and ObjectAndHeightPoints).
        /// </summary>
        public enum TerrainOp
        {
            Shaper,
            HeightPoints,
            Add = HeightPoints,
            Replace = HeightPoints,
            HOLLOW = HeightPoints,
            ObjectAndHeightPoints = HeightPoints,
        }
    }
}
