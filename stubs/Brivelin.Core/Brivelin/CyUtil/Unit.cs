// Stand-in for the program's missing core framework.
using System;
using System.Globalization;

namespace Brivelin.CyUtil
{
	/// <summary>A display unit: its factor from model units (metres), its symbol and its decimals.</summary>
	public class Unit : ICloneable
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
		public static Brivelin.CyCore.UnitFlags Flags { get; set; }

		public string Symbol { get; private set; }

		/// <summary>The symbol (the name the reports use).</summary>
		public string Token
		{
			get { return Symbol; }
		}

		/// <summary>The unit's description as the program shows it (its token is the symbol).</summary>
		public UnitDescription DefaultDescription
		{
			get { return new UnitDescription(Symbol); }
		}

		/// <summary>The description the views show (the same as <see cref="DefaultDescription"/>).</summary>
		public UnitDescription PresentationDescription
		{
			get { return DefaultDescription; }
		}

		/// <summary>The value (in model units) in this unit.</summary>
		public double GetPresentationValue(double value)
		{
			return value / Factor;
		}

		public double Factor { get; private set; }

		public int Decimals { get; private set; }

		/// <summary>The value (in model units) in this unit with the decimals given, with the symbol when asked.</summary>
		public string FormatValue(double value, bool withSymbol, int decimals)
		{
			string text = (value / Factor).ToString("F" + decimals, CultureInfo.CurrentCulture);
			return withSymbol ? text + " " + Symbol : text;
		}

		/// <summary>The value (in model units) in this unit, with the symbol when asked.</summary>

		public string FormatValue(double value, bool withSymbol)
		{
			string text = (value / Factor).ToString("F" + Decimals, CultureInfo.CurrentCulture);
			return withSymbol ? text + " " + Symbol : text;
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
