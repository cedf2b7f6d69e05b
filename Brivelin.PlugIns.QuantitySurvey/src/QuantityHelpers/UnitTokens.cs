/*
 * Reads the default unit tokens for length, area and volume from GlobalConfig.Units, indexed by
 * UnitType, once when the class is initialized.
 */
using Brivelin.CyUtil;

namespace QuantityHelpers
{
    internal static class UnitTokens
    {
        internal static string LengthUnitToken = GlobalConfig.Units[(int)UnitType.Length].DefaultDescription.Token;
        internal static string AreaUnitToken = GlobalConfig.Units[(int)UnitType.Area].DefaultDescription.Token;
        internal static string VolumeUnitToken = GlobalConfig.Units[(int)UnitType.Volume].DefaultDescription.Token;
    }
}
