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
  /// <summary>A tool of the toolbars manager. The manager's Tools hold the root tools; toolbars, menus and
  /// ribbon groups hold instances of them (same key), which share the root's SharedProps. An instance is
  /// shown as a real menu item or toolbar button; clicking it raises ToolClick on the tool and the manager.</summary>
  public abstract class ToolBase : KeyedSubObjectBase
  {
    private SharedProps sharedProps = new SharedProps();
    private InstanceProps instanceProps;
    private List<ToolStripItem> items = new List<ToolStripItem>();
    internal IToolsOwner owner;
    private PopupMenuTool menuOfClick;

    protected ToolBase(string key) : base(key)
    {
      instanceProps = new InstanceProps(this);
      sharedProps.AddUser(this);
    }

    public event ToolClickEventHandler ToolClick;

    public SharedProps SharedProps
    {
      get { return RootTool.sharedProps; }
    }

    public SharedProps SharedPropsInternal
    {
      get { return SharedProps; }
    }

    public InstanceProps InstanceProps
    {
      get { return instanceProps; }
    }

    public string ForceApplyResources { get; set; }

    public UltraToolbarsManager ToolbarsManager
    {
      get { return owner != null ? owner.Manager : null; }
    }

    /// <summary>What holds this tool; during a click in a menu, the menu (instance) it was clicked in.</summary>
    public object Owner
    {
      get { return (object)menuOfClick ?? Placement; }
    }

    /// <summary>What holds this tool. A root menu is shown only through its instances: it is held where its
    /// first instance is (a menu before a toolbar), so that a nested menu leads up to its top menu.</summary>
    private object Placement
    {
      get
      {
        UltraToolbarsManager manager = owner as UltraToolbarsManager;
        if (manager == null || !(this is PopupMenuTool))
          return owner;
        return manager.PlaceOf(Key) ?? owner;
      }
    }

    public UltraToolbar OwningToolbar
    {
      get { return Placement as UltraToolbar; }
    }

    /// <summary>The menu that holds this tool; during a click, the menu (instance) it was clicked in.</summary>
    public PopupMenuTool OwningMenu
    {
      get { return menuOfClick ?? Placement as PopupMenuTool; }
    }

    public RibbonGroup OwningRibbonGroup
    {
      get { return owner as RibbonGroup; }
    }

    public bool OwnerIsToolbar
    {
      get { return Placement is UltraToolbar; }
    }

    public bool OwnerIsMenu
    {
      get { return OwningMenu != null; }
    }

    public bool OwnerIsRibbonGroup
    {
      get { return owner is RibbonGroup; }
    }

    internal bool VisibleResolved
    {
      get { return InstanceProps.Visible == DefaultableBoolean.Default ? SharedProps.Visible : InstanceProps.Visible == DefaultableBoolean.True; }
    }

    /// <summary>Whether this instance is placed in the ribbon's application menu.</summary>
    public bool OwnerIsApplicationMenuArea
    {
      get { return owner is ApplicationMenuArea; }
    }

    /// <summary>The control that a control container tool shows.</summary>
    public Control Control { get; set; }

    /// <summary>Whether this is the manager's root tool of its key (not an instance placed in a toolbar, menu or group).</summary>
    internal bool IsRoot
    {
      get { return owner is UltraToolbarsManager; }
    }

    /// <summary>The root tool of this key in the manager, or this tool while it has none.</summary>
    internal ToolBase RootTool
    {
      get
      {
        if (IsRoot)
          return this;
        UltraToolbarsManager manager = ToolbarsManager;
        ToolBase root = manager != null ? manager.Tools.Find(Key) : null;
        return root ?? this;
      }
    }

    /// <summary>A new instance of this tool, to be placed in a toolbar, menu or group.</summary>
    internal ToolBase CreateInstance()
    {
      ToolBase copy = (ToolBase)MemberwiseClone();
      copy.owner = null;
      copy.instanceProps = new InstanceProps(copy);
      copy.items = new List<ToolStripItem>();
      copy.ToolClick = null;
      return copy;
    }

    /// <summary>Creates the Windows Forms item that shows this instance in a menu or on a toolbar.</summary>
    internal ToolStripItem CreateItem(bool inMenu)
    {
      ToolStripItem item = CreateItemCore(inMenu);
      item.Name = Key;
      item.Tag = this;
      item.MouseUp += OnItemMouseUp;
      items.Add(item);
      SharedProps.AddUser(this);
      SyncItem(item);
      return item;
    }

    internal virtual ToolStripItem CreateItemCore(bool inMenu)
    {
      ToolStripItem item;
      if (inMenu)
        item = new ToolStripMenuItem();
      else
        item = new ToolStripButton();
      item.Click += delegate { ItemClicked(item, null); };
      return item;
    }

    /// <summary>A right click on an item: the tool becomes the manager's active tool and the manager
    /// raises BeforeToolbarListDropdown, as for the toolbar list menu; meanwhile, as during a click,
    /// the tool's menu is the one the item was opened from.</summary>
    private void OnItemMouseUp(object sender, MouseEventArgs e)
    {
      UltraToolbarsManager manager = ToolbarsManager ?? RootTool.ToolbarsManager;
      if (e.Button != MouseButtons.Right || manager == null)
        return;
      menuOfClick = MenuOf(sender as ToolStripItem);
      try
      {
        manager.OnToolRightClick(this);
      }
      finally
      {
        menuOfClick = null;
      }
    }

    /// <summary>The menu (instance) that the item was opened from, if any.</summary>
    private static PopupMenuTool MenuOf(ToolStripItem item)
    {
      return item != null && item.OwnerItem != null ? item.OwnerItem.Tag as PopupMenuTool : null;
    }

    internal IEnumerable<ToolStripItem> Items
    {
      get
      {
        items.RemoveAll(i => i.IsDisposed || i.Owner == null);
        return items.ToArray();
      }
    }

    internal void SyncItems()
    {
      foreach (ToolStripItem item in Items)
        SyncItem(item);
    }

    /// <summary>Shows a change of state kept on the root tool on the items of all its instances.</summary>
    internal void SyncAllInstances()
    {
      foreach (ToolBase user in RootTool.SharedProps.Users)
        user.SyncItems();
    }

    internal virtual void SyncItem(ToolStripItem item)
    {
      SharedProps props = SharedProps;
      item.Text = InstanceProps.Caption ?? props.Caption;
      item.ToolTipText = props.ToolTipText;
      item.Enabled = props.Enabled;
      item.Visible = VisibleResolved;
      Image image = props.AppearancesSmall.Appearance.GetImage() ?? props.AppearancesSmall.AppearanceOnToolbar.GetImage();
      if (image != null)
        item.Image = image;
      ToolStripMenuItem menuItem = item as ToolStripMenuItem;
      if (menuItem != null && props.Shortcut != Shortcut.None)
      {
        try
        {
          menuItem.ShortcutKeys = (Keys)props.Shortcut;
        }
        catch (InvalidEnumArgumentException)
        {
        }
      }
    }

    internal void OwnerToolsChanged()
    {
      if (owner != null)
        owner.Tools.Refill();
    }

    /// <summary>A click on an item of this instance, in the menu that the item was opened from.</summary>
    internal void ItemClicked(ToolStripItem item, ListToolItem listToolItem)
    {
      menuOfClick = MenuOf(item);
      try
      {
        OnItemClick(listToolItem);
      }
      finally
      {
        menuOfClick = null;
      }
    }

    /// <summary>A click on this instance's item.</summary>
    internal virtual void OnItemClick(ListToolItem listToolItem)
    {
      RaiseToolClick(listToolItem);
    }

    internal void RaiseToolClick(ListToolItem listToolItem)
    {
      ToolClickEventArgs e = new ToolClickEventArgs(this, listToolItem);
      UltraToolbarsManager manager = ToolbarsManager ?? RootTool.ToolbarsManager;
      if (manager != null && !manager.EventManager.IsEnabled(ToolbarEventIds.ToolClick))
        return;
      if (ToolClick != null)
        ToolClick(this, e);
      ToolBase root = RootTool;
      if (root != this && root.ToolClick != null)
        root.ToolClick(root, e);
      if (manager != null)
        manager.OnToolClick(e);
    }
  }
}
