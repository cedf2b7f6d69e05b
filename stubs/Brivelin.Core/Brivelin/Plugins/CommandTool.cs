// Stand-in for the program's missing core framework: the command framework (Brivelin.Plugins).
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

namespace Brivelin.Plugins
{
    /// <summary>A command that starts a tool: its state, texts, tool and properties, asked for by the framework.</summary>
    public abstract class CommandTool
    {
        /// <summary>The command's data: its id and the tool it started.</summary>
        public class CommandData
        {
            public int dcIntId;
            public object dcTool;
        }

        protected readonly CommandData dc = new CommandData();

        /// <summary>How many history items the command keeps.</summary>
        protected int dcHistoryItems;

        public virtual PluginState GetPluginState(PlugIns plugIns, FoilModel model, HistoryItem activeHistoryItem, string[] args)
        {
            return GetPluginStateFixed(plugIns, model, activeHistoryItem, args);
        }

        protected PluginState GetPluginStateFixed(PlugIns plugIns, FoilModel model, HistoryItem activeHistoryItem, string[] args)
        {
            return new PluginState();
        }

        /// <summary>The command's text for an id; the framework's own texts are not there.</summary>
        public virtual string GetText(string id)
        {
            return string.Empty;
        }

        /// <summary>The tool the command starts for the event.</summary>
        public abstract ToolbarTool GetToolbarTool(Document doc, int eventId);

        public virtual BasePropertiesCollList GetProperties(string eventId, Document doc, bool hasToIterateThroughHistoryItems, int historyOffset, BaseProperties propsForActiveItem, string[] args)
        {
            return new BasePropertiesCollList();
        }

        /// <summary>Whether the command can be used on the document.</summary>
        public abstract bool State(Document doc);
    }
}
