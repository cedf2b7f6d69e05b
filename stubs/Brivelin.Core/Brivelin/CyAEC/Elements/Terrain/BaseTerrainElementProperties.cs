// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of an element laid into the terrain: its outline, width, height above and depth below the ground, its drawing.</summary>
    [Serializable]
    public abstract class BaseTerrainElementProperties : AECProperties, ICyDialogDefaultsProvider
    {
        protected BaseTerrainElementProperties(Type objectType) : base(objectType, 0)
        {
        }

        /// <summary>The outline (beds, terraces, still water) or the middle line (paths, rivers).</summary>
        public Poly3 Poly { get; set; } = new Poly3();

        /// <summary>The width of a path or river along its middle line.</summary>
        public double Width { get; set; } = 1.0;

        public double Height { get; set; }

        public double HeightBelowGround { get; set; } = 0.3;

        public LineProperties LineProps { get; set; } = new LineProperties();

        public HatchFillProperties FillProps { get; set; } = new HatchFillProperties();

        public TextureTransform TextureTransform { get; set; } = new TextureTransform();

        /// <summary>Creates the renderer's default materials of the element; without the renderer there are none.</summary>
        public void CreateDefaultMaterials()
        {
        }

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
            var target = destination as BaseTerrainElementProperties;
            if (target != null)
            {
                target.Poly = new Poly3(Poly);
                target.Width = Width;
                target.Height = Height;
                target.HeightBelowGround = HeightBelowGround;
            }
        }
    }
}
