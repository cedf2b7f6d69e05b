/*
 * Abstract, serializable base for flat-roof solar field settings that adds a module name to the
 * inherited panel properties. It leaves the row element type, field size, projection height and
 * the rebuild after dialog editing to subclasses. The name passes through both copy paths via one
 * private helper: the copy constructor and CopyValuesTo each run the base copy first and then
 * CopyValuesToImpl. GetObjectData writes it under the key "moduleName", and the deserialization
 * constructor reads it back under the same key behind a class-version check.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using Brivelin.CyUtil.Serialization;
using Brivelin.CyUtil;
using Brivelin.CyGUI.Model;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Base;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyAEC.HouseData.Dachflaechenkomponenten;
using Brivelin.CyAEC.DataChanging;

using Brivelin.PlugIns.SolarPlants.Flat.Internals;

namespace Brivelin.PlugIns.SolarPlants.Flat.FlatBase
{
    /// <summary>
    /// Basisklasse für Flachdach-Solarfeld-Eigenschaften
    /// </summary>
    [Serializable]
    [CyUtil.Attributes.ClassVersion(FlatRoofBaseProperties.curClassVersion)]
    public abstract class FlatRoofBaseProperties : BaseSolarPanelProperties, ISolarAreaPlantProperties
    {
        #region Konstanten

        /// <summary>
        /// Version der Klasse
        /// </summary>
        private const int curClassVersion = 100;

        #endregion

        #region Construction & Destruction

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        protected FlatRoofBaseProperties() : this(typeof(BaseSolarPanel), 0)
        {
        }
        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="elementType"></param>
        /// <param name="propertyType"></param>
        protected FlatRoofBaseProperties(Type elementType, int propertyType) :
            base(elementType, propertyType)
        {
        }
        
        /// <summary>
        /// Kopierkonstruktor
        /// </summary>
        /// <param name="source">Quelle der Kopie</param>
        protected FlatRoofBaseProperties(FlatRoofBaseProperties source) : base(source)
        {
            // The null check runs only after the base copy constructor has already been called
            // with source.
            if (source == null) {
                throw new BaseArgumentNullException("source");
            }

            // Copies the fields added by this class; the inherited ones were handled by
            // base(source).
            source.CopyValuesToImpl(this);
        }

        /// <summary>
        /// Deserialisationskonstruktor
        /// </summary>
        /// <param name="info">Info-Objekt</param>
        /// <param name="context">Kontext</param>
        protected FlatRoofBaseProperties(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Any failure while reading the name is logged and not rethrown, so the object still
            // deserializes and keeps the empty default name.
            try {
                // The name is read only when the registered current class version of the runtime
                // type is above 103; otherwise moduleName keeps its empty default.
                if (Util.GetCurrentClassVersion(this.GetType().FullName) > 103) {
                    this.moduleName = info.GetString("moduleName");
                }
            } catch (Exception e) {
                Brivelin.CyUtil.Logging.Log(this, e);
            }
        }
        #endregion

        #region IDeepCopyable Members
        /// <summary>
        /// Methode zum Kopieren der Daten.
        /// </summary>
        /// <param name="destination">Objekt, dem die Daten zugewiesen werden sollen.</param>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null) {
                throw new BaseArgumentNullException("destination");
            }
            // Copying onto itself does nothing.
            if (destination == this) {
                return;
            }

            // The destination must be a FlatRoofBaseProperties or a subclass of it; any other
            // dialog data type raises an argument exception.
            FlatRoofBaseProperties dest = destination as FlatRoofBaseProperties;
            if (dest == null) {
                throw new BaseArgumentException("Parameter has not type 'FlatSolarPanelProperties'.", "destination");
            }

            base.CopyValuesTo(dest);

            CopyValuesToImpl(dest);
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Serialisierung
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The data version is set before the base class writes its data.
            base.DataVersion = curClassVersion;
            base.GetObjectData(info, context);

            // The key must match the one read in the deserialization constructor.
            info.AddValue("moduleName", this.moduleName);
        }

        #endregion
        /// <summary>
        /// Shared by the copy constructor and CopyValuesTo so both copy exactly the same fields; a
        /// field added to this class has to be copied here to survive either copy path.
        /// </summary>
        private void CopyValuesToImpl(FlatRoofBaseProperties dest)
        {
            dest.moduleName = this.moduleName;
        }

        /// <summary>
        /// Initialisiert Objekt, nachdem es als Dialog-Objekt bearbeitet wurde.
        /// </summary>
        public abstract void InitRebuild();

        /// <summary>
        /// Gets Type of Row Element
        /// </summary>
        public abstract Type RowElementType { get; }

        /// <summary>
        /// Gets or sets Module Name
        /// </summary>
        internal string ModuleName { get { return moduleName; } set { moduleName = value; } }
        /// <summary>
        /// Starts as the empty string, so a name that is never set or not deserialized reads as
        /// empty.
        /// </summary>
        string moduleName = string.Empty;

        /// <summary>
        /// FeldGröße
        /// </summary>
        public abstract Brivelin.CyMath.Vector2 FieldSize { get; }

        /// <summary>
        /// Projektionshöhe
        /// </summary>
        public abstract double ModulProjectionHeight { get; }
    }
}
