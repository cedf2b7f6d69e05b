// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
  /// <summary>A set of option buttons, one radio button for each item, of which one is checked. Checking one
  /// (by a click or by CheckedIndex) raises ValueChanged.</summary>
  public class UltraOptionSet : Panel, ISupportInitialize
  {
    private readonly ValueListItemsCollection items = new ValueListItemsCollection();
    private readonly List<RadioButton> buttons = new List<RadioButton>();
    private Appearance itemAppearance = new Appearance();
    private int checkedIndex = -1;
    private int itemSpacingVertical;
    private int itemSpacingHorizontal;
    private bool syncing;

    public UltraOptionSet()
    {
      items.Changed += delegate { BuildButtons(); };
    }

    public event EventHandler ValueChanged;

    public ValueListItemsCollection Items
    {
      get { return items; }
    }

    public int CheckedIndex
    {
      get { return checkedIndex; }
      set
      {
        int index = value >= -1 && value < items.Count ? value : -1;
        if (checkedIndex == index)
          return;
        checkedIndex = index;
        SyncButtons();
        if (ValueChanged != null)
          ValueChanged(this, EventArgs.Empty);
      }
    }

    public ValueListItem CheckedItem
    {
      get { return checkedIndex >= 0 && checkedIndex < items.Count ? items[checkedIndex] : null; }
      set { CheckedIndex = value != null ? items.IndexOf(value) : -1; }
    }

    public object Value
    {
      get
      {
        ValueListItem item = CheckedItem;
        return item != null ? item.DataValue : null;
      }
      set
      {
        int index = -1;
        for (int i = 0; i < items.Count; i++)
          if (Equals(items[i].DataValue, value))
          {
            index = i;
            break;
          }
        CheckedIndex = index;
      }
    }

    /// <summary>
    /// ViewStyle, TextIndentation, ItemAppearance and BorderStyle only store their values in this
    /// stub: the buttons are built from each item's text and the two spacings alone, so these
    /// settings change nothing on screen. In Infragistics they set the control's look, the text
    /// indent, the items' appearance and the border.
    /// </summary>
    public ViewStyle ViewStyle { get; set; }

    public int TextIndentation { get; set; }

    public Appearance ItemAppearance
    {
      get { return itemAppearance; }
      set { itemAppearance = value; }
    }

    public Color BackColorInternal
    {
      get { return BackColor; }
      set { BackColor = value; }
    }

    public new UIElementBorderStyle BorderStyle { get; set; }

    public int ItemSpacingVertical
    {
      get { return itemSpacingVertical; }
      set
      {
        itemSpacingVertical = value;
        BuildButtons();
      }
    }

    public int ItemSpacingHorizontal
    {
      get { return itemSpacingHorizontal; }
      set
      {
        itemSpacingHorizontal = value;
        BuildButtons();
      }
    }

    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }

    private void BuildButtons()
    {
      foreach (RadioButton button in buttons)
      {
        Controls.Remove(button);
        button.Dispose();
      }
      buttons.Clear();
      int top = 0;
      for (int i = 0; i < items.Count; i++)
      {
        int index = i;
        RadioButton button = new RadioButton();
        button.AutoSize = true;
        button.Text = items[i].DisplayText;
        button.Location = new Point(itemSpacingHorizontal, top);
        button.CheckedChanged += delegate
        {
          if (!syncing && button.Checked)
            CheckedIndex = index;
        };
        buttons.Add(button);
        Controls.Add(button);
        // The button's height once it is placed (its preferred size before that is smaller).
        top = button.Bottom + itemSpacingVertical;
      }
      if (checkedIndex >= items.Count)
        checkedIndex = -1;
      SyncButtons();
    }

    private void SyncButtons()
    {
      syncing = true;
      try
      {
        for (int i = 0; i < buttons.Count; i++)
          buttons[i].Checked = i == checkedIndex;
      }
      finally
      {
        syncing = false;
      }
    }
  }
}
