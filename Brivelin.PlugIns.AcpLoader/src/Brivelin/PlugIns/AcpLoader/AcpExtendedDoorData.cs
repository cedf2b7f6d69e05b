/*
 * Holds the settings of one door leaf: the 3D object file, overlap, rebate, frame type and sizes,
 * reveal depth, frame material and texture transform. `isInside` picks the default values and the
 * slot the material is stored under. An instance comes from a side flag, from another instance, or
 * from serialization. The copy constructor and `CopyValuesTo` share `CopyFieldsTo`, which assigns
 * the scalar fields and copies the material and transform into the existing objects.
 * `ReadDefaults` and `WriteDefaults` move scalars and the transform through a configuration
 * category, and the frame material separately through `AECManager.UserMaterials`.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Brivelin;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Materials;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.IO;

namespace Brivelin.PlugIns.AcpLoader
{
    [Serializable]
    public class AcpExtendedDoorData : CyDialogData, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Computed once, when the class is first used. Each holds the resource file name prefixed
        /// with "*\\". `ObjectFile` resolves this prefixed form through the catalog's default
        /// paths.
        /// </summary>
        private static readonly string DefaultObjectFileInside = string.Format("*\\{0}", ResourceHelper.GetString("filDefaultDoorInside"));
        private static readonly string DefaultObjectFileOutside = string.Format("*\\{0}", ResourceHelper.GetString("filDefaultDoorOutside"));
        /// <summary>
        /// `CopyFieldsTo` copies this flag too, so copying one leaf into another also copies its
        /// side and, with it, the user-material slot used later.
        /// </summary>
        private bool isInside;
        private string objectFile;
        private double doorOverlap;
        private double doorRebate;
        private DoorFrameType frameType;
        private double frameWidth;
        private double frameDepth;
        private double revealDepth;
        /// <summary>
        /// Readonly references. The material and transform change only through `CopyValuesFrom` or
        /// the `Matrix` setter, so a caller holding `FrameMaterial` or `FrameTexTransform` sees
        /// every later change.
        /// </summary>
        private readonly AECMaterial frameMaterial;
        private readonly Transform3D frameTexTransform;

        /// <summary>
        /// An inside leaf starts with overlap 0.02, rebate -0.01 and `EnclosingFrame`. An outside
        /// leaf starts with 0, 0 and `NoFrame`. Both get width 0.06, depth 0.01, reveal 0.01, and a
        /// material made from the default name for "aecMatDoorFrame".
        /// </summary>
        public AcpExtendedDoorData(bool inside)
        {
            isInside = inside;
            objectFile = inside ? DefaultObjectFileInside : DefaultObjectFileOutside;
            doorOverlap = inside ? 0.02 : 0.0;
            doorRebate = inside ? -0.01 : 0.0;
            frameType = inside ? DoorFrameType.EnclosingFrame : DoorFrameType.NoFrame;
            frameWidth = 0.06;
            frameDepth = 0.01;
            revealDepth = 0.01;
            frameMaterial = AECManager.MaterialDatabase.CreateMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatDoorFrame"), false, true);
            frameTexTransform = new Transform3D();
        }

        public AcpExtendedDoorData(AcpExtendedDoorData source)
            :
        base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }
            // These two objects must exist before `CopyFieldsTo` runs, because it copies into
            // `a.frameMaterial` and `a.frameTexTransform` instead of assigning them.
            frameMaterial = new AECMaterial(source.frameMaterial);
            frameTexTransform = new Transform3D(source.frameTexTransform);
            source.CopyFieldsTo(this);
        }

        /// <summary>
        /// Each key read here must match a key written in `GetObjectData`. A renamed key makes the
        /// lookup fail on data stored under the old name.
        /// </summary>
        protected AcpExtendedDoorData(SerializationInfo info, StreamingContext context)
            :
        base(info, context)
        {
            isInside = info.GetBoolean("inside");
            objectFile = info.GetString("objectFile");
            doorOverlap = info.GetDouble("doorOverlap");
            doorRebate = info.GetDouble("doorRebate");
            frameType = (DoorFrameType)info.GetValue("frameType", typeof(DoorFrameType));
            frameWidth = info.GetDouble("frameWidth");
            frameDepth = info.GetDouble("frameDepth");
            revealDepth = info.GetDouble("revealDepth");
            frameMaterial = (AECMaterial)info.GetValue("frameMaterial", typeof(AECMaterial));
            frameTexTransform = (Transform3D)info.GetValue("frameTexTransform", typeof(Transform3D));
        }
        /// <summary>
        /// Copying onto itself is skipped. A destination of another `CyDialogData` type throws
        /// instead of being partly filled.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null)
            {
                throw new BaseArgumentNullException("destination");
            }
            if (destination != this)
            {
                AcpExtendedDoorData data = destination as AcpExtendedDoorData;
                if (data == null)
                {
                    throw new BaseArgumentException("Parameter has not type 'AcpExtendedDoorData'.", "destination");
                }
                CopyFieldsTo(data);
            }
        }

        public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null)
            {
                return false;
            }
            // A missing key gives the side-specific file, frame, overlap and rebate, and width
            // 0.08, depth 0.06 and reveal 0.02 for either leaf.
            objectFile = configCategory.GetValue("objectFile", isInside ? DefaultObjectFileInside : DefaultObjectFileOutside);
            doorOverlap = configCategory.GetValue("doorOverlap", isInside ? 0.02 : 0.0);
            doorRebate = configCategory.GetValue("doorRebate", isInside ? -0.01 : 0.0);
            frameType = configCategory.GetValue("frameType", isInside ? DoorFrameType.EnclosingFrame : DoorFrameType.NoFrame);
            frameWidth = configCategory.GetValue("frameWidth", 0.08);
            frameDepth = configCategory.GetValue("frameDepth", 0.06);
            revealDepth = configCategory.GetValue("revealDepth", 0.02);
            // The material is indexed by the type-based key, side index 0 for inside or 1 for
            // outside, and 0. When nothing is stored there, the frame material keeps its current
            // values.
            AECMaterial eCMaterial = AECManager.UserMaterials[GetUserMaterialKey(), isInside ? 0 : 1, 0];
            if (eCMaterial != null)
            {
                frameMaterial.CopyValuesFrom(eCMaterial);
            }
            // This reads option "frameTexTransform", the transform that WriteDefaults stores. If
            // the option is missing, the transform resets to identity.
            CyConfigOption cyConfigOption = configCategory.Options["frameTexTransform"];
            if (cyConfigOption != null && cyConfigOption.Value is Transform3D)
            {
                frameTexTransform.Matrix = ((Transform3D)cyConfigOption.Value).Matrix;
            }
            else
            {
                frameTexTransform.Matrix = Matrix4.identityMatrix;
            }
            return true;
        }

        /// <summary>
        /// Scalars and the texture transform go into the category. The frame material is added to
        /// the user materials and written out on its own, before the configuration is persisted.
        /// The return value reflects only `PersistChanges`.
        /// </summary>
        public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null)
            {
                return false;
            }
            configCategory.SetValue("objectFile", objectFile);
            configCategory.SetValue("doorOverlap", doorOverlap);
            configCategory.SetValue("doorRebate", doorRebate);
            configCategory.SetValue("frameType", frameType);
            configCategory.SetValue("frameWidth", frameWidth);
            configCategory.SetValue("frameDepth", frameDepth);
            configCategory.SetValue("revealDepth", revealDepth);
            configCategory.SetValue("frameTexTransform", frameTexTransform);
            // Uses the same key and indices as `ReadDefaults`, so a later read finds the material
            // stored here.
            AECManager.UserMaterials.Add(new AECMaterialContainerElement(GetUserMaterialKey(), isInside ? 0 : 1, 0, frameMaterial));
            AECManager.UserMaterials.Write();
            return configCategory.Configuration.PersistChanges();
        }

        public override object Clone()
        {
            return new AcpExtendedDoorData(this);
        }

        /// <summary>
        /// The base data is written first, then each field under the key the serialization
        /// constructor reads back.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("inside", isInside);
            info.AddValue("objectFile", objectFile);
            info.AddValue("doorOverlap", doorOverlap);
            info.AddValue("doorRebate", doorRebate);
            info.AddValue("frameType", frameType);
            info.AddValue("frameWidth", frameWidth);
            info.AddValue("frameDepth", frameDepth);
            info.AddValue("revealDepth", revealDepth);
            info.AddValue("frameMaterial", frameMaterial);
            info.AddValue("frameTexTransform", frameTexTransform);
        }

        public string ObjectFile
        {
            get
            {
                // With a 3D catalog category present, the stored path is resolved through its
                // default paths. Without one, the stored string is returned unchanged.
                IFileTypeCategory iFileTypeCategory = IOManager.IOCategories[AECCategoryType.Catalog3D];
                if (iFileTypeCategory != null)
                {
                    return iFileTypeCategory.DefaultPaths.GetAbsolutePath(objectFile);
                }
                return objectFile;
            }
            set
            {
                // A value that does not name an existing file is ignored, and that includes null
                // or empty. The old path stays.
                if (File.Exists(value))
                {
                    IFileTypeCategory iFileTypeCategory = IOManager.IOCategories[AECCategoryType.Catalog3D];
                    if (iFileTypeCategory != null)
                    {
                        // Stores the path relative to the catalog's default paths when one can be
                        // formed. When `GetRelativePath` gives null, the full path given is kept
                        // instead.
                        objectFile = iFileTypeCategory.DefaultPaths.GetRelativePath(value);
                        if (objectFile == null)
                        {
                            objectFile = value;
                        }
                    }
                    else
                    {
                        objectFile = value;
                    }
                }
            }
        }

        public double DoorOverlap
        {
            get
            {
                return doorOverlap;
            }
            set
            {
                doorOverlap = value;
            }
        }

        public double DoorRebate
        {
            get
            {
                return doorRebate;
            }
            set
            {
                doorRebate = value;
            }
        }

        public DoorFrameType FrameType
        {
            get
            {
                return frameType;
            }
            set
            {
                frameType = value;
            }
        }

        public double FrameWidth
        {
            get
            {
                return frameWidth;
            }
            set
            {
                frameWidth = value;
            }
        }

        public double FrameDepth
        {
            get
            {
                return frameDepth;
            }
            set
            {
                frameDepth = value;
            }
        }

        public double RevealDepth
        {
            get
            {
                return revealDepth;
            }
            set
            {
                revealDepth = value;
            }
        }

        /// <summary>
        /// Read-only reference. Callers change the material by copying values into the returned
        /// object.
        /// </summary>
        public AECMaterial FrameMaterial
        {
            get
            {
                return frameMaterial;
            }
        }

        public Transform3D FrameTexTransform
        {
            get
            {
                return frameTexTransform;
            }
        }

        /// <summary>
        /// Overwrites every field of `a`, side flag included. The material and transform are copied
        /// into `a`'s own objects, so `a` shares no reference with this instance.
        /// </summary>
        private void CopyFieldsTo(AcpExtendedDoorData a)
        {
            a.isInside = isInside;
            a.objectFile = objectFile;
            a.doorOverlap = doorOverlap;
            a.doorRebate = doorRebate;
            a.frameType = frameType;
            a.frameWidth = frameWidth;
            a.frameDepth = frameDepth;
            a.revealDepth = revealDepth;
            a.frameMaterial.CopyValuesFrom(frameMaterial);
            a.frameTexTransform.CopyValuesFrom(frameTexTransform);
        }

        private string GetUserMaterialKey()
        {
            // Joins an empty string, the separator, the side digit, the separator and the runtime
            // type's full name. For an outside leaf with separator S, this gives "S1S" followed by
            // the type name. A subclass therefore gets its own key.
            return string.Format("{0}{1}{2}{1}{3}", new object[]
            {
                string.Empty,
                CyConfig.DefaultTypeSubTypeSeparator,
                isInside ? 0 : 1,
                base.GetType().FullName
            });
        }
    }
}
