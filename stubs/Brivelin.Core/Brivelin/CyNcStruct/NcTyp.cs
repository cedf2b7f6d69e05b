// Stand-in for the program's missing core framework.
namespace Brivelin.CyNcStruct
{
	/// <summary>The kinds of CNC nodes; bars (beams) lie between BAR_OFFSET and SUPPORT_NOT_USED_9998.</summary>
	public enum NcTyp
	{
		BAR_OFFSET = 1000,
		SUPPORT_NOT_USED_9998 = 9998,
	}
}
