// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>Steps through a snapshot of a tools collection.</summary>
  public class ToolEnumerator : IEnumerator
  {
    private readonly ToolBase[] tools;
    private int index = -1;

    internal ToolEnumerator(ToolBase[] tools)
    {
      this.tools = tools;
    }

    public ToolBase Current
    {
      get { return tools[index]; }
    }

    object IEnumerator.Current
    {
      get { return Current; }
    }

    public bool MoveNext()
    {
      return ++index < tools.Length;
    }

    public void Reset()
    {
      index = -1;
    }
  }
}
