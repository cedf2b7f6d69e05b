using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.AcpLoader;
using AcpImport;
using Application = Brivelin.CyCore.Application;
using ResourceHelper = Brivelin.PlugIns.AcpLoader.ResourceHelper;

namespace AcpDialogs
{
  /// <summary>
  /// Contains the loaded data from a .acp-file.
  /// </summary>
  internal class ImportData : CyDialogData, ICloneable
  {
    #region Instance variables
    private string acpFileName;                                 // the file-name of the acp file
    private ProjectInfo projInfo;                               // the loaded project-information from acp file
    /// <summary>
    /// Set once post-processing has run, even if it failed; DialogTitle checks it before the other
    /// two flags.
    /// </summary>
    private bool warningsShown;                                 // true, if the default dialog is the warnings dialog
    private bool replaceTexturesDefaultDialog;                  // true, if the default dialog is the replace textures dialog
    private bool replaceObjectsDefaultDialog;                   // true, if the default dialog is the replace objects dialog
    private readonly List<ObjectFileItem> meshObjects 
      = new List<ObjectFileItem>();                             // contains informations about mesh-objects.
    private readonly List<TextureFile> textures = new List<TextureFile>();  // contains informations about textures
    private readonly List<IProjectObject> objects 
      = new List<IProjectObject>();                             // the building-object (the complete tree)
    private readonly StringCollection warnings 
      = new StringCollection();                                 // contains warning that should be displayed to the end-user
    /// <summary>
    /// Set from outside; it is only used as the progress maximum while post-processing.
    /// </summary>
    private int postProcessObjectsCount;                        // the number of objects that will be displayed and should be post-processed
    private readonly AcpExtendedDoorDialogData extendedData 
      = new AcpExtendedDoorDialogData();                        // contains extended data to import
    private bool disposed;                                      // indicates, if the object was already disposed
    #endregion

    #region Constructors
    /// <summary>
    /// Creates a new instance of ImportData.
    /// </summary>
    /// <param name="fileName">The file-name of the acp file</param>
    public ImportData(string fileName)
    {
      this.acpFileName = fileName;
    }   //eo constructor ImportData(string)

    /// <summary>
    /// Creates a new instance of ImportData.
    /// </summary>
    /// <param name="source">Source for the new created ImportData Object.</param>
    public ImportData(ImportData source)
      : base(source)
    {
      if (source == null)
        throw new BaseArgumentNullException("source");
      // Lists are rebuilt from clones of the source's items, and ProjectInfo is newly constructed
      // from the source's.
      source.CopyValuesTo(this);
    }   //eo constructor ImportData(ImportData)
    #endregion

    #region IDisposable Members
    /// <summary>
    /// Finalizes the instance.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      try
      {
        if (!disposed)
        {
          if (disposing)
          {
            if (projInfo != null)
            {
              projInfo.Dispose();
              projInfo = null;
            }   //eo if (projectInfo != null)
            // Only meshes are released here; textures and project objects are just dropped with
            // the lists.
            foreach (ObjectFileItem mesh in meshObjects)
            {
              mesh.DisposeObject();
            }   //eo foreach (ObjectFileItem mesh in meshObjects)
          }   //eo if (disposing)
        }   //eo if (!disposed)
        disposed = true;
      }   //eo try
      finally
      {
        // Runs even if releasing a mesh throws, so the base class is always disposed.
        base.Dispose(disposing);
      }   //eo finally
    }   //eo Dispose
    #endregion

    #region Properties
    /// <summary>
    /// Gets the file name of the ACP-file.
    /// </summary>
    public string FileName
    {
      get { return acpFileName; }
    }   //eo property FileName

    /// <summary>
    /// Gets the Project-Info of the ACP-File.
    /// </summary>
    public ProjectInfo ProjectInfo
    {
      get { return projInfo; }
    }   //eo property ProjectInfo

