// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil
{
	/// <summary>How a unit is written: its token.</summary>
	public class UnitDescription
	{
		public UnitDescription(string token)
		{
			Token = token;
		}

		public string Token { get; private set; }

		/// <summary>The factor from the base unit to this one (1 unless set).</summary>
		public double Factor { get; set; } = 1.0;

	}
}
