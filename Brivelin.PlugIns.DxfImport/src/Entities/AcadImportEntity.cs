using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;
using TeighaX;

namespace Brivelin.PlugIns.DxfImport.Entities
{
    /// <summary>
    /// Base class of the imported CAD entities: the layer the entity lies on and the version it
    /// was stored with. The layer is linked by name in <see cref="AcadImportBlockList.RestoreReferences"/>.
    /// </summary>
    [Serializable]
    public abstract class AcadImportEntity : ICloneable, ISerializable
    {
        #region Fields
        private string mLayerName;
        [NonSerialized]
        private AcadImportLayer mLayer;
        private int mVersion;
        #endregion

        #region (De)Construction
        /// <summary>
        /// Constructor: takes the layer name of the CAD entity.
        /// </summary>
        protected AcadImportEntity(IAcadEntity entity)
        {
            if (entity == null)
            {
                throw new BaseArgumentNullException("entity");
            }
            mLayerName = entity.Layer;
        }
        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected AcadImportEntity(AcadImportEntity source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }
            mLayerName = source.mLayerName;
            mLayer = source.mLayer;
            mVersion = source.mVersion;
        }
        /// <summary>
        /// Deserialization constructor
        /// </summary>
        protected AcadImportEntity(SerializationInfo info, StreamingContext context)
        {
            mLayerName = info.GetString("LayerName");
            mVersion = info.GetInt32("Version");
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get the layer of the entity (null until the references are restored, or when the layer is missing)
        /// </summary>
        public AcadImportLayer Layer
        {
            get { return mLayer; }
        }
        /// <summary>
        /// Get the name of the entity's layer
        /// </summary>
        public string LayerName
        {
            get { return mLayerName; }
        }
        /// <summary>
        /// Get or set the version the entity is stored with
        /// </summary>
        public int Version
        {
            get { return mVersion; }
            set { mVersion = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Links the entity to the layer of its name in 'layerList'
        /// </summary>
        public void RestoreReference(AcadImportLayerList layerList)
        {
            mLayer = layerList == null ? null : layerList[mLayerName];
        }

        public abstract object Clone();

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("LayerName", mLayerName);
            info.AddValue("Version", mVersion);
        }

        /// <summary>
        /// Copy all values to an entity of the same type
        /// </summary>
        public virtual void CopyValuesTo(AcadImportEntity destEntity)
        {
            if (destEntity == null)
            {
                throw new BaseArgumentNullException("destEntity");
            }
            destEntity.mLayerName = mLayerName;
            destEntity.mLayer = mLayer;
            destEntity.mVersion = mVersion;
        }

        /// <summary>
        /// Creates the 2D object of the entity (null if it has none)
        /// </summary>
        public abstract V2DObject CreateV2DObject();

        /// <summary>
        /// Adds the bounds of the entity to 'boundingBox'
        /// </summary>
        public abstract void AddBounds(BBox2 boundingBox);

        /// <summary>
        /// Moves the entity
        /// </summary>
        public abstract void Translate(Vector2 translation);
        #endregion
    }
}
