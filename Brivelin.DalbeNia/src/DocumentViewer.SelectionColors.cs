/*
 * Fixed selection colours shared by every DocumentViewer: a black background with an indian-red
 * foreground.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.DalbeNia {
  public partial class DocumentViewer : UserControl, ISupportInitialize
  {
    private static readonly Color     _selectionBackColor = Color.Black;
    private static readonly Color     _selectionForeColor = Color.IndianRed;
  }
}
