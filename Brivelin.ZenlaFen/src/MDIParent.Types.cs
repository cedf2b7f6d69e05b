using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Infragistics.Win.UltraWinToolbars;

namespace Brivelin.ZenlaFen
{
    public partial class MDIParent : Form, IMDIParent
    {
        /// <summary>The program's handlers of exceptions that no code caught.</summary>
        private class ActionHandlers
        {
            /// <summary>An exception on the UI thread: the open documents are saved and the error is shown.</summary>
            public void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                Brivelin.CyUtil.Logging.Log(sender, "OnThreadException", e.Exception, Brivelin.CyUtil.LoggingType.Fatal);
                HandleSevereAppException(e.Exception);
            }
        }

        /// <summary>The tools created for a plug-in menu's entries, each with its entry.</summary>
        private class ToolMenuEntryMap : List<KeyValuePair<ToolBase, MenuEntry>>
        {
        }

        /// <summary>A plug-in menu of the plug-in toolbar: its id, caption, popup tool and entries.</summary>
        private class MenuData
        {
            public readonly Guid menuID;
            public readonly string menuText;
            public readonly PopupMenuTool tool;
            public readonly ToolMenuEntryMap toolMenuEntryMap = new ToolMenuEntryMap();

            public MenuData(Guid menuID, string menuText, PopupMenuTool tool)
            {
                this.menuID = menuID;
                this.menuText = menuText;
                this.tool = tool;
            }

            /// <summary>The entry whose tool has the key of the given tool, or null.</summary>
            public MenuEntry FindTool(ToolBase tool)
            {
                foreach (KeyValuePair<ToolBase, MenuEntry> pair in toolMenuEntryMap)
                {
                    if (pair.Key.Key == tool.Key)
                    {
                        return pair.Value;
                    }
                }
                return null;
            }
        }
    }
}