    /// <summary>
    /// Gets the list of mesh-objects.
    /// </summary>
    public List<ObjectFileItem> MeshObjects
    {
      get { return meshObjects; }
    }   //eo property MeshObjects

    /// <summary>
    /// Gets the list of textures.
    /// </summary>
    public List<TextureFile> Textures
    {
      get { return textures; }
    }   //eo property Textures

    /// <summary>
    /// Gets the list of building-objects.
    /// </summary>
    public List<IProjectObject> Objects
    {
      get { return objects; }
    }   //eo property Objects

    /// <summary>
    /// Gets the list of warnings.
    /// </summary>
    public StringCollection Warnings
    {
      get { return warnings; }
    }   //eo property Warnings

    /// <summary>
    /// Gets or sets the number of objects that will be displayed and should be post-processed
    /// </summary>
    public int PostProcessObjectsCount
    {
      get { return postProcessObjectsCount; }
      set { postProcessObjectsCount = value; }
    }   //eo property PostProcessObjectsCount

    /// <summary>
    /// Gets the list of extended data.
    /// </summary>
    public AcpExtendedDoorDialogData ExtendedData
    {
      get { return extendedData; }
    }   //eo property ExtendedData
    #endregion

    #region Methods
    /// <summary>
    /// Initializes the import data by reading the acp file.
    /// </summary>
    /// <param name="acpFile">The acp file from which to read.</param>
    public void Initialize(ProjectImporter acpFile)
    {
      // Flags, textures, objects and warnings are reset; meshObjects is not cleared here.
      warningsShown = false;
      replaceTexturesDefaultDialog = false;
      replaceObjectsDefaultDialog = false;
      textures.Clear();
      objects.Clear();
      warnings.Clear();

      //=============================================================
      // read project information
      string projInfoName = Path.GetFileNameWithoutExtension(acpFileName);
      projInfo = new ProjectInfo(projInfoName);
      projInfo.ReadFromFile(acpFile, acpFileName, projInfoName);

      extendedData.ReadDefaults(new CyDialogDefaultsEventArgs(extendedData, false));

      // Frame materials are loaded only if ReadDefaults left them without a visualization
      // material.
      if (extendedData.DoorInside.FrameMaterial.VisuMaterial == null)
        extendedData.DoorInside.FrameMaterial.LoadVisuMaterial();
      if (extendedData.DoorOutside.FrameMaterial.VisuMaterial == null)
        extendedData.DoorOutside.FrameMaterial.LoadVisuMaterial();
    }   //eo method Initialize

    /// <summary>
    /// Adds a warning that will be displayed to the end-user.
    /// </summary>
    /// <param name="msg">The warning message</param>
    public void AddWarning(string msg)
    {
      AddWarning(msg, false);
    }   //eo method AddWarning
    
    /// <summary>
    /// Adds a warning that will be displayed to the end-user.
    /// </summary>
    /// <param name="msg">The warning message</param>
    /// <param name="addOnlyOnce">if true, do not add the warning if already exists.</param>
    public void AddWarning(string msg, bool addOnlyOnce)
    {
      if (addOnlyOnce)
      {
        // Linear scan with ordinal, case-sensitive string equality.
        foreach (string warning in warnings)
        {
          if (warning == msg)
            return;
        }   //eo foreach (string str in warnings)
      }   //eo if (addOnlyOnce)
      warnings.Add(msg);
    }   //eo method AddWarning

    /// <summary>
    /// Opens the dialog to replace the missing textures.
    /// </summary>
    public void ShowReplaceTexturesDialog()
    {
      // Every texture's existence is rechecked here. The flag stays true while the dialog is open,
      // so DialogTitle shows the missing-textures title.
      replaceTexturesDefaultDialog = HasMissingTextures();
      if (replaceTexturesDefaultDialog)
      {
        try
        {
          ReplaceTexturesDialog dlg =
            new ReplaceTexturesDialog();
          DialogResult dr = dlg.ShowDialog(Application.MDIWindow, this);
          // Any result but OK cancels the whole import; the finally block still clears the flag.
          if (dr != DialogResult.OK)
            throw new ProgressAbortException();
        }   //eo try
        finally
        {
          replaceTexturesDefaultDialog = false;
        }   //eo enf finally
      }   //eo if (replaceTexturesDialogShown)
    }   //eo method ShowReplaceTexturesDialog

