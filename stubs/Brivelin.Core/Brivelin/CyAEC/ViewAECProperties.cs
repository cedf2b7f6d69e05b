// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC
{
    /// <summary>How a view shows the building elements of a kind (its sub-type index says which).</summary>
    [Serializable]
    public class ViewAECProperties : BaseProperties, ICyDialogDefaultsProvider
    {
        public ViewAECProperties(Type objectType, int subType) : base(objectType)
        {
            SubType = subType;
        }

        public ViewAECProperties(ViewAECProperties source) : base(source)
        {
            SubType = source.SubType;
        }

        protected ViewAECProperties(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            SubType = info.GetInt32("SubType");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SubType", SubType);
        }

        public int SubType { get; private set; }

        public override void CopyValuesTo(CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            ViewAECProperties target = destination as ViewAECProperties;
            if (target != null)
            {
                target.SubType = SubType;
            }
        }

        public override object Clone()
        {
            return new ViewAECProperties(this);
        }

        /// <summary>Reads the stored defaults; there are none beyond the constructor's values.</summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            return eventArgs.ConfigCategory != null;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            return eventArgs.ConfigCategory != null && eventArgs.ConfigCategory.Configuration.PersistChanges();
        }

        /// <summary>Whether roofs are drawn with their replacement drawing in plan.</summary>
        public bool RoofUseReplacementDraw { get; set; }

        public Brivelin.CyGUI.Drawing.LineProperties RoofSurfaceLineProps { get; set; }

        public Brivelin.CyCore.Hatchures.HatchFillProperties RoofSurfaceFillProps { get; set; }
    }
}
