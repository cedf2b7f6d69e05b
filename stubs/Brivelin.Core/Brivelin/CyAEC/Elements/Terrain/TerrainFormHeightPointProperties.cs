// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Text;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a height point: its position and height, and the text of its label.</summary>
    [Serializable]
    public class TerrainFormHeightPointProperties : BaseProperties, ICyDialogDefaultsProvider
    {
        public TerrainFormHeightPointProperties(Vector3 point) : base(typeof(TerrainFormHeightPoint), 0)
        {
            Point = new Vector3(point.x, point.y, point.z);
        }

        /// <summary>The point; its z is the terrain's height there.</summary>
        public Vector3 Point { get; set; }

        public TextProperties TextProps { get; set; } = new TextProperties(typeof(BHeightPointText), 0);

        /// <summary>Takes the height of the registered properties, where there are (the position stays).</summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            var registered = Application.BaseProps.FindBaseProperties(ObjectType, 0) as TerrainFormHeightPointProperties;
            if (registered == null || registered == this)
                return false;
            TextProps.CopyValuesFrom(registered.TextProps);
            return true;
        }

        /// <summary>Gives the registered properties of height points this point's label properties.</summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            var registered = Application.BaseProps.FindBaseProperties(ObjectType, 0) as TerrainFormHeightPointProperties;
            if (registered == null || registered == this)
                return false;
            registered.TextProps.CopyValuesFrom(TextProps);
            return true;
        }

        public override object Clone()
        {
            var copy = (TerrainFormHeightPointProperties)base.Clone();
            copy.Point = new Vector3(Point.x, Point.y, Point.z);
            return copy;
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            var target = destination as TerrainFormHeightPointProperties;
            if (target != null)
            {
                target.Point = new Vector3(Point.x, Point.y, Point.z);
                TextProps.CopyValuesTo(target.TextProps);
            }
        }
    }
}