    /// <summary>
    /// Opens a dialog to replace the missing objects
    /// </summary>
    public void ShowReplaceObjectsDialog()
    {
      // Same pattern as for textures: the flag selects the dialog title only while the dialog is
      // shown.
      replaceObjectsDefaultDialog = HasMissingMeshObjects();
      if (replaceObjectsDefaultDialog)
      {
        try
        {
          ReplaceObjectsDialog dlg =
            new ReplaceObjectsDialog();
          DialogResult dr = dlg.ShowDialog(Application.MDIWindow, this);
          if (dr != DialogResult.OK)
            throw new ProgressAbortException();
        }   //eo try
        finally
        {
          replaceObjectsDefaultDialog = false;
        }   //eo enf finally
      }   //eo if (replaceTexturesDialogShown)
    }   //eo method ShowReplaceObjectsDialog

    /// <summary>
    /// Opens a dialog to display the warnings.
    /// </summary>
    /// <remarks>If the warning list is empty, no dialog will be openend</remarks>
    public void ShowWarningsDialog()
    {
      if (warnings.Count > 0)
      {
        WarningsDialog dlg = new WarningsDialog();
        dlg.ShowDialog(Application.MDIWindow, this);
      }   //eo if (warnings.Count > 0)
    }   //eo method ShowWarningsDialog

    /// <summary>
    /// Postprocesses objects of type AECElement. 
    /// </summary>
    /// <param name="doc"><see cref="Brivelin.CyCore.Document">Document</see> for which post-processing was done.</param>
    /// <param name="progressDialog">
    /// CyGUI.ProgressDlg which can be used to get progress feedback.
    /// progressDlg could be null, e.g. no progress dialog is opened.
    /// </param>
    public void DoPostProcessing(Document doc, CyProgressDialog progressDialog)
    {
      try
      {
        // Order matters: textures must be loaded before insertObjects swaps them into mesh
        // materials, meshes must be loaded before they are inserted, and post-processing needs the
        // inserted elements in the document.
        loadTextures(progressDialog);
        loadObjects(progressDialog);
        insertObjects(doc, progressDialog);

        string postProcessText = ResourceHelper.GetString("strDocLoadProgressPostProcessObjects");
        if (progressDialog != null)
        {
          // One progress dialog is reused for every phase, so each phase resets its value and
          // maximum.
          progressDialog.OverallValue = 0;
          progressDialog.OverallMaximum = postProcessObjectsCount;
        }   //eo if (progressDlg != null)

        //============================================
        // find all building elements in doc
        foreach (IBaseObject baseObj in doc.DocumentGroup.BaseObjectList)
        {
          // check for foil
          BFoil foil = baseObj as BFoil;
          if (foil == null)
            continue;
          foreach (IBaseObject foilObject in foil.BaseObjectList)
          {
            BaseObject obj = foilObject as BaseObject;
            if (obj == null)
              continue;
            
            // check if the element has data and is converted into an AECElement
            PropertyTagList importObj = obj.Tag as PropertyTagList;
            if (importObj == null)
              continue;
            AECElement element = obj as AECElement;
            if (element == null)
              continue;
            
            // update progress dialog
            if (progressDialog != null)
            {
              progressDialog.OverallValue++;
              progressDialog.OverallText = string.Format("{0} ({1}/{2})",
                                                         postProcessText, 
                                                         progressDialog.OverallValue, 
                                                         progressDialog.OverallMaximum);
            }   //eo if (progressDialog != null)
            
            // find all data for this AECElement and postprocess the data
            for (int i = 0; i < element.Properties.Count; i++)
            {
              AECProperties properties = element.Properties[i] as AECProperties;
              if (properties == null)
                continue;
              foreach (ITagItem ip in importObj)
              {
                // Tag items are routed by PropsIndex; an item whose index matches no AECProperties
                // entry is never evaluated.
                if (ip.PropsIndex == i)
                  ip.Evaluate(this, properties);
              }   //eo foreach (ITagItem ip in importObj)
            }   //eo for (int i = 0; i < e.Properties.Count; i++)
          }   //eo foreach (IBaseObject foilObject in foil.BaseObjectList)
        }   //eo foreach (IBaseObject baseObj in obj.BaseObjectList)

        //============================================
        // finalize the document creation
        initializeDocumentCreation(doc);
      }   //eo try
      finally
      {
        // Set in finally, so a failed or aborted run still switches the title to the warnings
        // title.
        warningsShown = true;
      }   //eo finally
    }   //eo method DoPostProcessing
    #endregion

