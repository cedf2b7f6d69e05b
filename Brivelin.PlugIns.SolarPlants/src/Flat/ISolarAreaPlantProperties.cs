namespace Brivelin.PlugIns.SolarPlants.Flat
{
    using Brivelin.CyAEC;
    using Brivelin.CyCore;
    using Brivelin.CyMath;
    using System;
    using Brivelin.CyVisu.Public;
    /// <summary>
    /// Represents the root intefrace to access phothovoltaic plant properties.
    /// </summary>
    public interface ISolarAreaPlantProperties
    {
        /// <summary>
        /// Initializes the class before it is rebuilt
        /// </summary>
        void InitRebuild();

        /// <summary>
        /// Gets the type of the row elemnts (C100..150 etc)
        /// </summary>
        Type RowElementType {
            // The type of the row elements.
            get;
        }

        /// <summary>
        /// Gets the size of the mounting field
        /// </summary>
        Vector2 FieldSize {
            // Mounting field size as a 2D vector.
            get;
        }

        /// <summary>
        /// Gets the height of the module projection
        /// </summary>
        double ModulProjectionHeight{
            // Height of the module projection.
            get;
        }
    }
}
