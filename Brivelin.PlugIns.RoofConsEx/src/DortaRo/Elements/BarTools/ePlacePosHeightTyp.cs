/*
 * Three height placement choices: top, center and bottom, valued 0 to 2.
 */
namespace DortaRo.Elements.BarTools
{
    public enum ePlacePosHeightTyp
    {
        top,
        center,
        bottom,
    }
}
