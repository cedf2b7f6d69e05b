// Stand-in for the program's missing core framework.
namespace Brivelin.CyRoof
{
	/// <summary>What a roof edge borders on: the values of <see cref="CyRoofEdgeInfo.TypeID"/>.</summary>
	public static class RoofEdgeInfoType
	{
		public const int rfeFree = 0;
		public const int rfeEave = 1;
		public const int rfeGable = 2;
		public const int rfeCrease = 3;
		public const int rfeHall = 4;
		public const int rfeElement = 5;
		public const int rfeAbsorber = 6;
	}
}
