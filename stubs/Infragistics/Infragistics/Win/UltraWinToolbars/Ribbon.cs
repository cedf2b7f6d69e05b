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
  /// <summary>The ribbon of the manager: a panel at the top of the container with the application menu's button,
  /// the quick access toolbar and a tab control that has a page for each ribbon tab.</summary>
  public class Ribbon
  {
    private readonly UltraToolbarsManager manager;
    private readonly RibbonTabsCollection tabs;
    private readonly QuickAccessToolbar quickAccessToolbar;
    private bool visible;
    private Panel panel;
    private TabControl tabControl;

    internal Ribbon(UltraToolbarsManager manager)
    {
      this.manager = manager;
      tabs = new RibbonTabsCollection(this);
      quickAccessToolbar = new QuickAccessToolbar(this);
      ApplicationMenu = new ApplicationMenu(this);
    }

    public ApplicationMenu ApplicationMenu { get; }

    internal UltraToolbarsManager Manager
    {
      get { return manager; }
    }

    public RibbonTabsCollection Tabs
    {
      get { return tabs; }
    }

    public QuickAccessToolbar QuickAccessToolbar
    {
      get { return quickAccessToolbar; }
    }

    public bool Visible
    {
      get { return visible; }
      set
      {
        visible = value;
        if (panel != null)
          panel.Visible = value;
        Arrange();
      }
    }

    public string Caption { get; set; }

    public Image ApplicationMenuButtonImage { get; set; }

    public RibbonTab SelectedTab
    {
      get
      {
        if (tabControl != null && tabControl.SelectedTab != null)
          return tabControl.SelectedTab.Tag as RibbonTab;
        return selectedTab;
      }
      set
      {
        selectedTab = value;
        if (tabControl != null && value != null)
        {
          TabPage page = value.EnsurePage();
          if (tabControl.TabPages.Contains(page))
            tabControl.SelectedTab = page;
        }
      }
    }

    private RibbonTab selectedTab;

    /// <summary>The panel that shows the ribbon, once the manager is docked within its container.</summary>
    public Control Control
    {
      get { return panel; }
    }

    internal Control EnsurePanel()
    {
      if (panel == null)
      {
        // This stub builds the ribbon from standard Windows Forms controls: a Panel 120 pixels
        // high, with a TabControl and ToolStrips inside. Infragistics instead draws its ribbon
        // itself, inside the manager's dock area.
        panel = new Panel();
        panel.Name = "Ribbon";
        panel.Dock = DockStyle.Top;
        panel.Height = 120;
        panel.Visible = visible;
        tabControl = new TabControl();
        tabControl.Dock = DockStyle.Fill;
        panel.Controls.Add(tabControl);
        quickAccessToolbar.strip = new ToolStrip();
        quickAccessToolbar.strip.Dock = DockStyle.Top;
        panel.Controls.Add(quickAccessToolbar.strip);
        ToolsCollection.Fill(quickAccessToolbar.strip, quickAccessToolbar.Tools, false);
        // The application menu's button, at the left above the quick access toolbar.
        ApplicationMenuArea area = ApplicationMenu.ToolAreaLeft;
        ToolStripDropDownMenu menu = new ToolStripDropDownMenu();
        area.strip = menu;
        ToolsCollection.Fill(menu, area.Tools, true);
        ToolStrip applicationMenuStrip = new ToolStrip();
        applicationMenuStrip.Name = "ApplicationMenu";
        applicationMenuStrip.Dock = DockStyle.Top;
        applicationMenuStrip.Items.Add(new ToolStripDropDownButton("File", ApplicationMenuButtonImage) { Name = "ApplicationMenuButton", DropDown = menu });
        panel.Controls.Add(applicationMenuStrip);
        Arrange();
      }
      return panel;
    }

    internal void Arrange()
    {
      if (tabControl == null)
        return;
      RibbonTab selected = SelectedTab;
      tabControl.TabPages.Clear();
      foreach (RibbonTab tab in tabs)
        if (tab.Visible)
          tabControl.TabPages.Add(tab.EnsurePage());
      if (selected != null && tabControl.TabPages.Contains(selected.EnsurePage()))
        tabControl.SelectedTab = selected.EnsurePage();
    }
  }
}
