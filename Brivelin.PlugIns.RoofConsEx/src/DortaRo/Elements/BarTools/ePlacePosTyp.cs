/*
 * Three side placement choices: left, center and right, valued 0 to 2.
 */
namespace DortaRo.Elements.BarTools
{
    public enum ePlacePosTyp
    {
        left,
        center,
        right,
    }

}
