// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil
{
	/// <summary>
	/// The kind of a value; its number is the index of its unit in GlobalConfig.Units and
	/// UnitSettings.Units. The parts spell each kind several ways: one value, all names.
	/// </summary>
	public enum UnitType
	{
		Default = 0,
		Length = 1,
		Area = 10,
		Volume = 11,
		LENGTH = Length,
		AREA = Area,
		VOLUME = Volume,
		LengthUnit = Length,
		AreaUnit = Area,
		VolumeUnit = Volume
	}
}
