using System;
using System.IO;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.PlugIns.DxfExport
{
   /// <summary>
   /// Only file type, foil selection, type selection and export options are serialized. The view
   /// manager and the computed object list come back null after deserialization.
   /// </summary>
   [Serializable]
   public class AcadExportData : CyDialogData, ICyDialogDefaultsProvider, ICloneable
   {
      #region constructors and destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="AcadExportData"/> class.
      /// </summary>
      /// <param name="viewMan2D">The 2D view manager.</param>
      public AcadExportData(ViewMan2D viewMan2D)
      {
         // Options must exist before ReadDefaults, which writes into them.
         _options = new ExportOptions();

         // Foils shown in the view but not in the document selection list are added. This lets
         // every mapped view foil be selected or deselected.
         _foilSel = viewMan2D.ViewManDoc.GetFoilSelectionList(false);
         foreach (IViewMap vm in viewMan2D)
         {
            // The Contains check keeps a foil from being listed twice when several view maps share
            // it.
            if (!_foilSel.Contains((BFoil) vm.ViewFoil))
               _foilSel.Add((BFoil) vm.ViewFoil);
         }

         _typeSel = Application.Categories.CreateTypeList();
         // Foils hidden in the view start out deselected, but they stay in the list so the user
         // can turn them back on.
         foreach (IBaseObject bo in viewMan2D.ViewVisibilities.ExcludedFoils)
         {
            BFoil foil = (BFoil) bo;

            // The cast is unchecked, so an entry of another type throws here. The null check only
            // skips null entries.
            if (foil != null)
               _foilSel.SetSelected(foil, false);
         }

         // Types hidden in the view start out unselected.
         foreach (Type t in viewMan2D.ViewVisibilities.ExcludedBaseObjectTypes)
            _typeSel.Remove(t);

         // The clone gets the original's view maps added below. Its visibility filters are then
         // cleared so that every object is inserted. The user's choice is applied later in
         // CalculateV2DObjects through the foil and type selections, not through the view.
         _viewMan2D = (ViewMan2D) viewMan2D.Clone();

         foreach (IViewMap vm in viewMan2D)
            _viewMan2D.Add(vm);

         //Include all objects
         _viewMan2D.ViewVisibilities.ExcludedBaseObjectTypes.Clear();
         // Both filters are cleared before InsertAllObjects so that hidden foils and types still
         // produce V2D objects.
         _viewMan2D.ViewVisibilities.ExcludedFoils.Clear();

         _viewMan2D.InsertAllObjects();
      }

      /// <summary>
      /// Copy constructor.
      /// </summary>
      /// <param name="source">The source.</param>
      public AcadExportData(AcadExportData source)
         : base(source)
      {
         // The base constructor has already run with source by the time this check runs.
         if (source == null)
            throw new BaseArgumentNullException("source");

         source.CopyValuesTo(this);
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="AcadExportData" /> class.
      /// </summary>
      /// <param name="info">The info.</param>
      /// <param name="context">The context.</param>
      protected AcadExportData(SerializationInfo info, StreamingContext context)
      {
         // The key names must match those in GetObjectData.
         _fileType = (AcadFileType) info.GetValue("FileType", typeof (AcadFileType));
         _foilSel = (FoilSelectionList) info.GetValue("FoilSelection", typeof (FoilSelectionList));
         _typeSel = (TypeList) info.GetValue("TypeSelection", typeof (TypeList));
         _options = (ExportOptions)info.GetValue("ExportOptions", typeof(ExportOptions));
      }

      #endregion

      #region public properties

      /// <summary>
      /// Gets the title of the dialog. 
      /// </summary>
      /// <value>
      /// The dialog title.
      /// </value>
      public override string DialogTitle
      {
         get { return ResourceHelper.GetString("strAcadExportData"); }
      }

      /// <summary>
      /// Gets or sets the type of the file to be created.
      /// </summary>
      /// <value>
      /// The type of the file.
      /// </value>
      public AcadFileType FileType
      {
         get { return _fileType; }
         set { _fileType = value; }
      }
      /// <summary>
      /// Gets the foil selection.
      /// </summary>
      /// <value>
      /// The foil selection.
      /// </value>
      public FoilSelectionList FoilSelection
      {
         get { return _foilSel; }
      }
      /// <summary>
      /// Gets the type selection.
      /// </summary>
      /// <value>
      /// The type selection.
      /// </value>
      public TypeList TypeSelection
      {
         get { return _typeSel; }
      }
      /// <summary>
      /// Gets the selected instances of objects which are derived from <see cref="V2DObject"/>.
      /// </summary>
      /// <value>
      /// The selected V2D objects.
      /// </value>
      public V2DObjectList SelectedV2DObjects
      {
         get { return _v2dObjects; }
      }
      /// <summary>
      /// Gets the V2D objects count.
      /// </summary>
      /// <value>
      /// The V2D object count.
      /// </value>
      public int EntityCount
      {
         get
         {
            // Counts every V2D object in the cloned view, whatever is selected. Containers count
            // as one object here, although CalculateV2DObjects expands them.
            if (_viewMan2D == null || _viewMan2D.ObjectV2DDictionary == null)
               return 0;

            int iCount = 0;
            foreach (BaseObjectV2DObjectListPair pair in _viewMan2D.ObjectV2DDictionary)
               iCount += pair.Value.Count;

            return iCount;
         }
      }
      /// <summary>
      /// Gets the selected V2D objects count.
      /// </summary>
      /// <value>
      /// The selected V2D object count.
      /// </value>
      public int SelectedEntityCount
      {
         get
         {
            // Stays 0 until Initialize or CalculateV2DObjects has run.
            if (_v2dObjects == null)
               return 0;

            return _v2dObjects.Count;
         }
      }
      /// <summary>
      /// Gets a value indicating whether this <see cref="AcadExportData"/> is empty.
      /// </summary>
      /// <value>
      /// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
      /// </value>
      public bool IsEmpty
      {
         get { return EntityCount == 0; }
      }
      /// <summary>
      /// Gets the export options.
      /// </summary>
      /// <value>
      /// The export options.
      /// </value>
      public ExportOptions ExportOptions
      {
         get { return _options; }
      }
      /// <summary>
      /// Gets the scale of the view manager.
      /// </summary>
      /// <value>
      /// The view manager scale.
      /// </value>
      public double ViewManScale
      {
         get
         {
            // 50 is returned when there is no view manager, for example after deserialization.
            if (_viewMan2D == null)
               return 50;
            return _viewMan2D.Scale;
         }
      }

      internal ViewMan2D ViewMan
      {
         get { return _viewMan2D; }
      }

      #endregion

      #region public methods

      /// <summary>
      /// Initializes this instance.
      /// </summary>
      public void Initialize()
      {
         // Defaults are read first, so the stored file type and options are in place before the
         // object list is built.
         ReadDefaults(new CyDialogDefaultsEventArgs(this, false));
         CalculateV2DObjects();
      }

      #endregion

      #region ICyDialogData Implementation

      /// <summary>
      /// Gets the type of the dialog.
      /// </summary>
      /// <value>
      /// The type of the dialog.
      /// </value>
      public override Type DialogType
      {
         get { return typeof(AcadExportDialog); }
      }

      /// <summary>
      /// Copies the values to the destination.
      /// </summary>
      /// <param name="destination">The destination.</param>
      /// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">Parameter 'destination' is null.</exception>
      /// <exception cref="Brivelin.CyUtil.BaseArgumentException">Parameter has not type 'AcadExportData'.</exception>
      public override void CopyValuesTo(CyDialogData destination)
      {
         if (destination == null)
            throw new BaseArgumentNullException("destination");
         if (destination == this)
            return;

         AcadExportData targetdata = destination as AcadExportData;
         if (targetdata == null)
            throw new BaseArgumentException("Parameter has not type 'AcadExportData'.", "destination");

         CopyAcadExportData(targetdata);
      }

      #endregion

      #region ICyDialogDefaultsProvider members

      /// <summary>
      /// Reads the defaults from the configuration store.
      /// </summary>
      /// <param name="eventArgs">The <see cref="Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs"/> instance containing the event data.</param>
      /// <returns>
      /// <c>true</c> if the defaults could be read; otherwise, <c>false</c>.
      /// </returns>
      public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
      {
         CyConfigCategory category = eventArgs.ConfigCategory;

         if (category == null)
            return false;

         // The file type is kept unchanged when the option is missing or empty.
         CyConfigOption opt = category.Options["FileType"];
         if (opt != null && opt.Value != null)
            _fileType = (AcadFileType) opt.Value;

         _options.ReadDefaults(eventArgs);

         return true;
      }

      /// <summary>
      /// Writes the defaults to configuration store.
      /// </summary>
      /// <param name="eventArgs">The <see cref="Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs"/> instance containing the event data.</param>
      /// <returns>
      /// <c>true</c> if the defaults could be written; otherwise, <c>false</c>.
      /// </returns>
      public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
      {
         CyConfigCategory category = eventArgs.ConfigCategory ;

         if (category == null)
            return false;

         // The second argument lets the option be created when it does not exist yet.
         CyConfigOption opt = category.Options["FileType", true];
         if (opt != null)
            opt.Value = _fileType;

         _options.WriteDefaults(eventArgs);

         // The result only reports whether persisting succeeded. A missing category still returns
         // false earlier.
         return category.Configuration.PersistChanges();
      }

      #endregion

      #region ICloneable Members

      /// <summary>
      /// Creates a new object that is a copy of the current instance.
      /// </summary>
      /// <returns>
      /// A new object that is a copy of this instance.
      /// </returns>
      public override object Clone()
      {
         return new AcadExportData(this);
      }

      #endregion

      #region ISerializable Members

      /// <summary>
      /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
      /// </summary>
      /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
      /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
      public override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         base.GetObjectData(info, context);

         info.AddValue("FileType", _fileType);
         info.AddValue("FoilSelection", _foilSel);
         info.AddValue("TypeSelection", _typeSel);
         info.AddValue("ExportOptions", _options);
      }

      #endregion

      #region private methods

      internal void CalculateV2DObjects()
      {
         if (_v2dObjects == null)
            _v2dObjects = new V2DObjectList();
         else
            _v2dObjects.Clear();

         // Needs _viewMan2D, so calling this on a deserialized instance throws.
         foreach (BaseObjectV2DObjectListPair pair in _viewMan2D.ObjectV2DDictionary)
         {
            // Objects without a foil are never filtered by foil.
            if (pair.Key.Foil != null && !_foilSel.IsSelected(pair.Key.Foil)) 
               continue;

            Type t = pair.Key.GetType();
            // A type that is not selected may still pass through its mapped type in InternalDict.
            // A null mapping lets the object through. No mapping at all skips it.
            if (!_typeSel.Contains(t))
            {
               if (!Application.InternalDict.ContainsKey(t))
                  continue;

               Type checktype = Application.InternalDict[t];

               if (checktype != null && !_typeSel.Contains(checktype)) 
                  continue;
            }

            // v2dobjs first points at the view's own list. It is replaced by a copy before
            // anything is removed, so the view is never changed.
            V2DObjectCollList v2dobjs = pair.Value;
            V2DObjectList v2dlistToReset = null;

            //First cover all containers which can contain other V2DObjects
            foreach (V2DObject v2dobj in v2dobjs)
            {
               // Containers are gathered first so the list being iterated is not modified during
               // the loop.
               if (v2dobj is IV2DObjectContainer)
               {
                  if (v2dlistToReset == null)
                     v2dlistToReset = new V2DObjectList();

                  v2dlistToReset.Add(v2dobj);
               }
            }

            //Now reset all container transformations 
            if (v2dlistToReset != null)
            {
               //Create a copy of the V2DObject-collection and reset container transformations here
               v2dobjs = new V2DObjectCollList(pair.Value);

               foreach (V2DObject v2dobj in v2dlistToReset)
               {
                  //Delete containertransformation in this copy
                  IV2DObjectContainer container = v2dobj as IV2DObjectContainer;

                  if (container != null)
                  {
                     //Remove container
                     v2dobjs.Remove(v2dobj);
                     
                     //Reset transformation in all contained V2DObjects
                     V2DObjectCollList containedv2dobjs = container.V2DObjects.Copy();
                     // The contained objects are a copy, moved by the container's transformation
                     // so they land where the container drew them. Each container is replaced by
                     // its flattened children. Only one level is flattened: a container nested in
                     // a container is added as it is.
                     containedv2dobjs.Transform(container.Transformation);

                     v2dobjs.AddRange(containedv2dobjs);
                  }
               }
            }

            _v2dObjects.AddRange(v2dobjs);

         }
      }

      internal string CheckExtension(string fileName)
      {
         string desExt;

         switch (_fileType)
         {
            case AcadFileType.AcR09_dxf: desExt = ".dxf"; break;
            case AcadFileType.AcR10_dxf: desExt = ".dxf"; break;
            case AcadFileType.AcR12_dxf: desExt = ".dxf"; break;
            case AcadFileType.AcR13_dxf: desExt = ".dxf"; break;
            case AcadFileType.AcR14_dxf: desExt = ".dxf"; break;
            case AcadFileType.Ac2000_dxf: desExt = ".dxf"; break;
            case AcadFileType.Ac2004_dxf: desExt = ".dxf"; break;
            case AcadFileType.Ac2007_dxf: desExt = ".dxf"; break;
            case AcadFileType.Ac2010_dxf: desExt = ".dxf"; break;
            case AcadFileType.Ac2013_dxf: desExt = ".dxf"; break;
            case AcadFileType.Ac2018_dxf: desExt = ".dxf"; break;
            case AcadFileType.AcR12_dwg: desExt = ".dwg"; break;
            case AcadFileType.AcR13_dwg: desExt = ".dwg"; break;
            case AcadFileType.AcR14_dwg: desExt = ".dwg"; break;
            case AcadFileType.Ac2000_dwg: desExt = ".dwg"; break;
            case AcadFileType.Ac2004_dwg: desExt = ".dwg"; break;
            case AcadFileType.Ac2007_dwg: desExt = ".dwg"; break;
            case AcadFileType.Ac2010_dwg: desExt = ".dwg"; break;
            case AcadFileType.Ac2013_dwg: desExt = ".dwg"; break;
            case AcadFileType.Ac2018_dwg: desExt = ".dwg"; break;
            case AcadFileType.AcUnknown:
            case AcadFileType.Ac2000_Template:
            case AcadFileType.Ac2004_Template:
            case AcadFileType.Ac2007_Template:
            case AcadFileType.Ac2010_Template:
            case AcadFileType.Ac2013_Template:
            case AcadFileType.Ac2018_Template:
               // Template and unknown types have no export extension, so a placeholder is used.
               desExt = ".???";
               break;
            default:
               // Enum values not listed above fall back to DXF.
               desExt = ".dxf";
               break;
         }

         // No extension means desExt is appended, e.g. "plan" with a DWG type gives "plan.dwg".
         string curExt = Path.GetExtension(fileName);
         if (string.IsNullOrEmpty(curExt))
            return fileName + desExt;

         // Replace acts on every match of the extension text, not just the ending. For example,
         // "a.dxf.b.dxf" with a DWG type turns into "a.dwg.b.dwg".
         return string.Compare(curExt, desExt, true) == 0 ? fileName : fileName.Replace(curExt, desExt);
      }

      private void CopyAcadExportData(AcadExportData targetdata)
      {
         targetdata._fileType = _fileType;
         // Both selections are copied, so changing them in a copy does not affect the source.
         targetdata._foilSel = new FoilSelectionList(_foilSel);
         targetdata._typeSel = new TypeList(_typeSel);
         if (targetdata._options == null)
            targetdata._options = new ExportOptions();
         _options.CopyValuesTo(targetdata._options);
         //shared and do not copy (changes do not state any changes)
         targetdata._v2dObjects = _v2dObjects;
         // Both clones share one view manager, so any change to it is seen by both.
         targetdata._viewMan2D = _viewMan2D;
      }

      #endregion

      #region private fields

      private AcadFileType _fileType = AcadFileType.AcR14_dxf;
      private FoilSelectionList _foilSel;
      private TypeList _typeSel;
      private ExportOptions _options;
      private V2DObjectList _v2dObjects;
      //The view manager, where the DxfExport is called
      private ViewMan2D _viewMan2D;
      #endregion

   }
}
