/*
 * Two orientations, horizontal and vertical, for a module.
 */
namespace Brivelin.PlugIns.SolarPlants.Flat.FlatBase
{
    enum eModulOrientation
    {
        horizontal,
        vertical
    }
}
