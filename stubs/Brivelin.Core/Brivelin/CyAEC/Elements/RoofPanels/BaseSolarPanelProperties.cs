// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The properties of a solar panel.</summary>
	[Serializable]
	public class BaseSolarPanelProperties : BaseRoofPanelProperties
	{
		public BaseSolarPanelProperties() : base(typeof(BaseSolarPanel), 0)
		{
		}

		public BaseSolarPanelProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
		{
		}

		public BaseSolarPanelProperties(BaseSolarPanelProperties source) : base(source)
		{
			PeakPower = source.PeakPower;
			ExtendedPlantProperties = source.ExtendedPlantProperties;
		}

		protected BaseSolarPanelProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			PeakPower = info.GetDouble("PeakPower");
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("PeakPower", PeakPower);
		}

		public override object Clone()
		{
			return new BaseSolarPanelProperties(this);
		}

		/// <summary>The panel's peak power in W.</summary>
		public double PeakPower { get; set; }

		/// <summary>The mounting properties of the plant the panel belongs to.</summary>
		public IExtendedPlantProperties ExtendedPlantProperties { get; set; }

		/// <summary>Reads the defaults kept in the configuration (the kinds of panels read theirs).</summary>
		public virtual bool ReadDefaults(Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs eventArgs)
		{
			return eventArgs.ConfigCategory != null;
		}

		/// <summary>Writes the defaults to the configuration (the kinds of panels write theirs).</summary>
		public virtual bool WriteDefaults(Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs eventArgs)
		{
			return eventArgs.ConfigCategory != null;
		}

	}
}
