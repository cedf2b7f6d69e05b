// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Guides
{
    /// <summary>The properties of guides.</summary>
    [Serializable]
    public class GuideProperties : BaseProperties
    {
        public GuideProperties() : base(typeof(BGuide))
        {
        }

        /// <summary>The registered guide properties that new guides take; made and registered on first use.</summary>
        public static GuideProperties Current
        {
            get
            {
                GuideProperties properties = Application.BaseProps.FindBaseProperties(typeof(BGuide), 0) as GuideProperties;
                if (properties == null)
                {
                    properties = new GuideProperties();
                    Application.BasePropertiesObjects.Add(properties);
                }
                return properties;
            }
        }

        public GuideType GuideType { get; set; }

        public GuideLineType LineType { get; set; }

        /// <summary>The line the guide is drawn with.</summary>
        public Brivelin.CyGUI.Drawing.LineProperties LineProps { get; set; } = new Brivelin.CyGUI.Drawing.LineProperties();

        /// <summary>Reads the defaults: guides keep no values of their own in the configuration.</summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            return eventArgs.ConfigCategory != null;
        }
    }
}
