// Stand-in for the program's missing core framework.
using System.Globalization;

namespace Brivelin.CyCore
{
    /// <summary>A unit of length: its factor to model units (metres) and its symbol.</summary>
    public class Unit
    {
        public Unit(string symbol, double factor, int decimals)
        {
            Symbol = symbol;
            Factor = factor;
            Decimals = decimals;
        }

        /// <summary>A copy of the unit.</summary>
        public Unit(Unit source) : this(source.Symbol, source.Factor, source.Decimals)
        {
        }

        /// <summary>How lengths are shown across the program.</summary>
        public static UnitFlags Flags { get; set; }

        public string Symbol { get; private set; }

        public double Factor { get; private set; }

        public int Decimals { get; private set; }

        /// <summary>The value (in model units) in this unit, with the symbol when asked.</summary>
        public string FormatValue(double value, bool withSymbol)
        {
            string text = (value / Factor).ToString("F" + Decimals, CultureInfo.CurrentCulture);
            return withSymbol ? text + " " + Symbol : text;
        }
    }
}