    #region Overridden methods (CyDialogData)
    /// <summary>
    /// Gets the dialog title for the import dialog.
    /// </summary>
    public override string DialogTitle
    {
      get
      {
        // Priority: warnings, then missing textures, then missing objects, then the default title.
        if (warningsShown)
          return ResourceHelper.GetString("strAcpImportDataWarnings");
        if (replaceTexturesDefaultDialog)
          return ResourceHelper.GetString("strAcpImportDataMissingTextures");
        if (replaceObjectsDefaultDialog)
          return ResourceHelper.GetString("strAcpImportDataMissingObjects");
        return ResourceHelper.GetString("strAcpImportData");
      }
    }   //eo property DialogTitle

    /// <summary>
    /// Gets the type of the CyBaseDialog for this CyDialogData.
    /// </summary>
    public override Type DialogType
    {
      get { return typeof(AcpImportDialog); }
    }   //eo property DialogType

    /// <summary>
    /// Copies the data from this ImportData.
    /// </summary>
    /// <param name="destination">Destination object for the copy operation.</param>
    public override void CopyValuesTo(CyDialogData destination)
    {
      if (destination == null)
        throw new BaseArgumentNullException("destination");
      // Copying onto itself would clear this object's own lists before iterating them and dispose
      // its own ProjectInfo.
      if (destination == this)
        return;
      ImportData dest = destination as ImportData;
      if (dest == null)
        throw new BaseArgumentException("Parameter has not type 'AcpImportData'.", "destination");
      copyDataTo(dest);
    }   //eo method CopyValuesTo(CyDialogData)
    #endregion

    #region Overridden methods (object)
    /// <summary>
    /// Creates a copy of this ImportData.
    /// </summary>
    /// <returns>A copy of this ImportData object.</returns>
    public override object Clone()
    {
      return new ImportData(this);
    }   //eo method Clone
    #endregion

    #region Private Methods
    internal bool HasMissingTextures()
    {
      bool result = false;
      foreach (TextureFile tex in textures)
      {
        tex.CheckExistence();
        // The loop goes on after the first missing item so every texture's state is refreshed.
        if (tex.IsMissing)
          result = true;
      }   //eo foreach (TextureFile tex in textures)
      return result;
    }   //eo method HasMissingTextures

    internal TextureFile FindTextureById(int texID)
    {
      TextureFile result;
      foreach (TextureFile texture in textures)
      {
        result = texture;
        // Returns the first texture with this id, or null if none has it.
        if (result.ID == texID)
          return result;
      }   //eo foreach (TextureFile tex in this.textures)
      return null;
    }   //eo method FindTextureById

    internal BStory FindStoryById(int modelNodeID)
    {
      if (projInfo == null)
        return null;
      // Searched two levels deep: top-level entries, then their StoryEntry children.
      foreach (InfoNode info in projInfo.Children)
      {
        foreach (InfoNode childInfo in info.Children)
        {
          StoryEntry node = childInfo as StoryEntry;
          if ((node != null) && (node.StoryID == modelNodeID))
            return node.StoryRef;
        }   //eo foreach (InfoNode childInfo in info.Children)
      }   //eo foreach (InfoNode info in this.projInfo.Children)
      return null;
    }   //eo method FindStoryById

