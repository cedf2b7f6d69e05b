/*
 * Holds the state of a CAD file import dialog and turns a CAD drawing into the application's 2D
 * objects. Initialize first reads the stored import options, then ImportAcadFile opens the file
 * through TeighaX and builds a layer list and a block list. Entities are scaled and coloured per
 * those options, and block references are kept apart from plain entities. The user's block and
 * layer selection then drives CreateV2DObjectList, which shifts each block by its origin, walks
 * references recursively with combined transforms and can center the result. ReImport reruns the
 * import and keeps selections by index, while copying, cloning and serialization carry the file
 * name, lists and options.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Reflection;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using TeighaX;
using Brivelin.PlugIns.DxfImport.Entities;

namespace Brivelin.PlugIns.DxfImport
{
    /// <summary>
    /// Data class of CAD imports
    /// </summary>
    [Serializable]
    public class AcadImportData : CyDialogData, ICyDialogDefaultsProvider
    {
        #region Fields
        /// <summary>
        /// Path handed to the CAD document loader on every import; it is copied and serialized but
        /// never changed after construction.
        /// </summary>
        private string mFileName;
        /// <summary>
        /// Null until the first import; ImportAcadFile always leaves it non-null, so members that
        /// index it expect Initialize, a copy or deserialization to have run first.
        /// </summary>
        private AcadImportBlockList mBlockList;
        /// <summary>
        /// Filled from the drawing's layers before any block, so RestoreReferences can link
        /// entities to these layers at the end of an import.
        /// </summary>
        private AcadImportLayerList mLayerList;
        /// <summary>
        /// Scaling, colour flags and other settings read by ImportAcadFile while building entities;
        /// changing them only takes effect on the next import.
        /// </summary>
        private ImportOptions mImportOptions;
        /// <summary>
        /// Passed to text and dimension entities so they can compute their world dimensions;
        /// GetObjectData does not write it, so a deserialized instance has no view.
        /// </summary>
        private IView mView;
        /// <summary>
        /// Guards Dispose against running its release logic twice.
        /// </summary>
        private bool mIsDisposed = false;

        /// <summary>
        /// Size bounds for objects which are centered in xy-dir.
        /// </summary>
        private const double cMinDimension = -10000.0;
        /// <summary>
        /// Centered results are clipped or clamped to this range, so they stay inside a 20000 by
        /// 20000 square around the origin.
        /// </summary>
        private const double cMaxDimension =  10000.0;
        #endregion
        #region (De)Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fileName">Filename of CAD file. Can be empty ('string.Empty').</param>
        /// <param name="view">Connected view with associated viewmap</param>
        public AcadImportData(string fileName, IView view)
        {
            // Only the name, view and fresh options are set here; defaults and file contents are
            // loaded later by Initialize.
            mFileName = fileName;
            mImportOptions = new ImportOptions();
            mBlockList = null;
            mLayerList = null;
            mView = view;
        }
        /// <summary>
        /// Copy data from 'source'
        /// </summary>
        public AcadImportData(AcadImportData source) : base(source)
        {
            // base(source) has already run by this point, so the null check only guards the copy
            // of this class's own fields.
            if(source == null)
            {
                throw new BaseArgumentNullException("source");
            }
            // Uses the private overload, which deep-clones the blocks and layers, so the copy and
            // the source do not share list entries.
            source.CopyValuesTo(this);
        }
        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info">The SerializationInfo containing the serialized data</param>
        /// <param name="context">Context where serialization occured</param>
        protected AcadImportData(SerializationInfo info, StreamingContext context)
        {
            // These keys must match the names written in GetObjectData; layer links in the blocks
            // are rebuilt later in OnDeserialization.
            mFileName = info.GetString("FileName");
            mBlockList = (AcadImportBlockList)info.GetValue("BlockList", typeof(AcadImportBlockList));
            mLayerList = (AcadImportLayerList)info.GetValue("LayerList", typeof(AcadImportLayerList));
            mImportOptions = (ImportOptions)info.GetValue("ImportOptions", typeof(ImportOptions));
        }
        /// <summary>
        /// Releases the managed and unmanaged resources used by this instance and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><see langword="true" /> to release both managed and unmanaged resources; <see langword="false" /> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The finally block makes sure the base class is disposed even if disposing the block
            // list throws.
            try
            {
                if(!mIsDisposed)
                {
                    // Only the block list is released; the layer list holds no disposable
                    // resources here and is left to the garbage collector.
                    if (disposing)
                    {
                        if(mBlockList != null)
                        {
                            mBlockList.Dispose();
                            mBlockList = null;
                        }
                    }

                    mIsDisposed = true;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Get the dialog title
        /// </summary>
        public override string DialogTitle
        {
            // Loaded from resources on each call, so it follows the current UI language.
            get { return ResourceHelper.GetString("strAcadImportData"); }
        }

        /// <summary>
        /// Get the CAD filename
        /// </summary>
        public string FileName
        {
            // Set only by the constructors and deserialization; there is no setter, so a different
            // file needs a new instance.
            get { return mFileName; }
        }
        /// <summary>
        /// Get the block list (only available after calling 'ImportAcadFile')
        /// </summary>
        public AcadImportBlockList BlockList
        {
            get { return mBlockList; }
        }
        /// <summary>
        /// Get the layer list (only available after calling 'ImportAcadFile')
        /// </summary>
        public AcadImportLayerList LayerList
        {
            get { return mLayerList; }
        }
        /// <summary>
        /// Get the count of CAD entities in 'mBlockList'
        /// </summary>
        public int EntityCount
        {
            // Counts only the Entities of each block; block references are stored in the
            // References list and are not counted.
            get 
            {
                if(mBlockList == null || mBlockList.Count == 0)
                {
                    return 0;
                }
                int count = 0;
                foreach(AcadImportBlock block in mBlockList)
                {
                    count += block.Entities.Count;
                }
                return count;
            }
        }

        /// <summary>
        /// Counts entities of selected blocks whose layer is selected or missing. Custom blocks are
        /// not excluded and referenced block contents are not added, so this can differ from the
        /// number of objects CreateV2DObjectList produces.
        /// </summary>
        public int SelectedEntityCount
        {
            get
            {
                if(mBlockList == null || mBlockList.Count == 0)
                {
                    return 0;
                }
                int count = 0;
                foreach(AcadImportBlock block in mBlockList)
                {
                    if(block.Selected)
                    {
                        foreach(AcadImportEntity e in block.Entities)
                        {
                            if (e.Layer == null || e.Layer.Selected)
                            {
                                count++;
                            }
                        }
                    }
                }
                return count;
            }
        }
        /// <summary>
        /// Get if no CAD entities were imported.
        /// </summary>
        public bool IsEmpty
        {
            // Sums every block on each call, so the cost grows with the drawing size.
            get { return EntityCount == 0; }
        }
        /// <summary>
        /// Get the import options
        /// </summary>
        public ImportOptions ImportOptions
        {
            get { return mImportOptions; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Call this immediately after the data object is created to fill in the rest of the fields
        /// </summary>
        public void Initialize()
        {
            // Defaults must be read before the import because ImportAcadFile applies the scaling
            // and colour options while converting entities; with no config category the
            // constructor's option values stay in use.
            ReadDefaults(new CyDialogDefaultsEventArgs(this, false));

            // The main MDI window is the owner of the progress dialog shown during the first
            // import.
            ImportAcadFile(Brivelin.CyCore.Application.MDIWindow);
        }
        /// <summary>
        /// Readimport with the selected import options
        /// </summary>
        public void ReImport(IWin32Window parentDialog)
        {
            // Selection is saved by position because the import throws away and rebuilds both
            // lists. It can only be restored if the file yields blocks and layers in the same
            // order and count.
            bool[] blockListState = new bool[mBlockList.Count];
            for (int i = 0; i < mBlockList.Count; i++)
            {
                blockListState[i] = mBlockList[i].Selected;
            }
            bool[] layerListState = new bool[mLayerList.Count];
            for (int i = 0; i < mLayerList.Count; i++)
            {
                layerListState[i] = mLayerList[i].Selected;
            }
            
            // Runs with the current, possibly changed, import options; afterwards every block and
            // layer carries its default selection again until the loop below restores it.
            ImportAcadFile(parentDialog);

            // A different count means positions no longer match, so the saved states are dropped
            // and the dialog is not told about the new data.
            if (blockListState.Length != mBlockList.Count || layerListState.Length != mLayerList.Count)
            {
                Logging.Log(this, "ReImport", "Selected states messed up!", LoggingType.Error);
                return;
            }

            for (int i = 0; i < mBlockList.Count; i++)
            {
                // Example: blocks saved as [true, false, true] and three blocks after re-import
                // give the same selection pattern, assigned by index.
                mBlockList[i].Selected = blockListState[i];
            }
            for (int i = 0; i < mLayerList.Count; i++)
            {
                mLayerList[i].Selected = layerListState[i];
            }

            // inform the dialog about new data
            FireUpdateDialog(null);
        }
        /// <summary>
        /// Creates a V2DObjectList from the current block list
        /// </summary>
        /// <param name="hardCenterObjects">Center the objects also in the y-direction</param>
        /// <returns>V2DObjectList from the current block list</returns>
        public V2DObjectList CreateV2DObjectList(bool hardCenterObjects)
        {
            // Objects from all selected blocks go into one list, each moved so its block origin
            // sits at (0,0).
            V2DObjectList v2DObjects = new V2DObjectList();
            foreach (AcadImportBlock importblock in mBlockList)
            {
                // Custom blocks are skipped at this level; their content can still appear through
                // block references, since CreateV2DObjectListRecursive does not check BlockType.
                if (!importblock.Selected || importblock.BlockType == AcadImportBlock.AcadBlockType.CustomBlock)
                {
                    continue;
                }
                foreach (AcadImportEntity entity in importblock.Entities)
                {
                    // Entities without a layer are always taken; those on a deselected layer are
                    // left out.
                    if (entity.Layer == null || entity.Layer.Selected)
                    {
                        try
                        {
                            // A failure in one entity is caught below and logged at debug level,
                            // so the remaining entities still convert.
                            V2DObject v2DObject = entity.CreateV2DObject();
                            // The matrix is built even when CreateV2DObject returns null, because
                            // the extra objects of a multi-object entity are moved by the same
                            // translation.
                            Matrix4 transformation = Matrix4.Translation(-importblock.Origin);
                            if (v2DObject != null)
                            {
                                // Move the points to the origin
                                v2DObject.Transform(transformation);
                                // Add the object the list
                                v2DObjects.Add(v2DObject);
                            }
                            // Check if the entity implements IMultiObjectEntity
                            IMultiObjectEntity multiObjectEntity = entity as IMultiObjectEntity;
                            if (multiObjectEntity != null)
                            {
                                // A multi-object entity either supplies a whole list or a single
                                // extra object, and DeliversObjectList chooses which of the two is
                                // used.
                                if (multiObjectEntity.DeliversObjectList)
                                {
                                    V2DObjectList additionalV2DObjects = multiObjectEntity.CreateAdditionalV2DObjectList();
                                    if (additionalV2DObjects != null)
                                    {
                                        additionalV2DObjects.Transform(transformation);
                                        v2DObjects.AddRange(additionalV2DObjects);
                                    }
                                }
                                else
                                {
                                    V2DObject additionalV2DObject = multiObjectEntity.CreateAdditionalV2DObject();
                                    if (additionalV2DObject != null)
                                    {
                                        additionalV2DObject.Transform(transformation);
                                        v2DObjects.Add(additionalV2DObject);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Log(this, "CreateV2DObjectList", ex, LoggingType.Debug);
                        }
                    }
                }
                // References are placed relative to this block's origin; a null parent transform
                // tells the recursive call it is at the top level.
                CreateV2DObjectListRecursive(importblock.References, v2DObjects, importblock.Origin, null);
            }
            if (hardCenterObjects)
            {
                // Moves the bounding box center to (0,0). Example: min (100, 50), width 40, height
                // 20 gives delta (-120, -60), so the box becomes (-20..20, -10..10).
                V2DBoundingBox bbox = v2DObjects.GetBoundingBox();
                Vector2 delta = new Vector2(-(bbox.min.x + 0.5 * bbox.Width), -(bbox.min.y + 0.5 * bbox.Height));
                v2DObjects.Translate(delta);
                // Clipping to the fixed range runs after the shift, so it cuts around the new
                // center rather than the drawing's original position.
                v2DObjects.ClipBounds(cMinDimension, cMaxDimension);
                v2DObjects.GetDrawingRect(null, null, GetDrawingRectFlags.CalcOutline);
            }
            return v2DObjects;
        }
        /// <summary>
        /// Applies the same centering as CreateV2DObjectList to a single box, then clamps each
        /// corner to the allowed range. The box is changed in place and nothing is returned.
        /// </summary>
        internal void HardCenterBBox(BBox2 bbox)
        {
            Vector2 delta = new Vector2(-(bbox.min.x + 0.5 * bbox.Width), -(bbox.min.y + 0.5 * bbox.Height));
            bbox.Translate(delta);
            bbox.min.Clamp(cMinDimension, cMaxDimension);
            bbox.max.Clamp(cMinDimension, cMaxDimension);
        }
        #endregion
        #region Protected members and privates
        /// <summary>
        /// Get the type of the associated dialog class
        /// </summary>
        public override Type DialogType
        {
            // Tells the dialog framework which form to open for this data object.
            get { return typeof(AcadImportDialog); }
        }
        /// <summary>
        /// Copy all properties to a destination object of the same type
        /// </summary>
        /// <param name="destination">The destination object</param>
        public override void CopyValuesTo(CyDialogData destination)
        {
            // Public entry point of the framework's copy contract; the type is checked before the
            // typed private overload does the work.
            if (destination == null)
            {
                throw new BaseArgumentNullException("destination");
            }
            // Copying to itself must be skipped because the private copy clears the destination
            // lists before iterating the source lists, which would empty them.
            if(destination == this)
            {
                // Copy is not necessary
                return;
            }
            AcadImportData dlgVal = destination as AcadImportData;
            if(dlgVal == null)
            {
                throw new BaseArgumentException("Parameter has not type 'AcadImportData'.", "destination");
            }
            // The argument's static type is AcadImportData, so the more specific private overload
            // is chosen instead of this method calling itself.
            CopyValuesTo(dlgVal);
         }

        /// <summary>
        /// Read the default settings
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Without a config category nothing is read and the options keep their current values;
            // false reports that.
            if(eventArgs.ConfigCategory == null)
            {
                return false;
            }
            mImportOptions.ReadDefaults(eventArgs);
            return true;
        }
        /// <summary>
        /// Write the default settings
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // The options write into the category first, then the whole configuration is
            // persisted, and the method returns whether that write succeeded.
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null)
            {
                return false;
            }
            mImportOptions.WriteDefaults(eventArgs);
            return category.Configuration.PersistChanges();
        }

        public override object Clone()
        {
            // The copy constructor deep-clones blocks and layers, so the clone can be changed
            // without touching this instance's lists.
            return new AcadImportData(this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Key names here must match those read in the deserialization constructor; mView is
            // not stored.
            info.AddValue("FileName", mFileName);
            info.AddValue("BlockList", mBlockList);
            info.AddValue("LayerList", mLayerList);
            info.AddValue("ImportOptions", mImportOptions);
        }

        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
            // Layer links are restored only here, after the whole object graph is complete,
            // because the lists read in the constructor may not yet be fully deserialized.
            mBlockList.RestoreReferences(mLayerList);
        }

        private void CopyValuesTo(AcadImportData dst)
        {
            // Existing destination lists are reused and cleared rather than replaced, so other
            // holders of those list objects see the new content.
            dst.mFileName = this.mFileName;
            if(dst.mBlockList != null)
            {
                dst.mBlockList.Clear();
            }
            else
            {
                dst.mBlockList = new AcadImportBlockList();
            }
            foreach(AcadImportBlock importBlock in this.mBlockList)
            {
                // Each block is cloned, so blocks are not shared between the two instances.
                dst.mBlockList.Add((AcadImportBlock)importBlock.Clone());
            }
            if (dst.mLayerList != null)
            {
                dst.mLayerList.Clear();
            }
            else
            {
                dst.mLayerList = new AcadImportLayerList();
            }
            foreach(AcadImportLayer importLayer in this.mLayerList)
            {
                dst.mLayerList.Add((AcadImportLayer)importLayer.Clone());
            }
            if(dst.mImportOptions == null)
            {
                dst.mImportOptions = new ImportOptions();
            }
            // Options are copied into the destination's own ImportOptions object, which is created
            // first if missing.
            this.mImportOptions.CopyValuesTo(dst.mImportOptions);
            // The view is shared by reference, not copied.
            dst.mView = this.mView;
        }

        /// <summary>
        /// Imports the file set in mFileName into the block and layer lists.
        /// </summary>
        private void ImportAcadFile(IWin32Window parentDialog)
        {
            // Old lists are dropped before reading. If the file fails to open or read, both lists
            // are left empty (or partly filled) and callers that index them must expect that.
            if(mBlockList != null)
            {
                // The old block list is disposed before new content is read, so any outside
                // reference to it is no longer usable after an import.
                mBlockList.Dispose();
                mBlockList = null;
            }
            mLayerList = null;

            CyProgressDialog progressDlg = new CyProgressDialog();
            progressDlg.Text = ResourceHelper.GetString("strAcadImportData");
            progressDlg.OverallText = ResourceHelper.GetString("strProgressReadFile");
            progressDlg.ShowBothBars = false;
            // DoEvents lets the progress window paint before the long, blocking read starts.
            progressDlg.Show(parentDialog);
            System.Windows.Forms.Application.DoEvents();

            AcadDocument doc = null;
            try
            {
                // The drawing is opened read-only; if no document comes back, the return still
                // passes through the finally block, which leaves both lists empty but not null.
                doc = ((IAcadApplication)DxfImport.AcadApp).Documents.Open(mFileName, true, string.Empty);
                if (doc == null)
                {
                    return;
                }
                progressDlg.OverallText = ResourceHelper.GetString("strProgressCreateLayer");
                mLayerList = new AcadImportLayerList();
                // Null layers are skipped; each layer keeps its object ID and name, which
                // RestoreReferences later uses to connect entities to it.
                foreach(IAcadLayer layer in doc.Layers)
                {
                    if (layer != null)
                    {
                        AcadImportLayer importLayer = new AcadImportLayer((int)layer.ObjectID, layer.Name);
                        mLayerList.Add(importLayer);
                    }
                }
                mBlockList = new AcadImportBlockList();

                int totalCount = 0;
                // A first pass only sums entity counts so the progress bar has its maximum before
                // conversion starts.
                foreach (IAcadBlock curBlock in doc.Blocks)
                {
                    if (curBlock != null)
                    {
                        totalCount += curBlock.Count;
                    }
                }

                progressDlg.OverallText = ResourceHelper.GetString("strProgressCreateEntity");
                progressDlg.OverallMaximum = totalCount;
                progressDlg.OverallValue = 0;

                foreach (IAcadBlock curBlock in doc.Blocks)
                {
                    if (curBlock == null)
                    {
                        continue;
                    }
                    AcadImportBlock importBlock = new AcadImportBlock(curBlock.ObjectID, curBlock.Name, GetPoint(curBlock.Origin));
                    mBlockList.Add(importBlock);
                    foreach (IAcadEntity curEntity in curBlock)
                    {
                        // The counter rises for every entity, skipped or not, so it ends at the
                        // total counted above.
                        progressDlg.OverallValue++;
                        // Invisible entities are never imported. The type checks below stop at the
                        // first match, and entities of any other type are dropped without a
                        // message.
                        if (curEntity == null || !curEntity.Visible)
                        {
                            continue;
                        }
                        IAcadArc curArc = curEntity as IAcadArc;
                        if (curArc != null)
                        {
                            // Positions are scaled in place by the import scale, while normals
                            // stay unscaled because they only give a direction. Example: scale 2
                            // turns center (1, 2, 0) into (2, 4, 0) and radius 5 into 10.
                            Vector3 center = GetPoint(curArc.Center);
                            ScalePoint(center, mImportOptions.Scaling);
                            Vector3 startPoint = GetPoint(curArc.StartPoint);
                            ScalePoint(startPoint, mImportOptions.Scaling);
                            Vector3 endPoint = GetPoint(curArc.EndPoint);
                            ScalePoint(endPoint, mImportOptions.Scaling);
                            Vector3 normal = GetPoint(curArc.Normal);
                            AcadImportArc curImportArc = new AcadImportArc(curEntity, center, mImportOptions.Scaling * curArc.Radius, normal, startPoint, endPoint);
                            curImportArc.LineProps.LineColor = GetMappedARGB(curArc.TrueColor);
                            importBlock.Entities.Add(curImportArc);
                            continue;
                        }
                        IAcadBlockReference curBlockRef = curEntity as IAcadBlockReference;
                        if (curBlockRef != null)
                        {
                            // Block references are stored in References, not Entities, and are
                            // resolved by name only when objects are created.
                            Vector3 insertRef = GetPoint(curBlockRef.InsertionPoint);
                            ScalePoint(insertRef, mImportOptions.Scaling);
                            AcadImportBlockReference curImportBlockRef = new AcadImportBlockReference(curBlockRef, insertRef);
                            importBlock.References.Add(curImportBlockRef);
                            continue;
                        }
                        IAcadCircle curCircle = curEntity as IAcadCircle;
                        if (curCircle != null)
                        {
                            Vector3 center = GetPoint(curCircle.Center);
                            ScalePoint(center, mImportOptions.Scaling);
                            Vector3 normal = GetPoint(curCircle.Normal);
                            AcadImportCircle curImportCircle = new AcadImportCircle(curEntity, center, mImportOptions.Scaling * curCircle.Radius, normal);
                            curImportCircle.LineProps.LineColor = GetMappedARGB(curCircle.TrueColor);
                            importBlock.Entities.Add(curImportCircle);
                            continue;
                        }
                        IAcadEllipse curEllipse = curEntity as IAcadEllipse;
                        if (curEllipse != null)
                        {
                            Vector3 center = GetPoint(curEllipse.Center);
                            ScalePoint(center, mImportOptions.Scaling);
                            Vector3 startPoint = GetPoint(curEllipse.StartPoint);
                            ScalePoint(startPoint, mImportOptions.Scaling);
                            Vector3 endPoint = GetPoint(curEllipse.EndPoint);
                            ScalePoint(endPoint, mImportOptions.Scaling);
                            Vector3 normal = GetPoint(curEllipse.Normal);
                            AcadImportEllipse curImportEllipse = new AcadImportEllipse(curEntity, center, mImportOptions.Scaling * curEllipse.MajorRadius, mImportOptions.Scaling * curEllipse.MinorRadius, startPoint, endPoint, normal);
                            curImportEllipse.LineProps.LineColor = GetMappedARGB(curEllipse.TrueColor);
                            importBlock.Entities.Add(curImportEllipse);
                            continue;
                        }
                        IAcadPoint curPoint = curEntity as IAcadPoint;
                        if (curPoint != null)
                        {
                            Vector3 coordinate = GetPoint(curPoint.Coordinates);
                            ScalePoint(coordinate, mImportOptions.Scaling);
                            AcadImportPoint curImportPoint = new AcadImportPoint(curEntity, coordinate);
                            importBlock.Entities.Add(curImportPoint);
                            continue;
                        }
                        IAcadLine curLine = curEntity as IAcadLine;
                        if (curLine != null)
                        {
                            Vector3 startPoint = GetPoint(curLine.StartPoint);
                            ScalePoint(startPoint, mImportOptions.Scaling);
                            Vector3 endPoint = GetPoint(curLine.EndPoint);
                            ScalePoint(endPoint, mImportOptions.Scaling);
                            AcadImportLine curImportLine = new AcadImportLine(curEntity, startPoint, endPoint);
                            curImportLine.LineProps.LineColor = GetMappedARGB(curLine.TrueColor);
                            importBlock.Entities.Add(curImportLine);
                            continue;
                        }
                        IAcadLWPolyline curLWPoly = curEntity as IAcadLWPolyline;
                        if (curLWPoly != null)
                        {
                            // A polyline whose last point equals its first comes back closed with
                            // that point removed; an invalid result is skipped without being
                            // added.
                            Poly2 coords = GetPoly2(curLWPoly.Coordinates, curLWPoly.Closed);
                            if (coords.IsValid)
                            {
                                ScalePoly(coords, mImportOptions.Scaling);
                                AcadImportLWPolyLine curImportLWPoly = new AcadImportLWPolyLine(curEntity, coords);
                                curImportLWPoly.LineProps.LineColor = GetMappedARGB(curLWPoly.TrueColor);
                                importBlock.Entities.Add(curImportLWPoly);
                            }
                            continue;
                        }
                        IAcadMText curMText = curEntity as IAcadMText;
                        // MText and Text with empty strings fall through and are dropped, since no
                        // later check matches them.
                        if (curMText != null && !string.IsNullOrEmpty(curMText.TextString))
                        {
                            Vector3 insertPoint = GetPoint(curMText.InsertionPoint);
                            ScalePoint(insertPoint, mImportOptions.Scaling);
                            AcadImportMText curImportText = new AcadImportMText(curMText, insertPoint);
                            // Scaled text follows the world height instead of a fixed screen size.
                            // Example: height 2.5 with scaling 4 gives a world height of 10.
                            curImportText.TextData.Scaled = true;
                            curImportText.TextData.WorldHeight = mImportOptions.Scaling * curMText.Height;
                            curImportText.TextData.Color = GetMappedARGB(curMText.TrueColor);
                            curImportText.UpdateFont();
                            // Font and world height must be set before the size is measured in
                            // mView; the position update runs last, once those values are in
                            // place.
                            curImportText.UpdateWorldDimensions(mView);
                            curImportText.UpdatePosition();
                            importBlock.Entities.Add(curImportText);
                            continue;
                        }
                        IAcadPolyline curPoly = curEntity as IAcadPolyline;
                        if (curPoly != null)
                        {
                            // Polyline coordinates arrive as flat x, y, z triples; no
                            // self-intersection repair is done for them.
                            Poly3 coords = GetPoly3(curPoly.Coordinates, curPoly.Closed, false);
                            if (coords.IsValid)
                            {
                                ScalePoly(coords, mImportOptions.Scaling);
                                AcadImportPolyLine curImportPoly = new AcadImportPolyLine(curEntity, coords);
                                curImportPoly.LineProps.LineColor = GetMappedARGB(curPoly.TrueColor);
                                importBlock.Entities.Add(curImportPoly);
                            }
                            continue;
                        }
                        IAcadSolid curSolid = curEntity as IAcadSolid;
                        if (curSolid != null)
                        {
                            // Solids are always closed and get vertex order repair, since their
                            // four corners can come in an order that makes the outline cross
                            // itself.
                            Poly3 coords = GetPoly3(curSolid.Coordinates, true, true);
                            if(coords.IsValid)
                            {
                                ScalePoly(coords, mImportOptions.Scaling);
                                AcadImportSolid curImportSolid = new AcadImportSolid(curEntity, coords);
                                curImportSolid.LineProps.LineColor = GetMappedARGB(curSolid.TrueColor);
                                // A solid uses one colour for both its outline and its fill.
                                curImportSolid.FillProps.FillColor = GetMappedARGB(curSolid.TrueColor);
                                importBlock.Entities.Add(curImportSolid);
                            }
                            continue;
                        }
                        IAcadSpline curSpline = curEntity as IAcadSpline;
                        if (curSpline != null)
                        {
                            // Control points are used as the polygon, with no validity check
                            // before scaling.
                            Poly3 coords = GetPoly3(curSpline.ControlPoints, curSpline.Closed, false);
                            ScalePoly(coords, mImportOptions.Scaling);
                            AcadImportSpline curImportSpline = new AcadImportSpline(curEntity, coords);
                            curImportSpline.LineProps.LineColor = GetMappedARGB(curSpline.TrueColor);
                            importBlock.Entities.Add(curImportSpline);
                            continue;
                        }
                        IAcadText curText = curEntity as IAcadText;
                        if (curText != null && !string.IsNullOrEmpty(curText.TextString))
                        {
                            Vector3 insertPoint = GetPoint(curText.InsertionPoint);
                            ScalePoint(insertPoint, mImportOptions.Scaling);
                            Vector3 align = GetPoint(curText.TextAlignmentPoint);
                            ScalePoint(align, mImportOptions.Scaling);
                            AcadImportText curImportText = new AcadImportText(curText, insertPoint, align);
                            curImportText.TextData.Scaled = true;
                            // Example: height 2.5, ScaleFactor 0.8 and scaling 10 give a world
                            // height of 20.
                            curImportText.TextData.WorldHeight = curText.Height * curText.ScaleFactor * mImportOptions.Scaling;
                            curImportText.TextData.Color = GetMappedARGB(curText.TrueColor);
                            curImportText.UpdateFont();
                            curImportText.UpdateWorldDimensions(mView);
                            curImportText.UpdatePosition();
                            importBlock.Entities.Add(curImportText);
                            continue;
                        }
                        IAcadDimRotated curDimRot = curEntity as IAcadDimRotated;
                        IAcadDimAligned curDimAl = curEntity as IAcadDimAligned;
                        // Rotated and aligned dimensions share one import class; the
                        // null-coalescing expression passes whichever of the two casts succeeded.
                        if (curDimRot != null || curDimAl != null)
                        {
                            Color col = GetMappedARGB(curDimRot != null ? curDimRot.TrueColor : curDimAl.TrueColor);
                            AcadImportDimLine curDimLine = new AcadImportDimLine(curDimRot ?? (IAcadEntity)curDimAl, col, mImportOptions.Scaling);
                            curDimLine.UpdateWorldDimensions(mView);
                            importBlock.Entities.Add(curDimLine);
                            continue;
                        }
                        IAcadHatch curHatch = curEntity as IAcadHatch;
                        if (curHatch != null)
                        {
                            AcadImportHatch curImportHatch = new AcadImportHatch(curEntity, mImportOptions.Scaling);
                            // Only hatches with the solid pattern get a fill colour; patterned
                            // hatches are kept with their outline only.
                            if (curHatch.PatternName == "SOLID")
                            {
                                curImportHatch.FillProps.FillColor = GetMappedARGB(curHatch.TrueColor);
                            }
                            // Hatches with fewer than three boundary points cannot enclose an area
                            // and are left out.
                            if (curImportHatch.Poly.PointCount > 2)
                            {
                                importBlock.Entities.Add(curImportHatch);
                            }
                            continue;
                        }
                    }
                }
                // Runs only after every block is built, so entities can be linked to layers from
                // the complete layer list.
                mBlockList.RestoreReferences(mLayerList);
            }
            catch(Exception ex)
            {
                // Any failure ends the whole import with an error log; lists already built keep
                // what was read up to that point.
                Logging.Log(this, "ImportAcadFile",ex.Message, LoggingType.Error);
            }
            finally
            {
                if(doc != null)
                {
                    // Missing.Value fills the optional COM arguments so the document closes with
                    // its default behavior.
                    doc.Close(Missing.Value, Missing.Value);
                }

                progressDlg.Close();
                // Both lists are always non-null after an import, even after an early return or an
                // exception, so EntityCount, ReImport and the dialog can use them.
                if (mLayerList == null)
                {
                    mLayerList = new AcadImportLayerList();
                }
                if (mBlockList == null)
                {
                    mBlockList = new AcadImportBlockList();
                }
            }
        }
        /// <summary>
        /// Order of rules: a missing colour gives white, the ignore option makes every colour
        /// black, and otherwise the RGB value is taken with opaque alpha.
        /// </summary>
        private Color GetMappedARGB(IAcadAcCmColor color)
        {
            if(color == null)
            {
                return Color.White;
            }
            if(mImportOptions.IgnoreColors)
            {
                return Color.Black;
            }
            Color curColor = Color.FromArgb(color.Red, color.Green, color.Blue);
            if(mImportOptions.SwapBlackWhite)
            {
                // Channels are compared one by one because System.Drawing's Color equality also
                // compares the known-color name, so FromArgb(255, 255, 255) does not equal
                // Color.White. Example: (255, 255, 255) becomes black and (0, 0, 0) becomes white;
                // (1, 1, 1) is kept.
                if(curColor.R == Color.White.R && curColor.G == Color.White.G && curColor.B == Color.White.B)
                {
                    return Color.Black;
                }
                if (curColor.R == Color.Black.R && curColor.G == Color.Black.G && curColor.B == Color.Black.B)
                {
                    return Color.White;
                }
            }
            return curColor;
        }

        /// <summary>
        /// Coordinates come as a boxed double array; anything other than exactly three values gives
        /// null.
        /// </summary>
        static private Vector3 GetPoint(object obj)
        {
            double[] coords = obj as double[];
            if (coords != null && coords.Length == 3)
            {
                return new Vector3(coords[0], coords[1], coords[2]);
            }
            return null;
        }
        /// <summary>
        /// Reads flat x, y pairs; a trailing odd value is ignored. Example: [0,0, 10,0, 10,10, 0,0]
        /// gives four points, the last equals the first and is removed, so three points remain and
        /// Closed is true. A null input gives null, and an empty array gives an empty polygon.
        /// </summary>
        static private Poly2 GetPoly2(object obj, bool closed)
        {
            double[] coords = obj as double[];
            if (coords != null)
            {
                Poly2 poly = new Poly2();
                for(int i = 0; i < coords.Length-1; i+= 2)
                {
                    poly.Points.Add(new Vector2(coords[i], coords[i+1]));
                }
                poly.Closed = closed;
                // A one-point list compares that point with itself and ends up empty and closed.
                if (poly.PointCount > 0 && poly.Points[0].NearEqual(poly.Points[poly.PointCount-1]))
                {
                    poly.Points.RemoveAt(poly.PointCount - 1);
                    poly.Closed = true;
                }
                return poly;
            }
            return null;
        }
        /// <summary>
        /// Reads flat x, y, z triples; up to two trailing values are ignored. The closing point is
        /// dropped as in GetPoly2, and the optional repair only runs on polygons that cross
        /// themselves.
        /// </summary>
        static private Poly3 GetPoly3(object obj, bool closed, bool fixSelfIntersection)
        {
            double[] coords = obj as double[];
            if (coords != null)
            {
                Poly3 poly = new Poly3();
                for (int i = 0; i < coords.Length-2; i += 3)
                {
                    poly.Points.Add(new Vector3(coords[i], coords[i + 1], coords[i + 2]));
                }
                poly.Closed = closed;
                if (poly.PointCount > 0 && poly.Points[0].NearEqual(poly.Points[poly.PointCount - 1]))
                {
                    poly.Points.RemoveAt(poly.PointCount - 1);
                    poly.Closed = true;
                }
                if(fixSelfIntersection && poly.IsSelfIntersecting)
                {
                    // Self intersections occur when vertices are read in false order
                    if(poly.PointCount == 4)
                    {
                        // solve by swapping two vertices
                        poly.Points[2].Swap(poly.Points[3]);
                        if (poly.IsSelfIntersecting)
                        {
                            poly.Points[2].Swap(poly.Points[3]);
                            poly.Points[1].Swap(poly.Points[2]);
                            if (poly.IsSelfIntersecting)
                            {
                                poly.Points[1].Swap(poly.Points[2]);
                                poly.Points[0].Swap(poly.Points[1]);
                            }
                            else
                            {
                                return poly;
                            }
                        }
                        else
                        {
                            return poly;
                        }
                    }
                    // Any polygon still crossing itself, whether a quad after all swaps or with
                    // another point count, is replaced by the rectangle from its bounding box.
                    if(poly.IsSelfIntersecting)
                    {
                        // build quad with bounding box
                        BBox3 poly2BBox = poly.GetBBox();
                        return Poly3.CreateShapeRectangular(poly2BBox.min, poly2BBox.max);
                    }
                }
                return poly;
            }
            return null;
        }
        /// <summary>
        /// Scales the same object in place, so callers keep using the vector they passed in; it
        /// does not copy.
        /// </summary>
        static private void ScalePoint(Vector3 pt, double scale)
        {
            pt.Scale(scale, scale, scale);
        }
        static private void ScalePoly(Poly2 poly, double scale)
        {
            poly.Scale(scale, scale);
        }
        static private void ScalePoly(Poly3 poly, double scale)
        {
            poly.Scale(scale, scale, scale);
        }

        /// <summary>
        /// Adds the objects of every visible, selected referenced block, then descends into that
        /// block's own references with the combined matrix. The origin argument only matters at the
        /// top call, where parentTrans is null. Unlike the top level, there is no per-entity catch,
        /// so an exception here leaves CreateV2DObjectList.
        /// </summary>
        private void CreateV2DObjectListRecursive(AcadImportEntityList blockRefs, V2DObjectList v2DObjects, Vector3 origin, Matrix4 parentTrans)
        {
            foreach (AcadImportBlockReference blockRef in blockRefs)
            {
                if (blockRef == null || !blockRef.Visible)
                {
                    continue;
                }
                // A reference on a deselected layer hides the whole referenced block at this
                // place; references without a layer are kept.
                if (blockRef.Layer != null && !blockRef.Layer.Selected)
                {
                    continue;
                }
                // Blocks are looked up by the reference's name; an unknown name or a deselected
                // block skips this reference and everything nested in it.
                AcadImportBlock block = mBlockList[blockRef.Name];
                if (block == null || !block.Selected)
                {
                    continue;
                }
                // Insertion transform of this reference, combined below with the block origin and
                // the outer placement.
                Matrix4 trans = blockRef.GetTransformation();
                // The referenced block's geometry is first shifted by its own origin, then placed
                // by the reference's insert transform into the outer block, and then moved as the
                // outer block is (the root block by its origin), so nested blocks land in the
                // outer block's frame.
                Matrix4 transformation = Matrix4.Translation(-block.Origin) * trans * (parentTrans == null ? Matrix4.Translation(-origin) : parentTrans);

                foreach (AcadImportEntity entity in block.Entities)
                {
                    if (entity.Layer != null && !entity.Layer.Selected)
                    {
                        continue;
                    }
                    V2DObject v2DObject = entity.CreateV2DObject();
                    if(v2DObject != null)
                    {
                        v2DObject.Transform(transformation);
                        v2DObjects.Add(v2DObject);
                    }
                }
                // The matrix just built becomes the parent transform, so each deeper level adds
                // its own insert transform on top of all outer ones.
                CreateV2DObjectListRecursive(block.References, v2DObjects, block.Origin, transformation);
            }
        }
        #endregion
    }
}
