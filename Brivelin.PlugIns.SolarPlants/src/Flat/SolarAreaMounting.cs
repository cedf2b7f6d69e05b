namespace Brivelin.PlugIns.SolarPlants.Flat
{
    using System;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.PlugIns.SolarPlants.Plants;
    using CyCore;
    using CyMath.Geo3D;
    using CyMath.Geo2D;
    using Brivelin.CyAEC;
    using Brivelin.CyUtil;
    using Brivelin.PlugIns.SolarPlants.Flat.Tools;
    using Brivelin.CyVisu;
    using Brivelin.CyCore.Settings;
    using Brivelin.PlugIns.SolarPlants.Resources;

    /// <summary>
    /// Specifies the direction of the profile mounting.
    /// </summary>
    public enum eProfileMountingType
    {
        /// <summary>
        /// Horizontal profile mounting.
        /// </summary>
        horizontal,
        /// <summary>
        /// Vertical profile mounting.
        /// </summary>
        vertical
    }

    /// <summary>
    /// This interface cares for the properties of the mounting info form.
    /// </summary>
    public interface ISolarAreaMountingInfo
    {
        /// <summary>
        /// Gets the row type name that may be used by the PartLIstHandler to identify the plant type.
        /// </summary>
        String PlantTypeName
        {
            // The parts-list handler may use this name to tell plant types apart.
            get;
        }

        /// <summary>
        /// Gets the file path of the module.
        /// </summary>
        String ModuleFile
        {
            get;
        }

        /// <summary>
        /// Gets the common amount of modules.
        /// </summary>
        Int32 ModuleCntCommon
        {
            // Total number of modules.
            get;
        }

        /// <summary>
        /// Gets the number of modules which are preassigned.
        /// </summary>
        Int32 ModuleCntAssigned
        {
            // Number of modules that are preassigned.
            get;
        }

        /// <summary>
        /// Gets the amount of trays per module row. It does not include sealing trays.
        /// </summary>
        Int32 TraysCnt
        {
            // Counts trays per module row, excluding sealing trays.
            get;
        }

        /// <summary>
        /// Gets the count of the endTrays (which has to be multipy by two if both sides are sealed)
        /// </summary>
        Int32 TraysEndCnt
        {
            // Counts one side only; the value is doubled when both sides are sealed.
            get;
        }

        /// <summary>
        /// Gets the file path if the stand profile.
        /// </summary>
        String StandFile
        {
            get;
        }

        /// <summary>
        /// Gets the stand amount.
        /// </summary>
        Int32 StandsCnt
        {
            // Number of stands.
            get;
        }

        /// <summary>
        /// Gets the stands end count.
        /// </summary>
        Int32 StandsEndCnt
        {
            // Number of end stands.
            get;
        }

        /// <summary>
        /// Gets the file path of a type of the given profile.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <returns>
        /// The file path.
        /// </returns>
        String GetProfileFile(eProfileMountingType type);

        /// <summary>
        /// Gets the list of the corresponding lengths of the given axis.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <returns>
        /// The lengths list.
        /// </returns>
        DoubleList GetProfileAxisLengths(eProfileMountingType type);
    }
}