    internal BFoil FindFoilByStoryId(int modelNodeID)
    {
      BStory node = FindStoryById(modelNodeID);
      if (node == null)
        return null;
      return node.CurrentFoil;
    }   //eo method FindFoilByStoryId

    internal BFoil FindFirstFoil()
    {
      if (projInfo == null)
        return null;
      if (projInfo.Children.Count > 0 && projInfo.Children[0].Children.Count > 0)
      {
        StoryEntry node = projInfo.Children[0].Children[0] as StoryEntry;
        // Only the first entry of the first project is checked; a negative story id yields null.
        if (node != null && node.StoryID >= 0)
          return FindFoilByStoryId(node.StoryID);
      }    //eo if (projectInfo.Projects.Count > 0 && projectInfo.Projects[0].Children.Count > 0)
      return null;
    }   //eo method FindFirstFoil

    internal bool HasMissingMeshObjects()
    {
      bool result = false;
      foreach (ObjectFileItem obj in meshObjects)
      {
        obj.CheckExistence();
        if (obj.IsMissing)
          result = true;
      }   //eo foreach (ObjectFileItem obj in this.meshObjects)
      return result;
    }   //eo method HasMissingMeshObjects

    internal int FindMeshObjectIndex(string name)
    {
      for (int i = 0; i < meshObjects.Count; i++)
      {
        // Ordinal, case-sensitive match on the file name; -1 means not found.
        if (string.CompareOrdinal(name, meshObjects[i].FileName) == 0)
          return i;
      }   //eo for (int i = 0; i < this.meshObjects.Count; i++)
      return -1;
    }   //eo method FindMeshObjectIndex

    private void loadTextures(CyProgressDialog progressDlg)
    {
      string progressText = ResourceHelper.GetString("strDocLoadProgressLoadingTextures");
      
      // initialize progressDlg
      if (progressDlg != null)
      {
        progressDlg.OverallValue = 0;
        progressDlg.OverallMaximum = textures.Count;
      }   //eo if (progressDlg != null)
      
      // load the textures
      foreach (TextureFile tex in textures)
      {
        // update progressDlg
        if (progressDlg != null)
        {
          progressDlg.OverallValue++;
          progressDlg.OverallText = string.Format("{0} ({1}/{2})", 
                                                  progressText, 
                                                  progressDlg.OverallValue, 
                                                  progressDlg.OverallMaximum);
        }   //eo if (progressDlg != null)
        
        // call load function
        tex.LoadTexture();
      }   //eo foreach (TextureFile tex in textures)
    }   //eo method loadTextures

    /// <summary>
    /// Used as the insert-phase maximum. Objects skipped later (not a mesh reference, or no mesh
    /// loaded) do not advance the bar, so it can stop below this count.
    /// </summary>
    private int getObjectCount()
    {
      int result = 0;
      foreach (IProjectObject obj in objects)
      {
        if (!obj.IsGroup)
          result++;
      }   //eo foreach (IProjectObject obj in this.objects)
      return result;
    }   //eo method getObjectCount

    private void loadObjects(CyProgressDialog progressDlg)
    {
      string progressText = ResourceHelper.GetString("strDocLoadProgressLoadingObjects");
      
      // initialize progressDlg
      if (progressDlg != null)
      {
        progressDlg.OverallValue = 0;
        progressDlg.OverallMaximum = meshObjects.Count;
      }   //eo if (progressDlg != null)

      foreach (ObjectFileItem obj in meshObjects)
      {
        // update progressDlg
        if (progressDlg != null)
        {
          progressDlg.OverallValue++;
          progressDlg.OverallText = string.Format("{0} ({1}/{2})", 
                                                  progressText, 
                                                  progressDlg.OverallValue, 
                                                  progressDlg.OverallMaximum);
        }   //eo if (progressDlg != null)
        
        // call load function
        obj.LoadObject();
      }   //eo foreach (ObjectFileItem obj in this.meshObjects)
    }   //eo method loadObjects

