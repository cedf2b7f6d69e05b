/*
 * Holds one part of a roof mounting system: name, item type, load, item file, an offset vector,
 * support height, the roof cladding and roof types it applies to, and the parts-list article whose
 * ArticleNumber equals the identifier. The article is never serialized; each constructor either
 * looks it up again in PartsListHandler.AssemblySystemArticles or takes it from a source item.
 * Copies go through CopyAllValuesTo, which writes into the destination's existing Offset vector,
 * so the copy constructor creates that vector first. Equals and GetHashCode both combine the
 * identifier with the name, ignoring case.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.PlugIns.SolarPlants.PartsList;

namespace Brivelin.PlugIns.SolarPlants.Plants
{
    [ClassVersion(2)]
    [Serializable]
    public class MountingSystemItem : UniqueObject<string>, ICopyable<MountingSystemItem>
    {
        private string name;
        private AssemblySystemItemType itemType;
        private double load;
        private string itemFile;
        private Vector3 offset;
        private double supportHeight;
        private RoofCladdingType roofCladdingTypes;
        private RoofType roofTypes;
        private MountingArticle article;
        private const int Version = 2;

        public MountingSystemItem(string identifier) : base(identifier)
        {

            this.offset = new Vector3();
            // Adds the numeric value of every declared member to the field, which starts at zero;
            // when the members are distinct single bits, the sum marks all of them. Example:
            // members 1, 2 and 4 give 7.
            foreach (RoofCladdingType rc in Enum.GetValues(typeof(RoofCladdingType)))
            {
                roofCladdingTypes = roofCladdingTypes + (int)rc;
            }
            // Same summing over every declared roof type.
            foreach (RoofType roofType in Enum.GetValues(typeof(RoofType)))
            {
                roofTypes = roofTypes + (int)roofType;
            }

            // List.Find returns null when no article has this number, so article may be null.
            article = PartsListHandler.AssemblySystemArticles.Find(item => item.ArticleNumber == identifier);
        }

        public MountingSystemItem(MountingSystemItem source) : base(source)
        {
            // CopyAllValuesTo copies into the destination's existing Offset through
            // offset.CopyValuesTo, so that target has to exist before the call.
            offset = new Vector3();
            source.CopyAllValuesTo(this);
        }

        // ReSharper disable once UnusedMember.Global
        protected MountingSystemItem(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // All fields are read under one try; a failing read is logged and the fields after it
            // keep their defaults.
            try
            {
              
                name = info.GetString("name");
                itemType = (AssemblySystemItemType)info.GetInt32("itemType");
                load = info.GetDouble("load");
                itemFile = info.GetString("itemFile");
                offset = (Vector3)info.GetValue("offset", typeof(Vector3));
                supportHeight = info.GetDouble("supportHeight");
                roofCladdingTypes = (RoofCladdingType) info.GetInt32("roofCladdingTypes");
                roofTypes = (RoofType)info.GetInt32("roofTypes");
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }

            // Runs outside the try, so the article is looked up from the identifier even when
            // reading the fields failed.
            article = PartsListHandler.AssemblySystemArticles.Find(item => item.ArticleNumber == Identifier);
        }



        public Vector3 Offset
        {
            get => offset;
            set => offset = value;
        }

        public override object Clone()
        {
            return new MountingSystemItem(this);
        }

        /// <summary>
        /// Keys must match those read by the serialization constructor; article is not written and
        /// is restored there by lookup.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("name", name);
            info.AddValue("itemType", (int)itemType);
            info.AddValue("load", load);
            info.AddValue("itemFile", itemFile);
            info.AddValue("offset", offset);
            info.AddValue("supportHeight", supportHeight);
            info.AddValue("roofCladdingTypes", (int)roofCladdingTypes);
            info.AddValue("roofTypes", roofTypes);
        }

        /// <summary>
        /// Copies only between items with the same identifier; a different identifier or the item
        /// itself returns without change, while a null destination throws.
        /// </summary>
        public virtual void CopyValuesTo(MountingSystemItem destination)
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
            CopyAllValuesTo(destination);
        }

        /// <summary>
        /// Delegates to source.CopyValuesTo(this), so the same identifier rule applies.
        /// </summary>
        public virtual void CopyValuesFrom(MountingSystemItem source)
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

        public string Name
        {
            get => name;
            set => name = value;
        }

        public AssemblySystemItemType ItemType
        {
            get => itemType;
            set => itemType = value;
        }

        public double SupportHeight
        {
            get => supportHeight;
            set => supportHeight = value;
        }

        public RoofCladdingType RoofCladdingTypes
        {
            get => roofCladdingTypes;
            set => roofCladdingTypes = value;
        }

        public RoofType RoofTypes
        {
            get => roofTypes;
            set => roofTypes = value;
        }

        public string ItemFile
        {
            get => itemFile;
            set => itemFile = value;
        }

        internal bool IsArchive => false;

        /// <summary>
        /// Field-by-field copy with no identifier check; a null destination is ignored. The article
        /// is assigned from this item rather than looked up again.
        /// </summary>
        private void CopyAllValuesTo(MountingSystemItem destination)
        {
            if (destination == null)
            {
                return;
            }

            destination.name = name;
            destination.itemType = itemType;
            destination.load = load;
            destination.itemFile = itemFile;
            // Writes into the destination's existing Offset instead of assigning this item's
            // vector to it.
            this.offset.CopyValuesTo(destination.Offset);
            destination.supportHeight = supportHeight;
            destination.roofCladdingTypes = roofCladdingTypes;
            destination.roofTypes = roofTypes;
            destination.supportHeight = supportHeight;
            destination.article = article;
        }

        public override string ToString()
        {
            return $"{name}";
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            MountingSystemItem item = obj as MountingSystemItem;
            if (((object) item) != null)
            {
                // Both the identifier and the name must match; String.Compare with ignoreCase true
                // compares the names in the current culture, so "Rail" and "rail" are equal under
                // the same identifier.
                return ((Identifier == item.Identifier) && (String.Compare(name, item.name, true) == 0));
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Uses the current-culture case-insensitive hash for the name so that items equal
            // under Equals hash alike; a null name hashes as the empty string.
            return (Identifier.GetHashCode() ^ StringComparer.CurrentCultureIgnoreCase.GetHashCode(name ?? string.Empty));
        }
    }
}
