/*
 * Supplies the plugin command for the rectangular slope tool. Its overrides pick which slope tool
 * an event starts, supply menu captions, and decide the checked state and the properties. While a
 * TerrainFormSlopeTool or TerrainFormSlopeToolRect is the command's active tool, the command
 * reports itself as checked and hands out that tool's own properties. Otherwise both decisions
 * fall back to the base command. Availability depends only on whether the document's environment
 * is active.
 */
using System.Text;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Commands;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Menus;
using Brivelin.CyCore.NodeAlgo;
using Brivelin.CyGUI;
using Brivelin.CyAEC.Tools;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Undo;
using Brivelin.CyAEC;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Util;

namespace Brivelin.Plugins.Terrain
{
  [Plugin]
  public class CommandTerrainFormSlopeRect : CommandTool
  {
    public CommandTerrainFormSlopeRect()
    {
      // The integer id is computed from the class name string, so renaming the class feeds a
      // different string into App.StrIdToInt.
      base.dc.dcIntId = App.StrIdToInt(typeof (CommandTerrainFormSlopeRect).Name);
      this.dcHistoryItems = 2;
    }

    public override PluginState GetPluginState(PlugIns plugIns, FoilModel model, HistoryItem activeHistoryItem, string[] args)
    {
      // Only while a slope tool is running is the command shown as checked and its properties
      // taken from the tool.
      if ((this.dc.dcTool == null) || (!(this.dc.dcTool is TerrainFormSlopeTool) && !(this.dc.dcTool is TerrainFormSlopeToolRect)))
      {
        return base.GetPluginState(plugIns, model, activeHistoryItem, args);
      }
      PluginState state = this.GetPluginStateFixed(plugIns, model, activeHistoryItem, args);
      state.Checked = true;
      return state;
    }

    public override string GetText(string id)
    {
      switch (id)
      {
        case "split":
          // The split entry and the tool entry show the same caption.
          return ResourceHelper.GetString("strDlgSlopeDialogTitle") + ":" + ResourceHelper.GetString("strBoxMenuStateRect");
        case "Tool":
          return ResourceHelper.GetString("strDlgSlopeDialogTitle") + ":" + ResourceHelper.GetString("strBoxMenuStateRect");
      }
      // Any id other than "split" and "Tool" gets the base caption.
      return base.GetText(id);
    }

    public override ToolbarTool GetToolbarTool(Document doc, int eventId)
    {
      ToolbarTool tool = null;
      switch (eventId)
      {
        case 0:
          tool = TerrainFormSlopeProperties.TypeProps.GetDefaultTool(doc, App.Props.InsertLayer.SelectedFoil, ResourceHelper.GetString("strInsertSlope"));
          break;

        // Event 1 starts the rectangle tool on the active layer; every other event starts the
        // default slope tool on the insert layer.
        case 1:
            tool = TerrainFormSlopeProperties.TypeProps.GetToolRect(doc, doc.ActiveFoil, ResourceHelper.GetString("strInsertSlope"));
            break;

        default:
            tool = TerrainFormSlopeProperties.TypeProps.GetDefaultTool(doc, App.Props.InsertLayer.SelectedFoil, ResourceHelper.GetString("strInsertSlope"));
            break;
      }
      return tool;
    }

    public override BasePropertiesCollList GetProperties(string eventId, Document doc, bool hasToIterateThroughHistoryItems, int historyOffset, BaseProperties propsForActiveItem, string[] args)
    {
      // This is the same slope-tool test as in GetPluginState, so a new slope tool type has to be
      // added to both tests for the checked state and the properties to agree.
      if ((this.dc.dcTool == null) || (!(this.dc.dcTool is TerrainFormSlopeTool) && !(this.dc.dcTool is TerrainFormSlopeToolRect)))
      {
        return base.GetProperties(eventId, doc, hasToIterateThroughHistoryItems, historyOffset, propsForActiveItem, args);
      }
      // While a slope tool runs, the event id, history arguments and propsForActiveItem are
      // ignored, and the tool's own Properties list is returned in their place.
      return ((Tool) this.dc.dcTool).Properties;
    }

    /// <summary>
    /// Available only while the document's environment is active.
    /// </summary>
    public override bool State(Document doc)
    {
      return AECManager.IsCurrentEnvActive(doc);
    }
  }
}