    private static BFoil getStandardFoil(Document doc, IProjectObject obj)
    {
      if (obj == null)
        return null;
      // The translation is taken from row 3 of the object's own matrix; parent transformations are
      // not applied here.
      int buildingIndex = obj.BuildingIndex;
      Vector3 pos = new Vector3(obj.Transformation[3, 0],
                                obj.Transformation[3, 1],
                                obj.Transformation[3, 2]);
      BEnvironment env = AECManager.GetEnvironment(doc);
      BBuilding building = env.CurrentBuilding;
      // An index outside the building list falls back to the current building.
      if (buildingIndex >= 0 && buildingIndex < env.Buildings.Count)
        building = env.Buildings[buildingIndex];
      BStory story = null;
      foreach (BStory s in building.Stories)
      {
        // Story ranges are half-open. Example: Level 0 and Height 2.8 cover 0 up to just below
        // 2.8; z = 2.8 falls into the next story.
        if (pos.z >= s.Level && pos.z < (s.Level + s.Height))
        {
          story = s;
          break;
        }   //eo if (pos.z >= s.Level && pos.z < (s.Level + s.Height))
      }    //eo foreach (BStory s in building.Stories)
      // A height that lies in no story places the object on the current story.
      if (story == null)
        story = building.CurrentStory;
      // Meshes always go onto the story's first foil.
      return story.Foils.BaseObjectList[0] as BFoil;
    }   //eo method getStandardFoil

    private void insertObjects(Document doc, CyProgressDialog progressDlg)
    {
      string progressText = ResourceHelper.GetString("strDocLoadProgressInsertingObjects");
      
      // init progress dlg
      if (progressDlg != null)
      {
        progressDlg.OverallValue = 0;
        progressDlg.OverallMaximum = getObjectCount();
      }   //eo if (progressDlg != null)

      foreach (IProjectObject importObj in objects)
      {
        // check for mesh object
        MeshObjectRef meshObj = importObj as MeshObjectRef;
        if (meshObj == null)
          continue;
        ObjectFileItem mesh = meshObj.MeshObjectInfo;
        if ((mesh == null) || (mesh.MeshObject == null))
          continue;
        
        // update progress dlg
        if (progressDlg != null)
        {
          progressDlg.OverallValue++;
          progressDlg.OverallText = string.Format("{0} ({1}/{2})", 
                                         progressText, 
                                         progressDlg.OverallValue, 
                                         progressDlg.OverallMaximum);
        }   //eo if (pProgressDlg != nul)
        
        // clone the mesh-object
        ISceneNode meshClone = mesh.MeshObject.Clone(true, false);
        
        // create transformation for mesh-clone
        Matrix4 transformation;
        if (meshObj.Parent != null)
        {
          // The stored matrix is cloned so PostConcat does not change the import object's own
          // transformation. Parents are concatenated from the nearest up to the root.
          transformation = importObj.Transformation.Clone() as Matrix4;
          IProjectObject parent = meshObj.Parent;
          while (parent != null)
          {
            transformation.PostConcat(parent.Transformation);
            parent = parent.Parent;
          }   //eo while (parentObj != null)
        }   //eo if (meshObj.Parent != null)
        else
        {
          // Root objects use their matrix as it is, without a copy.
          transformation = importObj.Transformation;
        }   //eo else
        
        // create BMeshObject
        BMeshObject bmesh = new BMeshObject(doc, meshClone, mesh.FileName);
        bmesh.Transform(transformation, false);

        // set textures
        if (meshObj.TexIDs != null && meshObj.TexIDs.Count > 0)
        {
          IMaterialList mlist = bmesh.VisualizationMaterials;
          // Distinct base textures are gathered in material order; TexIDs[i] replaces the i-th of
          // them.
          ITextureList tlist = new TextureList(mlist.Count);
          foreach (IMaterial mat in mlist)
          {
            if ((mat.BaseTexture != null) && !tlist.Contains(mat.BaseTexture))
              tlist.Add(mat.BaseTexture);
          }   //eo foreach (IMaterial mat in mlist)
          // Surplus ids or textures are ignored. Example: 3 distinct textures and 2 ids replace
          // the first two only.
          int count = Util.Min(tlist.Count, meshObj.TexIDs.Count);
          for (int i = 0; i < count; i++)
          {
            TextureFile tex = FindTextureById(meshObj.TexIDs[i]);
            // An unknown id or an unloaded texture leaves the mesh's own texture in place.
            if (tex == null || tex.Texture == null)
              continue;
            foreach (IMaterial mat in mlist)
            {
              // Every material using the i-th texture gets the replacement, not just the first
              // one.
              if (mat.BaseTexture == null || tlist[i] != mat.BaseTexture)
                continue;
              mat.BaseTexture = tex.Texture;
            }   //eo foreach (IMaterial mat in mlist)
          }   //eo for (int i = 0; i < count; i++)
        }   //eo if (meshObj.TexIDs != null)

        // inset element
        doc.Insert(bmesh, getStandardFoil(doc, importObj), Document.UndoMode.UndoCreate);
      }   //eo foreach (IProjectObject importObj in this.objects)
    }   //eo method insertObjects
    
