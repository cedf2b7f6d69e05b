// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree
{
  /// <summary>The images shown left of a node's text; the first one becomes the node's image.</summary>
  public class NodeImagesCollection
  {
    private readonly UltraTreeNode node;
    private readonly List<object> images = new List<object>();

    internal NodeImagesCollection(UltraTreeNode node)
    {
      this.node = node;
    }

    public int Count
    {
      get { return images.Count; }
    }

    public int Add(object image)
    {
      images.Add(image);
      node.ApplyImage();
      return images.Count - 1;
    }

    public void Clear()
    {
      images.Clear();
      node.ApplyImage();
    }

    internal object First
    {
      get { return images.Count > 0 ? images[0] : null; }
    }
  }
}
