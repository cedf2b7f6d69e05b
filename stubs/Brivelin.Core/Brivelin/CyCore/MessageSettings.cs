// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.CyCore
{
    /// <summary>
    /// The messages registered by the plug-ins (Application.RegisterAppMessage) and whether each
    /// shows; kept in the user's configuration.
    /// </summary>
    public class MessageSettings
    {
        private readonly Dictionary<string, string> m_texts = new Dictionary<string, string>();

        /// <summary>Whether each message shows: true for a message not switched off.</summary>
        public MessageStateList MessageStates { get; } = new MessageStateList();

        /// <summary>The registered messages and their texts.</summary>
        public IDictionary<string, string> Texts
        {
            get { return m_texts; }
        }

        /// <summary>The name of the configuration category that keeps the states.</summary>
        public string GetCategoryName(CyConfigCategoryType categoryType)
        {
            return GlobalConfig.GetCategoryName(categoryType, this);
        }

        /// <summary>Registers a message; its state is read from the configuration.</summary>
        internal void Register(string key, string text)
        {
            m_texts[key] = text;
            CyConfigCategory category = GlobalConfig.Categories[GetCategoryName(CyConfigCategoryType.Plugin), true];
            MessageStates[key] = category.GetValue(key, MessageStates[key]);
        }

        /// <summary>Writes the states into the category of the arguments.</summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            if (eventArgs.ConfigCategory == null)
                return false;
            foreach (KeyValuePair<string, bool> state in MessageStates)
                eventArgs.ConfigCategory.SetValue(state.Key, state.Value);
            return true;
        }

        /// <summary>The states by message key; a message not set shows.</summary>
        public class MessageStateList : Dictionary<string, bool>
        {
            public new bool this[string key]
            {
                get
                {
                    bool state;
                    return !TryGetValue(key, out state) || state;
                }
                set { base[key] = value; }
            }
        }
    }
}
