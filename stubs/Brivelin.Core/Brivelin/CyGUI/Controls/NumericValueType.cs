// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// The kind of value a <see cref="NumericEditor"/> edits.
	/// </summary>
	public enum NumericValueType
	{
		Default,
		Length,
		Millimeter,
		DistanceOrLength = Length,
		Positive,
		Integer,
		Angle,
		Distance = Length,
		Volume,
		Vol = Volume,
		Volume3 = Volume,
		Area,
		/// <summary>A position (a level above the project's zero).</summary>
		AbsolutePosition,
		Float,
		LENGTH,
		FLOAT = Float,
		INTEGER = Integer,
		WholeNumber = Integer,
		ANGLE = Angle,
		BuildingLength = Length,
		RealMeasure = Length,
		POSFLOAT = Positive,
		UnsignedDouble = Positive,
		Percentage,
		Percent = Percentage,
		Price,
		Power,
		SolarPeakPower,
		PeakPowerPerSquarMeter,
		EnergyPerYear,
		ElectricityConsumption,
		EnergyPricePerKwh,
		CurrencyPerEnergy
}
}
