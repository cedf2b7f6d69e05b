// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a contour line: its points (in plan) and the height the terrain has along it.</summary>
    [Serializable]
    public class TerrainFormHeightLineProperties : BaseProperties, ICyDialogDefaultsProvider
    {
        public TerrainFormHeightLineProperties(Vector3List points) : base(typeof(TerrainFormHeightLine), 0)
        {
            Points = points;
        }

        public Vector3List Points { get; set; }

        public double Height { get; set; }

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            var registered = Application.BaseProps.FindBaseProperties(ObjectType, 0) as TerrainFormHeightLineProperties;
            if (registered == null || registered == this)
                return false;
            Height = registered.Height;
            return true;
        }

        /// <summary>Gives the registered properties of contour lines this line's height.</summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            var registered = Application.BaseProps.FindBaseProperties(ObjectType, 0) as TerrainFormHeightLineProperties;
            if (registered == null || registered == this)
                return false;
            registered.Height = Height;
            return true;
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            var target = destination as TerrainFormHeightLineProperties;
            if (target != null)
            {
                target.Points = new Vector3List();
                target.Points.AddRange(Points);
                target.Height = Height;
            }
        }
    }
}
