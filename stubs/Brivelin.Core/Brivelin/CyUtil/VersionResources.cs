// Stand-in for the program's missing core framework.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;

namespace Brivelin.CyUtil
{
    /// <summary>
    /// The resources of this version of the program (texts, addresses, images): read from the .resx
    /// file FileName names, between ReadOpen and ReadClose.
    /// </summary>
    public static class VersionResources
    {
        private static Dictionary<string, object> _values;

        /// <summary>The version resource file; by default VersionResources.resx in the program's folder.</summary>
        public static string FileName { get; set; }

        /// <summary>The program's icon (the system's application icon stands in for it).</summary>
        public static Icon AppIcon
        {
            get { return SystemIcons.Application; }
        }

        /// <summary>The caption of the main window ("strCaption"), the program's name without one.</summary>
        public static string Caption
        {
            get { return Read("strCaption", "Program"); }
        }

        /// <summary>The main window's background image ("imgBackground"), or null.</summary>
        public static Image Background
        {
            get { return Read<Image>("imgBackground", null); }
        }

        /// <summary>The image of the ribbon's application menu button ("imgApplicationMenuButton"), or null.</summary>
        public static Image ApplicationMenuButtonImage
        {
            get { return Read<Image>("imgApplicationMenuButton", null); }
        }

        /// <summary>The address of the training videos ("strTrainingVideosURL"), or null when none is set.</summary>
        public static string TrainingVideosUrl
        {
            get { return Read<string>("strTrainingVideosURL", null); }
        }

        /// <summary>One value, read with its own ReadOpen and ReadClose unless the file is open.</summary>
        private static T Read<T>(string key, T defaultValue)
        {
            if (_values != null)
                return ReadValue(key, defaultValue);
            ReadOpen();
            try
            {
                return ReadValue(key, defaultValue);
            }
            finally
            {
                ReadClose();
            }
        }

        public static void Initialize()
        {
            if (FileName == null)
                FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VersionResources.resx");
        }

        /// <summary>Reads the file; a missing file leaves every value at its default.</summary>
        public static void ReadOpen()
        {
            Initialize();
            _values = new Dictionary<string, object>();
            if (!File.Exists(FileName))
                return;
            using (var reader = new ResXResourceReader(FileName))
            {
                foreach (DictionaryEntry entry in reader)
                    _values[(string)entry.Key] = entry.Value;
            }
        }

        /// <summary>The value stored under key, or defaultValue when there is none of type T.</summary>
        public static T ReadValue<T>(string key, T defaultValue)
        {
            if (_values == null)
                throw new InvalidOperationException("VersionResources.ReadOpen was not called.");
            object value;
            return _values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static void ReadClose()
        {
            _values = null;
        }
    }
}
