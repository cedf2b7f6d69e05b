// Stand-in for the program's missing core framework.
using Brivelin.CyUtil;

namespace Brivelin.CyCore
{
    /// <summary>The display units, indexed by <see cref="Brivelin.CyUtil.UnitType"/>: the first for lengths, the second for dimensions,
    /// 10 for areas, 11 for volumes and 15 for energy (kWh of the Wh that the solar yield counts; the others are not set).</summary>
    public class UnitSettings : CyGUI.Base.CyDialogData
    {
        public Unit[] Units { get; } = { new Unit("m", 1.0, 3), new Unit("cm", 0.01, 1), null, null, null, null, null, null, null, null,
                                         new Unit("m²", 1.0, 2), new Unit("m³", 1.0, 3), null, null, null, new Unit("kWh", 1000.0, 2) };

        /// <summary>How the settings show lengths.</summary>
        public UnitFlags Flags { get; set; }

        public override void CopyValuesTo(CyGUI.Base.CyDialogData destination)
        {
            UnitSettings target = destination as UnitSettings;
            if (target == null)
                return;
            System.Array.Copy(Units, target.Units, Units.Length);
            target.Flags = Flags;
        }

        public override object Clone()
        {
            UnitSettings copy = new UnitSettings();
            CopyValuesTo(copy);
            return copy;
        }
    }
}
