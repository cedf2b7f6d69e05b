// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.CyAEC
{
	/// <summary>
	/// A feed-in tariff: the price paid per kWh in tiers (Levels) up to the peak-power limits
	/// (Boundaries). The type of table per locale is registered in LocalDataTypes; each table is
	/// kept in the user configuration under its locale and identifier.
	/// </summary>
	[Serializable]
	public abstract class SolarReimbursementData : UniqueObject<string>
	{
		private const string CategoryName = "SolarReimbursement";

		/// <summary>The table type per locale ("DE", "AT", "GB" ...).</summary>
		public static readonly Dictionary<string, Type> LocalDataTypes = new Dictionary<string, Type>();

		private List<double> levels;
		private List<double> boundaries;

		protected SolarReimbursementData(string identifier, int levelCount) : base(identifier)
		{
			levels = new List<double>(new double[levelCount]);
			boundaries = new List<double>(new double[levelCount]);
		}

		protected SolarReimbursementData(SolarReimbursementData source) : base(source)
		{
			levels = new List<double>(source.levels);
			boundaries = new List<double>(source.boundaries);
		}

		protected SolarReimbursementData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			levels = (List<double>)info.GetValue("Levels", typeof(List<double>));
			boundaries = (List<double>)info.GetValue("Boundaries", typeof(List<double>));
		}

		/// <summary>The price per kWh of each tier.</summary>
		public List<double> Levels { get { return levels; } }

		/// <summary>The upper peak-power limit of each tier.</summary>
		public List<double> Boundaries { get { return boundaries; } }

		/// <summary>The country the tariff belongs to.</summary>
		public abstract string Locale { get; set; }

		/// <summary>The payment per year for the plant's peak power and yearly energy.</summary>
		public abstract double ComputeReimbursementPerYear(double sumPeakPower, double energyPerYear);

		/// <summary>The control that edits the tiers.</summary>
		public abstract ISolarParamsControl CreateParamsControl();

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Levels", levels);
			info.AddValue("Boundaries", boundaries);
		}

		/// <summary>Takes the tiers of another table.</summary>
		public void CopyValuesFrom(SolarReimbursementData source)
		{
			Identifier = source.Identifier;
			Locale = source.Locale;
			levels = new List<double>(source.levels);
			boundaries = new List<double>(source.boundaries);
		}

		/// <summary>A new table of the type registered for the locale (null when none is), read from the configuration.</summary>
		public static SolarReimbursementData CreateDefaultData(string locale)
		{
			Type type;
			if (locale == null || !LocalDataTypes.TryGetValue(locale, out type))
				return null;
			SolarReimbursementData data = (SolarReimbursementData)Activator.CreateInstance(type, locale);
			data.Locale = locale;
			data.ReadFromConfig(GetReimbursementCategory(locale, locale));
			return data;
		}

		/// <summary>The user configuration's category of a locale's table.</summary>
		public static CyConfigCategory GetReimbursementCategory(string locale, string identifier)
		{
			CyConfigCategory solar = GlobalConfig.Categories[CategoryName, true];
			CyConfigCategory local = solar.Categories[locale, true];
			return local.Categories[identifier, true];
		}

		/// <summary>Reads the tiers kept in the category (those not kept stay as they are).</summary>
		public void ReadFromConfig(CyConfigCategory category)
		{
			if (category == null)
				return;
			Identifier = category.Name;
			for (int i = 0; i < levels.Count; i++)
			{
				levels[i] = category.GetValue("Level" + i, levels[i]);
				boundaries[i] = category.GetValue("Boundary" + i, boundaries[i]);
			}
		}

		/// <summary>Writes the tiers to the table's category and saves the user configuration.</summary>
		public void WriteToConfig()
		{
			CyConfigCategory category = GetReimbursementCategory(Locale, Identifier);
			for (int i = 0; i < levels.Count; i++)
			{
				category.SetValue("Level" + i, levels[i]);
				category.SetValue("Boundary" + i, boundaries[i]);
			}
			GlobalConfig.UserConfig.PersistChanges();
		}
	}
}
