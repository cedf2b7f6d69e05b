// Stand-in for the program's missing core framework.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Brivelin.CyMath
{
	/// <summary>Converts a vector to and from its text "(x; y; z)" (as configuration files store it).</summary>
	public class Vector3Converter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text == null)
				return base.ConvertFrom(context, culture, value);
			double[] v = text.Trim('(', ')', ' ').Split(';').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			return destinationType == typeof(string) && value is Vector3 ? value.ToString() : base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
