// Stand-in for the program's missing core framework.
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;

namespace Brivelin.CyCore.Quantities
{
    /// <summary>A measured volume: its formula, and its solid with the solid's pieces where the CAD engine built them.</summary>
    public class VolumeResult
    {
        public VolumeResult(string formula, Solid solid, SolidCollList result)
        {
            Formula = formula;
            Solid = solid;
            Result = result;
        }

        public string Formula { get; private set; }

        public Solid Solid { get; private set; }

        public SolidCollList Result { get; private set; }
    }
}
