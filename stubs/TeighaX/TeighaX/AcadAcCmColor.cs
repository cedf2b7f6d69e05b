// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Runtime.InteropServices;

namespace TeighaX
{
  /// <summary>A true colour (a COM class of the ProgId below).</summary>
  [ProgId("TeighaX.AcadAcCmColor")]
  public class AcadAcCmColor : IAcadAcCmColor
  {
    // The RGB values of the colour indices 1 to 7; index 0 and the others are black here.
    private static readonly int[] s_indexColors = { 0x000000, 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0xFFFFFF };

    public AcColorMethod ColorMethod { get; set; } = AcColorMethod.acColorMethodByRGB;

    public int Red { get; private set; }

    public int Green { get; private set; }

    public int Blue { get; private set; }

    public void SetRGB(int red, int green, int blue)
    {
      Red = red;
      Green = green;
      Blue = blue;
    }

    internal int ToRGB()
    {
      return (Red << 16) | (Green << 8) | Blue;
    }

    internal static AcadAcCmColor FromRGB(int rgb, AcColorMethod method)
    {
      AcadAcCmColor color = new AcadAcCmColor();
      color.ColorMethod = method;
      color.SetRGB((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
      return color;
    }

    internal static AcadAcCmColor FromIndex(int index, AcColorMethod method)
    {
      return FromRGB(index > 0 && index < s_indexColors.Length ? s_indexColors[index] : 0, method);
    }
  }
}
