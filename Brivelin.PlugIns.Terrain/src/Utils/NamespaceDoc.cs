// The excavation files import this namespace (Brivelin.PlugIns.Terrain.Utils); the excavation record they
// use is ExcavationInfo (Excavation/ExcavationInfo.cs), so nothing else of it is needed.
namespace Brivelin.PlugIns.Terrain.Utils
{
}
