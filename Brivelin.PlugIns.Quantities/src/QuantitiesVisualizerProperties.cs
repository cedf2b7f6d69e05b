/*
 * Holds the settings of the quantities visualizer: which visibility entries exist, which model
 * nodes are checked, and how area and volume quantities are dissected and labelled. The same
 * values move through four channels. They are copied between instances, written to and read from
 * binary serialization with version-gated keys, stored as user defaults in a configuration
 * category, and edited through a dialog page bound to the instance. Checked model nodes are
 * serialized as Guids, and OnReconstructReferences turns them back into nodes only after the
 * owning document exists. ApplyDissectionSettings pushes the volume options into FormulaCreator,
 * and GetTransparentObjectTypes and GetInvisibleObjectTypes merge the type lists of the visible
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.CyCore.Collections;
using AEC = Brivelin.CyAEC;
using AEC_Model = Brivelin.CyAEC.Model;
using AEC_Elements = Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Collections;

using Brivelin.PlugIns.Quantities.Visibilities;

namespace Brivelin.PlugIns.Quantities
{
    /// <summary>
    /// Properties containing the data and visibility related options for the quantities visualizer.
    /// </summary>
    [Serializable]
    [ClassVersionAttribute(QuantitiesVisualizerProperties.DATA_VERSION)]
    public class QuantitiesVisualizerProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region constants

        /// <summary>
        /// Data version written by GetObjectData and tested by the serialization constructor: area
        /// options were added at version 1, the volume dissection flag at 2 and the two thresholds
        /// at 3. Any new key needs a higher value and its own guarded branch there.
        /// </summary>
        private const int DATA_VERSION = 3;

        #endregion constants

        #region member variables

        private bool autoAdjustElements;
        /// <summary>
        /// Never reassigned after construction; CopyValuesTo replaces its contents with Clear and
        /// AddRange, so references handed out by Visibilities stay valid.
        /// </summary>
        private readonly QuantitiesVisibilityCollList visibilityList;

        /// <summary>
        /// Holds live model nodes, which are not serialized directly but converted to Guids in
        /// GetObjectData and resolved again in OnReconstructReferences.
        /// </summary>
        private readonly AECModelNodeList checkedModelNodes;

        private bool dissectSpaceSumAreas;
        private bool showAreaFormula;
        /// <summary>
        /// Style of the area formula text; copying goes through TextData.CopyValuesTo, so every
        /// instance keeps its own TextData object.
        /// </summary>
        private readonly TextData areaFormulaTextData;

        private bool dissectSpaceSumVolumes;
        /// <summary>
        /// Passed to FormulaCreator as the minimum dissection volume; the property documents it in
        /// cubic meters.
        /// </summary>
        private double volumeDissectionThreshold;
        private double volumeOutputThreshold;

        // Guid-Collection for de-serialization.
        private GuidCollList modelNodeGuidList;

        #endregion member variables

        #region default values

        /// <summary>
        /// Fallback used by the default constructor, by the serialization constructor when a
        /// version-3 key fails, and by ReadDefaults when the configuration has no value.
        /// </summary>
        private const double DEFAULT_VOLUME_DISSECTION_THRESHOLD = 0.001;
        private const double DEFAULT_VOLUME_OUTPUT_THRESHOLD = 0.00001;

        #endregion default values

        #region construction

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public QuantitiesVisualizerProperties() : base(typeof(BQuantitiesVisualizer), DockLocation.Window)
        {
            // A new instance reports the current data version.
            DataVersion = DATA_VERSION;

            autoAdjustElements = true;
            visibilityList = CreateDefaultVisibilityList();
            checkedModelNodes = new AECModelNodeList();
            dissectSpaceSumAreas = true;
            showAreaFormula = true;
            areaFormulaTextData = new TextData();
            // Default formula text style: height 2.5, centered both ways; the same three settings
            // are repeated in the serialization constructor and must be kept in step.
            areaFormulaTextData.WorldHeight = 2.5d;
            areaFormulaTextData.HAlign = HAlignment.Center;
            areaFormulaTextData.VAlign = VAlignment.Center;

            dissectSpaceSumVolumes = false;
            volumeDissectionThreshold = DEFAULT_VOLUME_DISSECTION_THRESHOLD;
            volumeOutputThreshold = DEFAULT_VOLUME_OUTPUT_THRESHOLD;
        }

        /// <summary>
        /// Creates a new instance of this class from an existing instance.
        /// </summary>
        public QuantitiesVisualizerProperties(QuantitiesVisualizerProperties source)
            : base(source)
        {
            // Throws before anything is copied.
            if (source == null)
            {
                throw new BaseArgumentNullException("source", "Trying to initialize a 'QuantitiesVisualizerProperties' object using a null reference.");
            }

            // These instances must exist before CopyValuesTo runs, because the private overload
            // clears and refills the destination's collections and copies into its existing
            // TextData instead of creating new ones.
            visibilityList = new QuantitiesVisibilityCollList();
            checkedModelNodes = new AECModelNodeList();
            areaFormulaTextData = new TextData();

            // Overload resolution picks the private CopyValuesTo, since the argument is a
            // QuantitiesVisualizerProperties; no type check is needed.
            source.CopyValuesTo(this);
        }

        /// <summary>
        /// Creates a new instance of this class from serialized data.
        /// </summary>
        protected QuantitiesVisualizerProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These three keys are read without a try block because every data version writes
            // them; a missing one makes deserialization throw.
            autoAdjustElements = info.GetBoolean("AutoAdjustElements");
            visibilityList = (QuantitiesVisibilityCollList)info.GetValue("Visibilities", typeof(QuantitiesVisibilityCollList));
            // The Guids are kept in modelNodeGuidList, and the node list is created empty with
            // matching capacity; it is filled later by OnReconstructReferences, when the document
            // can be searched.
            modelNodeGuidList = (GuidCollList)info.GetValue("CheckedModelNodes", typeof(GuidCollList));
            checkedModelNodes = new AECModelNodeList(modelNodeGuidList.Count);

            if (DataVersion >= 1)
            {
                try
                {
                    // Keys use the property names rather than the field names and must match those
                    // written in GetObjectData.
                    dissectSpaceSumAreas = info.GetBoolean("ShowDissectedAreas");
                    showAreaFormula = info.GetBoolean("ShowAreaFormula");
                    areaFormulaTextData = info.GetValue("AreaFormulaTextData", typeof(TextData)) as TextData;
                }
                catch
                {
                    // If any of the three reads fails, all three fall back together; note that
                    // both flags become false here, while the default constructor sets them true.
                    dissectSpaceSumAreas = false;
                    showAreaFormula = false;
                    areaFormulaTextData = new TextData();
                    areaFormulaTextData.WorldHeight = 2.5d;
                    areaFormulaTextData.HAlign = HAlignment.Center;
                    areaFormulaTextData.VAlign = VAlignment.Center;
                }
            }
            else
            {
                // Data older than version 1 leaves both area flags at false and only gets the
                // default text style.
                areaFormulaTextData = new TextData();
                areaFormulaTextData.WorldHeight = 2.5d;
                areaFormulaTextData.HAlign = HAlignment.Center;
                areaFormulaTextData.VAlign = VAlignment.Center;
            }

            if (DataVersion >= 2)
            {
                try
                {
                    // Older data leaves the flag at false, which matches the default constructor.
                    dissectSpaceSumVolumes = info.GetBoolean("ShowDissectedVolumes");
                }
                catch
                {
                    dissectSpaceSumVolumes = false;
                }
            }

            if (DataVersion >= 3)
            {
                try
                {
                    // Both thresholds are read in one block, so a failure on either one resets
                    // both to the default constants.
                    volumeDissectionThreshold = info.GetDouble("VolumeDissectionThreshold");
                    volumeOutputThreshold = info.GetDouble("VolumeOutputThreshold");
                }
                catch
                {
                    volumeDissectionThreshold = DEFAULT_VOLUME_DISSECTION_THRESHOLD;
                    volumeOutputThreshold = DEFAULT_VOLUME_OUTPUT_THRESHOLD;
                }
            }
        }

        #endregion construction

        #region Brivelin.CyGUI.Base.ICyDialogPageProvider implementations

        /// <summary>
        /// Gets the title of the dialog for this class.
        /// <seealso cref="Brivelin.CyCore.BaseProperties.DialogTitle" />
        /// </summary>
        public override string DialogTitle
        {
            get
            {
                // Title text comes from the plug-in's string resources.
                return ResourceHelper.GetString("strVisualizerProperties");
            }
        }

        /// <summary>
        /// After deserialization - if contained in a document - reconstructs the references.
        /// <seealso cref="Brivelin.CyCore.BaseObject.OnReconstructReferences" />
        /// </summary>
        public override void OnReconstructReferences()
        {
            // The base reconstruction runs first.
            base.OnReconstructReferences();

            // Returns when no Guid list is held, for example for an instance that has not passed
            // through serialization.
            if (modelNodeGuidList == null) { return; }

            // The lookup needs the parent's document; without a BaseObject parent, the checked
            // node list stays empty.
            BaseObject parentObject = Parent as BaseObject;
            if (parentObject == null) { return; }

            foreach (Guid guid in modelNodeGuidList)
            {
                if (guid == Guid.Empty) { continue; }

                // Guids that no longer resolve, or that resolve to something other than a model
                // node, are dropped silently, so removed nodes disappear from the checked list.
                AEC_Model.IAECModelNode modelNode = parentObject.Document.FindBaseObjectByGuid(guid) as AEC_Model.IAECModelNode;
                if (modelNode != null)
                {
                    checkedModelNodes.Add(modelNode);
                }
            }
        }

        #endregion // Brivelin.CyGUI.Base.ICyDialogPageProvider implementations

        #region public properties

        /// <summary>
        /// Automatically adjust top elements (walls, openings, columns) to be hiden by bottom elements (floor, ceiling)
        /// </summary>
        public bool AutoAdjustElements
        {
            get { return autoAdjustElements; }
            set { autoAdjustElements = value; }
        }

        /// <summary>
        /// Returns the list of visibilities.
        /// </summary>
        public QuantitiesVisibilityCollList Visibilities
        {
            // Returns the live list; callers change visibilities in place.
            get { return visibilityList; }
        }

        /// <summary>
        /// Gets the list of clicked Element Nodes
        /// </summary>
        public AECModelNodeList CheckedModelNodes
        {
            // Returns the live list; GetCheckedStoryObjects reads it and GetObjectData serializes
            // it as Guids.
            get { return checkedModelNodes; }
        }

        #region area quantities

        /// <summary>
        /// Gets or sets whether areas should be dissected.
        /// </summary>
        public bool ShowDissectedAreas
        {
            // Backed by dissectSpaceSumAreas; the property name is what serialization and the
            // configuration use as key.
            get { return dissectSpaceSumAreas; }
            set { dissectSpaceSumAreas = value; }
        }

        /// <summary>
        /// Gets or sets whether an area formula should be shown.
        /// </summary>
        public bool ShowAreaFormula
        {
            get { return showAreaFormula; }
            set { showAreaFormula = value; }
        }

        /// <summary>
        /// Gets the area formula text data.
        /// </summary>
        public TextData AreaFormulaTextData
        {
            // Get-only; callers change the style on the returned instance.
            get { return areaFormulaTextData; }
        }

        #endregion area quantities

        #region volume quantities

        /// <summary>
        /// Gets or sets whether volumes should be dissected.
        /// </summary>
        public bool ShowDissectedVolumes
        {
            get { return dissectSpaceSumVolumes; }
            set { dissectSpaceSumVolumes = value; }
        }

        /// <summary>
        /// Gets or sets the volume dissection threshold in cubic meters.
        /// </summary>
        public double VolumeDissectionThreshold
        {
            get { return volumeDissectionThreshold; }
            set { volumeDissectionThreshold = value; }
        }

        /// <summary>
        /// Gets or sets the minimum volume considered for quantity output.
        /// </summary>
        public double VolumeOutputThreshold
        {
            get { return volumeOutputThreshold; }
            set { volumeOutputThreshold = value; }
        }

        #endregion volume quantities

        #endregion public properties

        #region public methods

        /// <summary>
        /// Copies all values to a existing instance.
        /// </summary>
        /// <param name="destination">The object to which the values should be copied.</param>
        /// <exception cref="BaseArgumentNullException">Thrown if the destination parameter is null.</exception>
        /// <exception cref="BaseArgumentException">Thrown if the destination ist not a 'QuantitiesVisualizerProperties' instance.</exception>
        public override void CopyValuesTo(CyGUI.Base.CyDialogData destination)
        {
            if (destination == null)
            {
                throw new BaseArgumentNullException("destination");
            }

            // Copying to itself would clear the lists first and then AddRange from the same, now
            // empty, lists, losing every entry, so it returns early.
            if (destination == this)
            {
                return;
            }

            // Any other CyDialogData type is rejected with an exception rather than ignored.
            QuantitiesVisualizerProperties props = destination as QuantitiesVisualizerProperties;
            if (props == null)
            {
                throw new BaseArgumentException("Parameter 'destination' is not of type 'QuantitiesVisualizerProperties'!");
            }

            CopyValuesTo(props);
        }

        /// <summary>
        /// Query a ICyDialogPage-Derived Object to add its pages to the Tree.
        /// <seealso cref="Brivelin.CyGUI.Base.ICyDialogPageProvider.AddDialogPages" />
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            // Without arguments no page is added and false reports that.
            if (args == null) { return false; }

            QuantitiesVisualizerPropertiesPage page = new QuantitiesVisualizerPropertiesPage();
            page.ListImage = ResourceHelper.LoadBitmap("imgVisualizerPage32");
            page.TreeImage = ResourceHelper.LoadBitmap("imgVisualizerPage16");
            // The page is bound to this instance as its data.
            page.SetDataReference(this);

            // The page is nested under the given parent node, or added at the top level of the
            // container when there is none.
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }

            return true;
        }

        #endregion public methods

        #region internal methods

        /// <summary>
        /// Collects the foils of the checked stories, preceded by a foil holding the stories themselves.
        /// </summary>
        internal BaseObjectCollList GetCheckedStoryObjects()
        {
            // Index 0 is a holder foil that lists the checked stories, followed by the foils of
            // each story. For example, two checked stories with 3 and 2 foils give 6 entries: the
            // holder, which contains both stories, then the 5 foils. Nodes that are not stories
            // add nothing, but the holder is still added whenever any node is checked.
            BaseObjectCollList objects = new BaseObjectCollList();
            if (checkedModelNodes.Count > 0)
            {
                objects.Add(new BFoil(null, string.Empty, null));

                foreach (AEC_Model.IAECModelNode modelNode in checkedModelNodes)
                {
                    AEC_Model.BStory story = modelNode as AEC_Model.BStory;
                    if (story != null)
                    {
                        // The story's foils are appended before the story is recorded in the
                        // holder foil at index 0.
                        objects.AddRange(story.Foils.BaseObjectList);
                        ((BFoil)objects[0]).BaseObjectList.Add(story);
                    }
                }
            }

            return objects;
        }

        /// <summary>
        /// Collects the types to be drawn transparent by the visible visibilities.
        /// </summary>
        internal TypeList GetTransparentObjectTypes()
        {
            // Builds the union of the transparent types of all visible entries, without
            // duplicates, in order of first appearance.
            TypeList types = new TypeList();
            foreach (QuantitiesVisibility visibility in visibilityList)
            {
                // Hidden entries contribute no types.
                if (!visibility.Visible) { continue; }

                foreach (Type type in visibility.ObjectsToBeTransparent)
                {
                    if (!types.Contains(type))
                    {
                        types.Add(type);
                    }
                }
            }

            return types;
        }

        /// <summary>
        /// Collects the types to be hidden by the visible visibilities.
        /// </summary>
        internal TypeList GetInvisibleObjectTypes()
        {
            // Same merge as GetTransparentObjectTypes but over ObjectsToBeInvisible; a type may
            // end up in both results.
            TypeList types = new TypeList();
            foreach (QuantitiesVisibility visibility in visibilityList)
            {
                if (!visibility.Visible) { continue; }

                foreach (Type type in visibility.ObjectsToBeInvisible)
                {
                    if (!types.Contains(type))
                    {
                        types.Add(type);
                    }
                }
            }

            return types;
        }

        /// <summary>
        /// Passes the volume dissection settings to the formula creator.
        /// </summary>
        internal void ApplyDissectionSettings()
        {
            // The values are written into FormulaCreator, so they only affect formula creation
            // that happens after this call.
            FormulaCreator.DissectionSettings.Enabled = dissectSpaceSumVolumes;
            FormulaCreator.DissectionSettings.MinDissectionVolume = volumeDissectionThreshold;
            FormulaCreator.Settings.VolumeThreshold = volumeOutputThreshold;
        }

        #endregion internal methods

        #region private methods

        private void CopyValuesTo(QuantitiesVisualizerProperties destination)
        {
            // Field-by-field copy into an existing instance; both collections are refilled in
            // place and the text style is copied into the destination's own TextData.
            destination.autoAdjustElements = autoAdjustElements;
            destination.visibilityList.Clear();
            destination.visibilityList.AddRange(visibilityList);
            destination.checkedModelNodes.Clear();
            destination.checkedModelNodes.AddRange(checkedModelNodes);
            destination.dissectSpaceSumAreas = dissectSpaceSumAreas;
            destination.showAreaFormula = showAreaFormula;
            // The call runs from this instance's TextData into the destination's, the opposite
            // direction of the surrounding assignments.
            areaFormulaTextData.CopyValuesTo(destination.areaFormulaTextData);
            destination.dissectSpaceSumVolumes = dissectSpaceSumVolumes;
            destination.volumeDissectionThreshold = volumeDissectionThreshold;
            destination.volumeOutputThreshold = volumeOutputThreshold;
        }

        /// <summary>
        /// Creates the default visibility list.
        /// </summary>
        private static QuantitiesVisibilityCollList CreateDefaultVisibilityList()
        {
            // Builds the 36 default entries: area, volume and length variants for supports, walls,
            // floors, ceilings, chimneys, rooms, stories, roofs and foundations. The entries that
            // are visible decide which element types GetTransparentObjectTypes and
            // GetInvisibleObjectTypes return.
            return new QuantitiesVisibilityCollList(DATA_VERSION)
            {
                new SupportVisibility(AEC.Elements.BaseSupport.SupportAreaType.Outside),
                new SupportVisibility(AEC.Elements.BaseSupport.SupportAreaType.Side),
                new SupportVisibility(),
                new WallVisibility(AEC.Elements.WallAreaType.Outside),
                new WallVisibility(AEC.Elements.WallAreaType.InsideStru),
                new WallVisibility(),
                new FloorVisibility(QuantitiesType.Area),
                new FloorVisibility(QuantitiesType.Volume),
                new FloorVisibility(QuantitiesType.Length),
                new CeilingVisibility(QuantitiesType.Area),
                new CeilingVisibility(QuantitiesType.Volume),
                new ChimneyVisibility(AEC.Elements.BaseChimney.AreaType.Outside),
                new ChimneyVisibility(AEC.Elements.BaseChimney.AreaType.Inside),
                new ChimneyVisibility(),
                new RoomVisibility(AEC.Model.BRoom.AreaType.Net),
                new RoomVisibility(AEC.Model.BRoom.AreaType.Projected),
                new RoomVisibility(AEC.Model.BRoom.AreaType.Net_Structural),
                new RoomVisibility(AEC.Model.BRoom.AreaType.Gross_A),
                new RoomVisibility(AEC.Model.BRoom.AreaType.Gross_B),
                new RoomVisibility(AEC.Model.BRoom.VolumeType.Net),
                new RoomVisibility(AEC.Model.BRoom.VolumeType.Gross),
                new StoryVisibility(0),
                new StoryVisibility(1),
                new RoofQuantitiesVisibility(QuantitiesType.Area),
                new RoofQuantitiesVisibility(QuantitiesType.Volume),
                new RoofVisibility(AEC.Elements.Roof.RoofAreaType.Whole),
                new RoofVisibility(AEC.Elements.Roof.RoofLengthType.Drip),
                new RoofVisibility(AEC.Elements.Roof.RoofLengthType.Ridge),
                new RoofVisibility(AEC.Elements.Roof.RoofLengthType.Verge),
                new RoofVisibility(AEC.Elements.Roof.RoofLengthType.Valley),
                new RoofVisibility(AEC.Elements.Roof.RoofLengthType.Hip),
                new FoundationVisibility(QuantitiesType.Area),
                new FoundationVisibility(QuantitiesType.Volume),
                new StripFoundationVisibility(AEC.Elements.WallAreaType.Outside),
                new StripFoundationVisibility(AEC.Elements.WallAreaType.InsideStru),
                new StripFoundationVisibility()
            };
        }

        #endregion private methods

        #region ICyDialogDefaultsProvider implementations

        /// <summary>
        /// Loads the user defaults from the configuration category; each fallback matches the
        /// default constructor, and the visibility list and checked nodes are not part of the
        /// defaults. Returns false when no category is given.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCat = eventArgs.ConfigCategory;
            if (configCat == null) { return false; }

            // The fallback of true applies when the key has no stored value.
            autoAdjustElements = configCat.GetValue<bool>("AutoAdjustElements", true);

            dissectSpaceSumAreas = configCat.GetValue<bool>("ShowDissectedAreas", true);
            showAreaFormula = configCat.GetValue<bool>("ShowAreaFormula", true);
            // The text style reads its own defaults from the same event arguments.
            areaFormulaTextData.ReadDefaults(eventArgs);

            dissectSpaceSumVolumes = configCat.GetValue<bool>("ShowDissectedVolumes", false);
            volumeDissectionThreshold = configCat.GetValue<double>("VolumeDissectionThreshold", DEFAULT_VOLUME_DISSECTION_THRESHOLD);
            volumeOutputThreshold = configCat.GetValue<double>("VolumeOutputThreshold", DEFAULT_VOLUME_OUTPUT_THRESHOLD);

            return true;
        }

        /// <summary>
        /// Writes the same keys that ReadDefaults reads, so a name changed in one must be changed
        /// in the other.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCat = eventArgs.ConfigCategory;
            if (configCat == null) { return false; }

            configCat.SetValue("AutoAdjustElements", autoAdjustElements);

            configCat.SetValue("ShowDissectedAreas", dissectSpaceSumAreas);
            configCat.SetValue("ShowAreaFormula", showAreaFormula);
            areaFormulaTextData.WriteDefaults(eventArgs);

            configCat.SetValue("ShowDissectedVolumes", dissectSpaceSumVolumes);
            configCat.SetValue("VolumeDissectionThreshold", volumeDissectionThreshold);
            configCat.SetValue("VolumeOutputThreshold", volumeOutputThreshold);

            // Success depends on the configuration actually persisting the changes.
            return configCat.Configuration.PersistChanges();
        }

        #endregion ICyDialogDefaultsProvider implementations

        #region ICloneable implementations

        /// <summary>
        /// Returns a new instance of this object, that has the same values as this instance.
        /// <seealso cref="Brivelin.CyCore.BaseObject.Clone" />
        /// </summary>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so it copies exactly what CopyValuesTo
            // copies.
            return new QuantitiesVisualizerProperties(this);
        }

        #endregion ICloneable implementations

        #region ISerializable implementations

        /// <summary>
        /// <seealso cref="Brivelin.CyCore.BaseObject.GetObjectData(SerializationInfo, StreamingContext)" />
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Set before base.GetObjectData runs, because the data written below always holds the
            // full version-3 key set, even for an instance loaded from older data.
            DataVersion = DATA_VERSION;
            base.GetObjectData(info, context);

            info.AddValue("AutoAdjustElements", autoAdjustElements);
            // The visibility list is serialized as an object; the serialization constructor reads
            // it back under the same key.
            info.AddValue("Visibilities", visibilityList);

            // Collect Element Guids for serialization.
            if (modelNodeGuidList == null)
            {
                // The list is reused and cleared so that Guids from an earlier serialization are
                // not written again.
                modelNodeGuidList = new GuidCollList();
            }
            else
            {
                modelNodeGuidList.Clear();
            }

            foreach (AEC_Model.IAECModelNode modelNode in checkedModelNodes)
            {
                // Nodes that are not BaseObjects have no Guid to store and are left out.
                BaseObject baseObject = modelNode as BaseObject;
                if (baseObject != null)
                {
                    // OnReconstructReferences uses this Guid to find the node through the
                    // document's FindBaseObjectByGuid.
                    modelNodeGuidList.Add(baseObject.ObjectGuid);
                }
            }

            info.AddValue("CheckedModelNodes", modelNodeGuidList);

            // Keys must match those read in the serialization constructor, including their version
            // gates.
            info.AddValue("ShowDissectedAreas", dissectSpaceSumAreas);
            info.AddValue("ShowAreaFormula", showAreaFormula);
            info.AddValue("AreaFormulaTextData", areaFormulaTextData);

            info.AddValue("ShowDissectedVolumes", dissectSpaceSumVolumes);
            info.AddValue("VolumeDissectionThreshold", volumeDissectionThreshold);
            info.AddValue("VolumeOutputThreshold", volumeOutputThreshold);
        }

        #endregion ISerializable implementations

    }
}
