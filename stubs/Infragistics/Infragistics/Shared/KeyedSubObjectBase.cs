// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Shared
{
  /// <summary>Base of the keyed objects (tools, toolbars, tabs, groups): a key and a tag.</summary>
  public abstract class KeyedSubObjectBase
  {
    private string key;

    protected KeyedSubObjectBase()
    {
    }

    protected KeyedSubObjectBase(string key)
    {
      this.key = key;
    }

    public virtual string Key
    {
      get { return key; }
      set { key = value; }
    }

    public object Tag { get; set; }

    public override string ToString()
    {
      return key;
    }
  }
}
