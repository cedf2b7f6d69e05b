// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A terrain element with an area and what it digs out of the terrain.</summary>
    public interface ITerrainAreaAndVolumeProvider
    {
        double Area { get; }

        CySolid.Solid ExcavationSolid { get; }
    }
}
