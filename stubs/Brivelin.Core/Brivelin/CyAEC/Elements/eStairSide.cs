// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements
{
    /// <summary>Which line of a stair the input polygon gives: the walking line in the middle or a side.</summary>
    public enum eStairSide
    {
        StairCenter,
        StairLeft,
        StairRight,
        eCENTER = StairCenter, eLEFT = StairLeft, eRIGHT = StairRight
    }
}
