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
  public class OptionSetsCollection : KeyedCollection<OptionSet>
  {
    public int Add(OptionSet optionSet)
    {
      List.Add(optionSet);
      return List.Count - 1;
    }

    public OptionSet Add(string key)
    {
      OptionSet optionSet = new OptionSet(key);
      List.Add(optionSet);
      return optionSet;
    }
  }
}
