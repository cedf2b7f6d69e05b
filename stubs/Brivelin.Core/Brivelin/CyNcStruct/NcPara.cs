// Stand-in for the program's missing core framework.
using System;
using System.Globalization;
using Brivelin.CyUtil;

namespace Brivelin.CyNcStruct
{
	/// <summary>
	/// A named NC parameter: a fixed value, or a formula over other parameters (numbers, parameter
	/// names, + - * /, parentheses) that <see cref="ComputeValues"/> evaluates.
	/// </summary>
	[Serializable]
	public class NcPara : ICloneable
	{
		public string mName;
		public string mFormula;
		public NcParaValue mVal;

		public NcPara(string name, double value)
			: this(name, value, null)
		{
		}

		/// <summary>A formula without parameter names is evaluated at once.</summary>
		public NcPara(string name, double value, string formula)
		{
			mName = name;
			mFormula = formula;
			mVal.dVal = value;
			if (!string.IsNullOrEmpty(formula))
			{
				try
				{
					mVal.dVal = Evaluate(formula, null, null);
				}
				catch (BaseArgumentException)
				{
					// The formula names parameters; ComputeValues evaluates it.
				}
			}
		}

		public string Name { get { return mName; } }

		public string Formula { get { return mFormula; } }

		public object Clone()
		{
			return MemberwiseClone();
		}

		/// <summary>
		/// Evaluates the formula; names are looked up in the owner's parameters, then in the parent's.
		/// </summary>
		public void ComputeValues(NcBaseObj owner, NcParaCollection parentParameter)
		{
			if (!string.IsNullOrEmpty(mFormula))
			{
				mVal.dVal = Evaluate(mFormula, owner == null ? null : owner.Parameter, parentParameter);
			}
		}

		private static double Evaluate(string formula, NcParaCollection own, NcParaCollection parent)
		{
			int position = 0;
			double value = ParseSum(formula, ref position, own, parent);
			SkipBlanks(formula, ref position);
			if (position < formula.Length)
			{
				throw new BaseArgumentException("Unexpected '" + formula[position] + "' in formula '" + formula + "'.", "formula");
			}
			return value;
		}

		private static double ParseSum(string s, ref int i, NcParaCollection own, NcParaCollection parent)
		{
			double value = ParseProduct(s, ref i, own, parent);
			while (true)
			{
				SkipBlanks(s, ref i);
				if (i < s.Length && (s[i] == '+' || s[i] == '-'))
				{
					char op = s[i++];
					double right = ParseProduct(s, ref i, own, parent);
					value = op == '+' ? value + right : value - right;
				}
				else
				{
					return value;
				}
			}
		}

		private static double ParseProduct(string s, ref int i, NcParaCollection own, NcParaCollection parent)
		{
			double value = ParseFactor(s, ref i, own, parent);
			while (true)
			{
				SkipBlanks(s, ref i);
				if (i < s.Length && (s[i] == '*' || s[i] == '/'))
				{
					char op = s[i++];
					double right = ParseFactor(s, ref i, own, parent);
					value = op == '*' ? value * right : value / right;
				}
				else
				{
					return value;
				}
			}
		}

		private static double ParseFactor(string s, ref int i, NcParaCollection own, NcParaCollection parent)
		{
			SkipBlanks(s, ref i);
			if (i >= s.Length)
			{
				throw new BaseArgumentException("Formula '" + s + "' ends early.", "formula");
			}
			if (s[i] == '-' || s[i] == '+')
			{
				char sign = s[i++];
				double operand = ParseFactor(s, ref i, own, parent);
				return sign == '-' ? -operand : operand;
			}
			if (s[i] == '(')
			{
				i++;
				double value = ParseSum(s, ref i, own, parent);
				SkipBlanks(s, ref i);
				if (i >= s.Length || s[i] != ')')
				{
					throw new BaseArgumentException("Missing ')' in formula '" + s + "'.", "formula");
				}
				i++;
				return value;
			}
			int start = i;
			if (char.IsDigit(s[i]) || s[i] == '.')
			{
				while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' || s[i] == 'e' || s[i] == 'E'
					|| ((s[i] == '-' || s[i] == '+') && (s[i - 1] == 'e' || s[i - 1] == 'E'))))
				{
					i++;
				}
				return double.Parse(s.Substring(start, i - start), CultureInfo.InvariantCulture);
			}
			while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_'))
			{
				i++;
			}
			string name = s.Substring(start, i - start);
			NcPara para = null;
			if (name.Length > 0)
			{
				para = (own == null ? null : own.Find(name)) ?? (parent == null ? null : parent.Find(name));
			}
			if (para == null)
			{
				throw new BaseArgumentException("Unknown parameter '" + name + "' in formula '" + s + "'.", "formula");
			}
			return para.mVal.dVal;
		}

		private static void SkipBlanks(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i]))
			{
				i++;
			}
		}
	}
}
