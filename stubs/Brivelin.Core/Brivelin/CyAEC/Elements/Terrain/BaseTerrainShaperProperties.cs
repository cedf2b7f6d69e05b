// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a terrain form: its height and how it combines with the terrain.</summary>
    [Serializable]
    public abstract class BaseTerrainShaperProperties : BaseProperties, ICyDialogDefaultsProvider
    {
        protected BaseTerrainShaperProperties(Type objectType, double height) : base(objectType, 0)
        {
            Height = height;
        }

        /// <summary>How far the form raises (or, for hollows and drains, lowers) the terrain.</summary>
        public double Height { get; set; }

        /// <summary>Inserted as a form of its own, or as the height points it makes.</summary>
        public BTerrain.TerrainOp CombineMode { get; set; }

        /// <summary>The element's dialog is shown when it is made.</summary>
        public bool EditInDialog { get; set; }

        /// <summary>Takes the values of the registered properties of the same type, where there are.</summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            return TerrainDialogs.ReadRegistered(this);
        }

        /// <summary>Gives the registered properties of the same type these values, where there are.</summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            return TerrainDialogs.WriteRegistered(this);
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            var target = destination as BaseTerrainShaperProperties;
            if (target != null)
            {
                target.Height = Height;
                target.CombineMode = CombineMode;
                target.EditInDialog = EditInDialog;
            }
        }
    }
}
