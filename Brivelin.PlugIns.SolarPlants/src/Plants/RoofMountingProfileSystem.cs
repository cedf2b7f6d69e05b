/*
 * Describes a roof mounting system built from profiles and clamps: two profile lists, stored under
 * the keys lowerProfiles and upperProfiles, plus clamps, mid clamps and rail clamps. The lookup
 * methods pick an item by identifier, falling back to the first entry for profiles and clamps but
 * not for mid clamps. The copy constructor duplicates the lists, and the public CopyValuesTo moves
 * list contents only between systems that share an identifier. On deserialization, a missing list
 * is read as empty, and the clamp and mid-clamp lists are merged with those of each
 * RoofMountingProfileSystem found in SolarPlants.AssemblySystems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo3D.Solid;
using Brivelin.PlugIns.SolarPlants.PartsList;
using Brivelin.PlugIns.SolarPlants.Shading;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Collections;

namespace Brivelin.PlugIns.SolarPlants.Plants
{
    [ClassVersion(2)]
    [Serializable]
    public class RoofMountingProfileSystem: BaseRoofMountingSystem
    {
        /// <summary>
        /// Serialized under the key lowerProfiles; GetProfileItem chooses it when crossProfile is
        /// false.
        /// </summary>
        private readonly BaseList<MountingProfileItem> horizontalProfilesList;
        /// <summary>
        /// Serialized under the key upperProfiles; GetProfileItem chooses it when crossProfile is
        /// true.
        /// </summary>
        private readonly BaseList<MountingProfileItem> verticalProfilesList;
        private readonly BaseList<MountingClampItem> clampsList;
        private readonly BaseList<MountingClampItem> midClampsList;
        private readonly BaseList<MountingSystemItem> railClamps;
        private const int Version = 2;

        public RoofMountingProfileSystem(string identifier)
            : base(identifier)
        {
            horizontalProfilesList = new BaseList<MountingProfileItem>();
            verticalProfilesList = new BaseList<MountingProfileItem>();
            clampsList = new BaseList<MountingClampItem>();
            midClampsList = new BaseList<MountingClampItem>();
            railClamps = new BaseList<MountingSystemItem>();
        }

        public RoofMountingProfileSystem(RoofMountingProfileSystem source)
            : base(source)
        {
            horizontalProfilesList = (BaseList<MountingProfileItem>)source.horizontalProfilesList.Copy();
            verticalProfilesList = (BaseList<MountingProfileItem>)source.verticalProfilesList.Copy();
            clampsList = (BaseList<MountingClampItem>)source.clampsList.Copy();
            midClampsList = (BaseList<MountingClampItem>)source.midClampsList.Copy();
            railClamps = (BaseList<MountingSystemItem>)source.railClamps.Copy();
            // Passing true makes the private CopyValuesTo skip the list transfer, because the
            // lists were already copied just above.
            source.CopyValuesTo(this, true);
        }

        protected RoofMountingProfileSystem(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            try
            {
                // HasValue guards each list read because SerializationInfo.GetValue throws for a
                // name that is absent.
                horizontalProfilesList = HasValue(info, "lowerProfiles") ? (BaseList<MountingProfileItem>)info.GetValue("lowerProfiles", typeof(BaseList<MountingProfileItem>)) : new BaseList<MountingProfileItem>();
                verticalProfilesList = HasValue(info, "upperProfiles") ? (BaseList<MountingProfileItem>)info.GetValue("upperProfiles", typeof(BaseList<MountingProfileItem>)) : new BaseList<MountingProfileItem>();
                clampsList = HasValue(info, "clamps") ? (BaseList<MountingClampItem>)info.GetValue("clamps", typeof(BaseList<MountingClampItem>)) : new BaseList<MountingClampItem>();
                midClampsList = HasValue(info, "midClamps") ? (BaseList<MountingClampItem>)info.GetValue("midClamps", typeof(BaseList<MountingClampItem>)) : new BaseList<MountingClampItem>();
                railClamps = HasValue(info, "railClamps") ? (BaseList<MountingSystemItem>)info.GetValue("railClamps", typeof(BaseList<MountingSystemItem>)) : new BaseList<MountingSystemItem>();
                // Read without a presence check, so data lacking minPitch or maxPitch throws here
                // and ends in the catch.
                MinPitch = info.GetDouble("minPitch");
                MaxPitch = info.GetDouble("maxPitch");
                // Adds each clamp and mid clamp from the loaded profile systems that the list does
                // not already Contain, so the loaded system offers the union of its own clamps and
                // theirs. Duplicates are judged by the item types' Equals.
                foreach (var system in SolarPlants.AssemblySystems)
                {
                    if (system is RoofMountingProfileSystem)
                    {
                        var assembly = system as RoofMountingProfileSystem;
                        foreach (var midClamp in assembly.MidClamps)
                        {
                            if (!midClampsList.Contains(midClamp))
                            {
                                midClampsList.Add(midClamp);
                            }
                        }

                        foreach (var clamp in assembly.Clamps)
                        {
                            if (!clampsList.Contains(clamp))
                            {
                                clampsList.Add(clamp);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any read failure is logged and swallowed. A list missing from the data is read as
                // empty; fields after the failure keep their defaults.
                Logging.Log(this, ex);
            }
        }

        /// <summary>
        /// Linear scan of the entries with an exact, case-sensitive name match.
        /// </summary>
        private static bool HasValue(SerializationInfo info, string name)
        {
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        public override object Clone()
        {
            return new RoofMountingProfileSystem(this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Key names differ from the field names; the serialization constructor reads these
            // same keys.
            info.AddValue("lowerProfiles", horizontalProfilesList);
            info.AddValue("upperProfiles", verticalProfilesList);
            info.AddValue("clamps", clampsList);
            info.AddValue("midClamps", midClampsList);
            info.AddValue("railClamps", railClamps);
        }

        /// <summary>
        /// Only a system with the same identifier receives values; null throws and the system
        /// itself is skipped.
        /// </summary>
        public virtual void CopyValuesTo(RoofMountingProfileSystem destination)
        {
            if (destination == null)
            {
                throw (new BaseArgumentNullException("destination"));
            }
            if (destination == this)
            {
                return;
            }
            if (!(destination.Identifier.Equals(Identifier)))
            {
                return;
            }
            CopyValuesTo(destination, false);
        }

        /// <summary>
        /// Routes through source.CopyValuesTo(this), so the identifier check applies.
        /// </summary>
        public virtual void CopyValuesFrom(RoofMountingProfileSystem source)
        {
            if (source == null)
            {
                throw (new BaseArgumentNullException("source"));
            }
            if (source == this)
            {
                return;
            }
            source.CopyValuesTo(this);
        }

        /// <summary>
        /// Returns the stored list itself, so a caller's edits change this system.
        /// </summary>
        public List<MountingProfileItem> HorizontalProfiles => horizontalProfilesList;
        public List<MountingProfileItem> VerticalProfiles => verticalProfilesList;


        public List<MountingClampItem> Clamps => clampsList;

        public List<MountingClampItem> MidClamps => midClampsList;

        public BaseList<MountingSystemItem> RailClamps => railClamps;



        /// <summary>
        /// The flags choose the list: singleLayer selects SingleProfiles; otherwise crossProfile
        /// true selects the vertical list and false the horizontal one. Example: singleLayer false,
        /// crossProfile true, identifier not found, vertical list [A, B] gives A; an empty list
        /// gives null.
        /// </summary>
        public MountingProfileItem GetProfileItem(bool singleLayer, bool crossProfile, string itemIdentifier)
        {
            MountingProfileItem retVal = null;
            List<MountingProfileItem> profiles = !singleLayer ? (!crossProfile ? horizontalProfilesList : verticalProfilesList): SingleProfiles;
            foreach (var item in profiles)
            {
                if (item != null)
                {
                    if (item.Identifier == itemIdentifier)
                    {
                        retVal = item;
                        break;
                    }
                }
            }
            // Falls back to the first entry when no identifier matches; that entry is not checked
            // for null.
            if (retVal == null && profiles.Count > 0)
            {
                retVal = profiles[0];
            }
            // Gives the returned item a default profile file when it has none; this changes the
            // stored item, so later calls see the path too.
            if ((retVal != null) && string.IsNullOrEmpty(retVal.ItemFile))
            {
                retVal.ItemFile = "*\\GenericSolar\\OnRoof.profile";
            }
            return retVal;
        }

        /// <summary>
        /// Same search as GetProfileItem over the clamps list, with the same first-entry fallback
        /// but no item file default.
        /// </summary>
        public MountingSystemItem GetClampItem(string itemIdentifier)
        {
            MountingSystemItem retVal = null;
            foreach (var item in clampsList)
            {
                if (item != null)
                {
                    if (item.Identifier == itemIdentifier)
                    {
                        retVal = item;
                        break;
                    }
                }
            }
            if (retVal == null && clampsList.Count > 0)
            {
                retVal = clampsList[0];
            }
            return retVal;
        }

        /// <summary>
        /// Unlike GetClampItem there is no fallback: an unknown identifier or an empty list returns
        /// null.
        /// </summary>
        public MountingSystemItem GetMidClampItem(string clampIdentifier)
        {
            int index = -1;
            for (var i = 0; i < midClampsList.Count; i++)
            {
                if (midClampsList[i].Identifier == clampIdentifier)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0 && index < midClampsList.Count)
            {
                return midClampsList[index];
            }
            return null;
        }

        /// <summary>
        /// With copySourceData false, hands each of the five lists to the matching destination
        /// list's CopyValuesFrom; with true it does nothing, which the copy constructor relies on.
        /// </summary>
        private void CopyValuesTo(RoofMountingProfileSystem destination, bool copySourceData)
        {
            if (destination == null)
            {
                return;
            }
            if (!copySourceData)
            {
                destination.horizontalProfilesList.CopyValuesFrom(horizontalProfilesList);
                destination.verticalProfilesList.CopyValuesFrom(verticalProfilesList);
                destination.clampsList.CopyValuesFrom(clampsList);
                destination.midClampsList.CopyValuesFrom(midClampsList);
                destination.railClamps.CopyValuesFrom(railClamps);
            }
        }
    }
}
