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
  /// <summary>The toolbars manager: holds the root tools, the toolbars, the ribbon and the option sets.
  /// Docked within a container (a form or control), it shows its toolbars as ToolStrips (in the
  /// container's UltraToolbarsDockAreas where there are some) and its ribbon as a tab control; clicking a
  /// tool's item raises ToolClick.</summary>
  public class UltraToolbarsManager : Component, ISupportInitialize, IToolsOwner
  {
    private readonly ToolsCollection tools;
    private readonly ToolbarsCollection toolbars;
    private readonly Ribbon ribbon;
    private readonly OptionSetsCollection optionSets = new OptionSetsCollection();
    private readonly ToolbarsEventManager eventManager = new ToolbarsEventManager();
    private readonly Dictionary<Control, ContextMenuStrip> contextMenus = new Dictionary<Control, ContextMenuStrip>();
    private Control dockWithinContainer;
    private int initializing;
    private int updating;
    private bool hideToolbars;

    public UltraToolbarsManager()
    {
      tools = new ToolsCollection(this);
      toolbars = new ToolbarsCollection(this);
      ribbon = new Ribbon(this);
    }

    public UltraToolbarsManager(IContainer container) : this()
    {
      if (container != null)
        container.Add(this);
    }

    public event ToolClickEventHandler ToolClick;

    public event ToolEventHandler ToolValueChanged;

    /// <summary>Raised when the user rearranges a toolbar (the stand-in's toolbars are not moved by the
    /// user, so it is not raised).</summary>
    public event ToolbarModifiedEventHandler ToolbarModified;

    public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;

    public ToolsCollection Tools
    {
      get { return tools; }
    }

    public ToolbarsCollection Toolbars
    {
      get { return toolbars; }
    }

    public Ribbon Ribbon
    {
      get { return ribbon; }
    }

    public OptionSetsCollection OptionSets
    {
      get { return optionSets; }
    }

    public ToolbarsEventManager EventManager
    {
      get { return eventManager; }
    }

    /// <summary>The tool last clicked, right-clicked or changed.</summary>
    public ToolBase ActiveTool { get; private set; }

    public Control DockWithinContainer
    {
      get { return dockWithinContainer; }
      set
      {
        dockWithinContainer = value;
        ArrangeToolbars();
      }
    }

    public ToolbarStyle Style { get; set; }

    public DefaultableBoolean UseFlatMode { get; set; }

    public DefaultableBoolean UseOsThemes { get; set; }

    public bool ShowShortcutsInToolTips { get; set; }

    public int ShowFullMenusDelay { get; set; }

    public bool MdiMergeable { get; set; }

    public bool LockToolbars { get; set; }

    public Size ImageSizeLarge { get; set; }

    public int DesignerFlags { get; set; }

    /// <summary>Hides all toolbars (the ribbon stays).</summary>
    public bool HideToolbars
    {
      get { return hideToolbars; }
      set
      {
        hideToolbars = value;
        ArrangeToolbars();
      }
    }

    public bool IsUpdating
    {
      get { return updating > 0; }
    }

    public void BeginUpdate()
    {
      updating++;
    }

    public void EndUpdate()
    {
      if (updating > 0)
        updating--;
    }

    public void BeginInit()
    {
      initializing++;
    }

    public void EndInit()
    {
      if (initializing > 0)
        initializing--;
      ArrangeToolbars();
    }

    /// <summary>Shows the popup menu of the key as the control's context menu (one context menu strip
    /// a control, filled from the popup menu each time it opens); a null key takes it away.</summary>
    public void SetContextMenuUltra(Control control, string popupMenuKey)
    {
      if (control == null)
        return;
      ContextMenuStrip menu;
      if (!contextMenus.TryGetValue(control, out menu))
      {
        menu = new ContextMenuStrip();
        ContextMenuStrip current = menu;
        menu.Opening += delegate(object sender, CancelEventArgs e)
        {
          PopupMenuTool shown = tools.Find(current.Name) as PopupMenuTool;
          if (shown == null)
            e.Cancel = true;
          else
            ToolsCollection.Fill(current, shown.Tools, true);
        };
        contextMenus[control] = menu;
      }
      PopupMenuTool popup = string.IsNullOrEmpty(popupMenuKey) ? null : tools.Find(popupMenuKey) as PopupMenuTool;
      if (popup == null)
      {
        menu.Name = null;
        if (control.ContextMenuStrip == menu)
          control.ContextMenuStrip = null;
        return;
      }
      menu.Name = popupMenuKey;
      ToolsCollection.Fill(menu, popup.Tools, true);
      control.ContextMenuStrip = menu;
    }

    public void ShowPopup(string popupMenuKey)
    {
      PopupMenuTool popup = tools.Find(popupMenuKey) as PopupMenuTool;
      if (popup != null)
        popup.CreateContextMenu().Show(Cursor.Position);
    }

    UltraToolbarsManager IToolsOwner.Manager
    {
      get { return this; }
    }

    IEnumerable<KeyValuePair<ToolStrip, bool>> IToolsOwner.Strips
    {
      get { yield break; }
    }

    /// <summary>Removes the instances of a removed root tool from the toolbars, menus and ribbon.</summary>
    internal void RemoveInstances(string key)
    {
      foreach (UltraToolbar toolbar in toolbars)
        toolbar.Tools.RemoveInstancesOf(key);
      foreach (ToolBase tool in tools)
      {
        PopupMenuTool popup = tool as PopupMenuTool;
        if (popup != null)
          popup.Tools.RemoveInstancesOf(key);
      }
      foreach (RibbonTab tab in ribbon.Tabs)
        foreach (RibbonGroup group in tab.Groups)
          group.Tools.RemoveInstancesOf(key);
      ribbon.QuickAccessToolbar.Tools.RemoveInstancesOf(key);
    }

    /// <summary>The menu, else the toolbar, that holds the first instance of a key; null when none does.</summary>
    internal object PlaceOf(string key)
    {
      foreach (ToolBase tool in tools)
      {
        PopupMenuTool popup = tool as PopupMenuTool;
        if (popup != null && popup.Tools.Exists(key))
          return popup;
      }
      foreach (UltraToolbar toolbar in toolbars)
        if (toolbar.Tools.Exists(key))
          return toolbar;
      return null;
    }

    internal void OnToolClick(ToolClickEventArgs e)
    {
      ActiveTool = e.Tool;
      if (ToolClick != null && eventManager.IsEnabled(ToolbarEventIds.ToolClick))
        ToolClick(this, e);
    }

    internal void OnToolValueChanged(ToolBase tool)
    {
      ActiveTool = tool;
      if (ToolValueChanged != null && eventManager.IsEnabled(ToolbarEventIds.ToolValueChanged))
        ToolValueChanged(this, new ToolEventArgs(tool));
    }

    internal void OnToolRightClick(ToolBase tool)
    {
      ActiveTool = tool;
      if (BeforeToolbarListDropdown != null && eventManager.IsEnabled(ToolbarEventIds.BeforeToolbarListDropdown))
        BeforeToolbarListDropdown(this, new BeforeToolbarListDropdownEventArgs());
    }

    /// <summary>Places the strips of the toolbars and the ribbon's panel in the container (or its dock
    /// areas), once the manager has one and is not being initialised.</summary>
    internal void ArrangeToolbars()
    {
      if (dockWithinContainer == null || initializing > 0)
        return;
      List<UltraToolbarsDockArea> areas = new List<UltraToolbarsDockArea>();
      foreach (Control control in dockWithinContainer.Controls)
      {
        UltraToolbarsDockArea area = control as UltraToolbarsDockArea;
        if (area != null && area.ToolbarsManager == this)
          areas.Add(area);
      }
      dockWithinContainer.SuspendLayout();
      try
      {
        foreach (UltraToolbar toolbar in toolbars)
        {
          ToolStrip strip = toolbar.EnsureStrip();
          strip.Visible = toolbar.Visible && (!hideToolbars || toolbar.IsMainMenuBar);
          UltraToolbarsDockArea area = areas.Find(a => a.DockedPosition == toolbar.DockedPosition);
          Control parent = area ?? dockWithinContainer;
          if (strip.Parent != parent)
          {
            parent.Controls.Add(strip);
            if (area == null)
              strip.Dock = DockStyleOf(toolbar.DockedPosition);
            else
              strip.Dock = area.Dock == DockStyle.Left || area.Dock == DockStyle.Right ? DockStyle.Left : DockStyle.Top;
          }
          Form form = dockWithinContainer as Form;
          MenuStrip menuStrip = strip as MenuStrip;
          if (form != null && menuStrip != null && form.MainMenuStrip != menuStrip)
            form.MainMenuStrip = menuStrip;
        }
        foreach (UltraToolbarsDockArea area in areas)
          area.FitToStrips();
        Control ribbonPanel = ribbon.EnsurePanel();
        if (ribbonPanel.Parent != dockWithinContainer)
          dockWithinContainer.Controls.Add(ribbonPanel);
      }
      finally
      {
        dockWithinContainer.ResumeLayout();
      }
    }

    private static DockStyle DockStyleOf(DockedPosition position)
    {
      switch (position)
      {
        case DockedPosition.Bottom: return DockStyle.Bottom;
        case DockedPosition.Left: return DockStyle.Left;
        case DockedPosition.Right: return DockStyle.Right;
        default: return DockStyle.Top;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        foreach (ContextMenuStrip menu in contextMenus.Values)
          menu.Dispose();
        contextMenus.Clear();
      }
      base.Dispose(disposing);
    }
  }
}
