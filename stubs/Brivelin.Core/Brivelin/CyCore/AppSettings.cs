// Stand-in for the program's missing core framework.
using System;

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
        }

        public DrawingAidSettings Grid { get; }
        public Settings.SnapSettings Snap { get; }
        public SnapOnObjects.SnapOnObjectsSettings SnapOnObjects { get; }
        public Settings.SelectionSettings Selection { get; } = new Settings.SelectionSettings();
        public CommonSettings Common { get; }

        /// <summary>True once the update settings were added (the update manager is available).</summary>
        public bool HasUpdateSettings { get; private set; }

        public void AppendUpdateSettings()
        {
            HasUpdateSettings = true;
        }

        /// <summary>A drawing aid that is switched on or off.</summary>
        public class DrawingAidSettings
        {
            public bool Enabled { get; set; }
            public double Distance { get; set; } = 0.1;
        }

        /// <summary>Common display options.</summary>
        public class CommonSettings
        {
            public bool ShowLineWidth { get; set; }
            public bool ShowGuides { get; set; } = true;
        }
    }
}
