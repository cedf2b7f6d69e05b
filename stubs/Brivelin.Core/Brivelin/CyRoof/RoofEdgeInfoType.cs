// Stand-in for the program's missing core framework.
namespace Brivelin.CyRoof
{
	/// <summary>
	/// What a roof edge is: the values of <see cref="CyRoofEdgeInfo.TypeID"/>. A flat roof's edges tell what they border on
	/// (rfe…); a pitched roof's surface edges are, as 024 tests them, 1 the eaves, 2 the ridge, 4 a hip (the rafters are
	/// cut on it), 6 a verge (the ridge runs on past it; 024 also tests 7 beside it, a kind the stand-in does not
	/// make; the edge list tells left from right verges by the edge's direction), 8 a valley.
	/// </summary>
	public static class RoofEdgeInfoType
	{
		public const int rfeFree = 0;
		public const int rfeEave = 1;
		public const int rfeGable = 2;
		public const int rfeCrease = 3;
		public const int rfeHall = 4;
		public const int rfeElement = 5;
		public const int rfeAbsorber = 6;

		public const int Eaves = 1;
		public const int Ridge = 2;
		public const int Hip = 4;
		public const int Verge = 6;
		public const int Valley = 8;
	}
}