    private void initializeDocumentCreation(Document doc)
    {
      // set location and rotation of north-arrow
      BNorthArrow north = BNorthArrow.FindNorthArrow(doc);
      if (north != null)
      {
        // set the correct rotation and location here
        bool wasSuspended = north.InitializeUpdate();
        // Position = project origin reduced to 2D plus the stored north offset.
        north.Props.Position.CopyValuesFrom(new Vector2(this.projInfo.Origin) + this.projInfo.NorthPos);
        north.Props.Rotation = this.projInfo.NorthAngle;
        // Change notification is sent before the update is finalized.
        north.FireAppliedData(null);
        north.FinalizeUpdate(wasSuspended);
      }   //eo if (north != null)
    }   //eo method initializeDocumentCreation

    private void copyDataTo(ImportData destination)
    {
      destination.acpFileName = acpFileName;
      // The destination's previous ProjectInfo is disposed before it is replaced.
      if (destination.projInfo != null)
        destination.projInfo.Dispose();
      destination.projInfo = new ProjectInfo(projInfo);
      destination.warningsShown = warningsShown;
      destination.postProcessObjectsCount = postProcessObjectsCount;
      destination.replaceTexturesDefaultDialog = replaceTexturesDefaultDialog;
      destination.replaceObjectsDefaultDialog = replaceObjectsDefaultDialog;

      destination.meshObjects.Clear();
      foreach (ObjectFileItem obj in meshObjects)
      {
        destination.meshObjects.Add((ObjectFileItem)obj.Clone());
      }   //eo foreach (ObjectFileItem obj in this.meshObjects)
      
      destination.textures.Clear();
      foreach (TextureFile tex in textures)
      {
        destination.textures.Add((TextureFile)tex.Clone());
      }   //eo foreach (TextureFile tex in this.textures)
      
      destination.objects.Clear();
      foreach (IProjectObject obj in objects)
      {
        destination.objects.Add((IProjectObject)obj.Clone());
      }   //eo foreach (IProjectObject obj in this.objects)

      destination.warnings.Clear();
      foreach (string warning in warnings)
      {
        destination.warnings.Add(warning);
      }   //eo foreach (string str in this.warnings)

      destination.extendedData.CopyValuesFrom(this.extendedData);
    }   //eo method copyDataTo
    #endregion
  }   //eo class ImportData
}   //eo namespace AcpDialogs
