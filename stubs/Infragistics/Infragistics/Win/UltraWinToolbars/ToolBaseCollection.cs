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
  /// <summary>The tools of one owner. The manager's collection holds the root tools (one per key); the
  /// others hold instances, made from the root tool of the key by AddTool and InsertTool.</summary>
  public class ToolBaseCollection : ToolsCollectionBase
  {
    private readonly IToolsOwner owner;
    private readonly Dictionary<string, ToolBase> byKey;

    internal ToolBaseCollection(IToolsOwner owner)
    {
      this.owner = owner;
      if (owner is UltraToolbarsManager)
        byKey = new Dictionary<string, ToolBase>(StringComparer.OrdinalIgnoreCase);
    }

    private bool IsRoot
    {
      get { return byKey != null; }
    }

    internal override ToolBase Find(string key)
    {
      if (IsRoot)
      {
        ToolBase tool;
        return key != null && byKey.TryGetValue(key, out tool) ? tool : null;
      }
      return base.Find(key);
    }

    public int Add(ToolBase tool)
    {
      Appended(Attach(List.Count, tool));
      return List.Count - 1;
    }

    public void AddRange(ToolBase[] tools)
    {
      foreach (ToolBase tool in tools)
        Attach(List.Count, tool);
      Refill();
    }

    public void Insert(int index, ToolBase tool)
    {
      ToolBase placed = Attach(index, tool);
      if (List.IndexOf(placed) == List.Count - 1)
        Appended(placed);
      else
        Refill();
    }

    public ToolBase AddTool(string key)
    {
      return InsertTool(List.Count, key);
    }

    public ToolBase InsertTool(int index, string key)
    {
      ToolBase tool = InstanceOf(key);
      Insert(index, tool);
      return tool;
    }

    public void Remove(ToolBase tool)
    {
      if (List.Remove(tool))
        Detach(tool);
      Refill();
    }

    public void RemoveAt(int index)
    {
      ToolBase tool = List[index];
      List.RemoveAt(index);
      Detach(tool);
      Refill();
    }

    public void Clear()
    {
      foreach (ToolBase tool in List.ToArray())
        Detach(tool);
      List.Clear();
      Refill();
    }

    private ToolBase InstanceOf(string key)
    {
      UltraToolbarsManager manager = owner.Manager;
      ToolBase root = manager != null ? manager.Tools.Find(key) : null;
      if (root == null)
        throw new ArgumentException("No root tool with the key " + key + " in the toolbars manager.");
      return root.CreateInstance();
    }

    /// <summary>Puts a tool in. A tool that already has a place (a root tool, or an instance elsewhere)
    /// is placed here as a new instance of it.</summary>
    private ToolBase Attach(int index, ToolBase tool)
    {
      if (IsRoot)
      {
        if (byKey.ContainsKey(tool.Key))
          throw new ArgumentException("A tool with the key " + tool.Key + " already exists.");
        byKey[tool.Key] = tool;
      }
      else if (tool.owner != null)
        tool = tool.CreateInstance();
      tool.owner = owner;
      List.Insert(Math.Min(index, List.Count), tool);
      return tool;
    }

    private void Detach(ToolBase tool)
    {
      if (IsRoot)
      {
        byKey.Remove(tool.Key);
        ((UltraToolbarsManager)owner).RemoveInstances(tool.Key);
      }
      foreach (ToolStripItem item in tool.Items)
        if (item.Owner != null)
          item.Owner.Items.Remove(item);
      if (tool.owner == owner)
        tool.owner = null;
    }

    /// <summary>Removes the instances of a key from this collection.</summary>
    internal void RemoveInstancesOf(string key)
    {
      bool removed = false;
      foreach (ToolBase tool in List.ToArray())
        if (string.Equals(tool.Key, key, StringComparison.OrdinalIgnoreCase))
        {
          List.Remove(tool);
          Detach(tool);
          removed = true;
        }
      if (removed)
        Refill();
    }

    /// <summary>Shows a tool added at the end on the owner's strips.</summary>
    private void Appended(ToolBase tool)
    {
      foreach (KeyValuePair<ToolStrip, bool> strip in owner.Strips)
      {
        if (tool.InstanceProps.IsFirstInGroup && strip.Key.Items.Count > 0)
          strip.Key.Items.Add(new ToolStripSeparator());
        strip.Key.Items.Add(tool.CreateItem(strip.Value));
      }
    }

    /// <summary>Fills the owner's strips again.</summary>
    internal void Refill()
    {
      foreach (KeyValuePair<ToolStrip, bool> strip in new List<KeyValuePair<ToolStrip, bool>>(owner.Strips))
        Fill(strip.Key, this, strip.Value);
    }

    /// <summary>Fills a menu, drop-down or strip with the items of these tools, a separator before each
    /// tool that begins a group.</summary>
    internal static void Fill(ToolStrip strip, ToolBaseCollection tools, bool inMenu)
    {
      strip.SuspendLayout();
      try
      {
        // The old items are only taken out (not disposed): one of them may be the item being clicked.
        strip.Items.Clear();
        foreach (ToolBase tool in tools.List.ToArray())
        {
          if (tool.InstanceProps.IsFirstInGroup && strip.Items.Count > 0)
            strip.Items.Add(new ToolStripSeparator());
          strip.Items.Add(tool.CreateItem(inMenu));
        }
      }
      finally
      {
        strip.ResumeLayout();
      }
    }
  }
}
