/*
 * Extends a parts list entry with a display fore color and carries that color through
 * serialization, copying, cloning and equality. It also supplies the column layout that the parts
 * list page uses to build its grid. The copy constructor, Clone, CopyValuesTo and CopyValuesFrom
 * all end in CopyFieldsTo, which copies only the color; the base constructor copies the other
 * fields.
 */
namespace Brivelin.PlugIns.SolarPlants.PartsList {
    using Brivelin.CyCore.Export;
    using Brivelin.CyUtil;
    using Brivelin.CyUtil.Attributes;
    using Brivelin.PlugIns.SolarPlants.Resources;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    [ClassVersion(0x68), Serializable]
    public class PlantPartsListItem : PartsListItem, ICopyable<PlantPartsListItem> {
        private Color foreColor = Control.DefaultForeColor;
        /// <summary>
        /// Equal to the ClassVersion value on the class (0x68, decimal 104).
        /// </summary>
        private const int classVersion = 0x68;

        /// <summary>
        /// If the ForeColor entry is missing or can't be read, the exception is swallowed and the
        /// field keeps Control.DefaultForeColor, so streams written without the entry still load.
        /// </summary>
        public PlantPartsListItem(SerializationInfo info, StreamingContext context) : base(info, context) {
            try {
                this.ForeColor = (Color)info.GetValue("ForeColor", typeof(Color));
            } catch {
            }
        }

        /// <summary>
        /// base(source) runs before the body, so the base fields are copied first and the color
        /// last.
        /// </summary>
        internal PlantPartsListItem(PlantPartsListItem source) : base(source) {
            source.CopyFieldsTo(this);
        }

        internal PlantPartsListItem(PlantBaseArticle article, Guid plantGuid) : base(article, plantGuid) {
        }

        [Browsable(false)]
        internal Type ArticleType {
            get {
                return base.Article.GetType();
            }
        }

        internal Color ForeColor {
            get {
                return this.foreColor;
            }
            set {
                this.foreColor = value;
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            info.AddValue("ForeColor", this.foreColor);
        }

        /// <summary>
        /// Builds a new list on each call with five entries in this order: AmountNet, ArticleName,
        /// DisplayPrice, Price, plantGuid. PartsListPropertiesPage formats columns by position, so
        /// reordering here changes which column gets currency format or is hidden.
        /// </summary>
        public static List<ColumnInfo> PrepareDataGridViewCoumm() {
            return new List<ColumnInfo>(new ColumnInfo[] { new ColumnInfo("AmountNet", Strings.strAmount, false), new ColumnInfo("ArticleName", Strings.strArticle, true), new ColumnInfo("DisplayPrice", Strings.strSinglePrice, true), new ColumnInfo("Price", Strings.strPrice, true), new ColumnInfo("plantGuid", "PlantGuid", false) });
        }

        public virtual void CopyValuesTo(PlantPartsListItem destination) {
            if (destination == null) {
                throw new BaseArgumentNullException("destination");
            }
            // Copying onto itself does nothing.
            if (destination != this) {
                this.CopyFieldsTo(destination);
            }
        }

        public virtual void CopyValuesFrom(PlantPartsListItem source) {
            if (source == null) {
                throw new BaseArgumentNullException("source");
            }
            // Calls the source's CopyValuesTo, so an override in the source's type decides what is
            // copied.
            if (source != this) {
                source.CopyValuesTo(this);
            }
        }

        private void CopyFieldsTo(PlantPartsListItem target) {
            target.foreColor = this.foreColor;
        }

        /// <summary>
        /// Equal only when the base comparison holds, other is a PlantPartsListItem, and the colors
        /// match. Color.Equals also compares the named or known state, so a named color and an ARGB
        /// color with the same value compare unequal.
        /// </summary>
        public override bool Equals(PartsListItem other) {
            PlantPartsListItem item = other as PlantPartsListItem;
            return (base.Equals(other) && ((item != null) && this.foreColor.Equals(item.foreColor)));
        }

        public override object Clone() {
            return new PlantPartsListItem(this);
        }
    }
}
