// Stand-in for the program's missing core framework.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
    /// <summary>The application's settings: drawing aids (grid, snap) and common display options.</summary>
    public class AppSettings
    {
        public AppSettings()
        {
            Grid = new DrawingAidSettings();
            Snap = new Settings.SnapSettings();
            SnapOnObjects = new SnapOnObjects.SnapOnObjectsSettings();
            Common = new CommonSettings();
            Settings.SettingsConfig.Read(this, "AppSettings");
        }

        public UnitSettings Unit { get; } = new UnitSettings();

        public DrawingAidSettings Grid { get; }
        public Settings.SnapSettings Snap { get; }
        public SnapOnObjects.SnapOnObjectsSettings SnapOnObjects { get; }
        public Settings.SelectionSettings Selection { get; } = new Settings.SelectionSettings();

        public Settings.PathSettings Path { get; } = new Settings.PathSettings();
        public CommonSettings Common { get; }

        /// <summary>The messages that the user may switch off, and whether each shows.</summary>
        public MessageSettings Message { get; } = new MessageSettings();

        /// <summary>True once the update settings were added (the update manager is available).</summary>
        public bool HasUpdateSettings { get; private set; }

        /// <summary>Whether the dialog opens on the common settings.</summary>
        [Browsable(false)]
        public bool ShowCommon { get; set; }

        /// <summary>Shows the settings dialog (the given page first); OK writes the settings to the user's configuration.</summary>
        public DialogResult ShowDialog(IWin32Window owner, DialogCreateFlags flags, int page = 0)
        {
            object settings = ShowCommon ? (object)Common : this;
            Settings.SettingsConfig.MakeExpandable(settings);
            using (var dialog = new PropertiesDialog(settings, "Settings"))
            {
                DialogResult result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                    Settings.SettingsConfig.Write(this, "AppSettings");
                return result;
            }
        }

        public void AppendUpdateSettings()
        {
            HasUpdateSettings = true;
        }

        /// <summary>A drawing aid that is switched on or off.</summary>
        public class DrawingAidSettings
        {
            public bool Enabled { get; set; }
            public double Distance { get; set; } = 0.1;

            /// <summary>The grid's size: its distance under the name the settings pages use.</summary>
            public double GridSize
            {
                get { return Distance; }
                set { Distance = value; }
            }

            public event EventHandler Changed;

            /// <summary>Tells the listeners that the setting changed.</summary>
            public void InvokeEvent(DialogDataEventType eventType, object sender, object argument)
            {
                var handler = Changed;
                if (handler != null)
                {
                    handler(sender, EventArgs.Empty);
                }
            }
        }

        /// <summary>Common display options.</summary>
        public class CommonSettings
        {
            public bool ShowLineWidth { get; set; }
            public bool ShowGuides { get; set; } = true;

            public event EventHandler Changed;

            /// <summary>Tells the listeners that the options changed.</summary>
            public void InvokeEvent(DialogDataEventType eventType, object sender, object argument)
            {
                var handler = Changed;
                if (handler != null)
                {
                    handler(sender, EventArgs.Empty);
                }
            }
        }
    }
}
