// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
  /// <summary>The look of an element: plain data that the stand-in controls read where Windows Forms has
  /// a matching property (back and fore colour, image).</summary>
  public class Appearance
  {
    private readonly FontData fontData = new FontData();

    public Appearance()
    {
    }

    public Appearance(string key)
    {
      Key = key;
    }

    public string Key { get; set; }
    public object Image { get; set; }
    public Color BackColor { get; set; }
    public Color BackColor2 { get; set; }
    public Color ForeColor { get; set; }
    public Color BorderColor { get; set; }
    public Alpha BackColorAlpha { get; set; }
    public Alpha BorderAlpha { get; set; }
    public GradientStyle BackGradientStyle { get; set; }
    public GradientAlignment BackGradientAlignment { get; set; }
    public BackHatchStyle BackHatchStyle { get; set; }

    public FontData FontData
    {
      get { return fontData; }
    }

    /// <summary>The image as a Windows Forms image (an Image, or an Icon turned into one).</summary>
    internal Image GetImage()
    {
      Image image = Image as Image;
      if (image != null)
        return image;
      Icon icon = Image as Icon;
      return icon != null ? icon.ToBitmap() : null;
    }
  }
}
