namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
   using System;
   using System.ComponentModel;
   using System.Drawing;
   using System.Runtime.Serialization;
   using System.Windows.Forms;
   using Brivelin.CyAEC.Controls.OpeningConstruction;
   using Brivelin.CyAEC.Elements.OpeningConstruction;
   using Brivelin.CyCore;
   using Brivelin.CyGUI.Base;
   using Brivelin.CyGUI.Controls;
   using Brivelin.CyMath.Geo2D;
   using Brivelin.CyUtil;
   using Brivelin.CyUtil.Configuration;
   using Brivelin.CyUtil.Serialization;
   using ResourceHelper = Brivelin.PlugIns.OpeningConstruction.ResourceHelper;

   // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
   // Module of component: CData

   /// <summary>
   /// Represents the data of a casement in the properties dialog.
   /// </summary>
   [Serializable]
   public class CasementProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
   {
      // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
      // Module of fields and constants

      #region Fields

      private readonly Casement casement;

      #endregion

      // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
      // Module of constructors and destructors

      #region Constructors

      /// <summary>
      /// Called when the current casement is created.
      /// </summary>
      /// <param name="casement">The casement that is to be edited.</param>
      public CasementProperties(Casement casement)
         : base(typeof(CasementObject), GetSubType(casement))
      {
         // The casement is cloned so that edits in the dialog stay off the caller's object until
         // they are copied back.
         this.casement = (Casement)casement.Clone();
      }

      /// <summary>
      /// Intialization for a newly created casement.
      /// </summary>
      /// <param name="subType">The sub type of the casement.</param>
      /// <param name="construction">The parent container of the casement to create.</param>
      internal CasementProperties(Construction construction, int subType)
         : base(typeof(CasementObject), subType)
      {
         // Sub types 0 to 6 match the values returned by GetSubType, so a casement built here maps
         // back to the same number.
         switch (subType)
         {
            case 0: casement = new CasementRectangle(construction); break;
            case 1: casement = new CasementPolygon(construction); break;
            case 2: casement = new CasementCircle(construction); break;
            case 3: casement = new CasementArch(construction, ArchType.Centered); break;
            case 4: casement = new CasementArchHalf(construction, ArchType.Centered); break;
            case 5: casement = new CasementArch(construction, ArchType.Pointed); break;
            case 6: casement = new CasementArchHalf(construction, ArchType.Pointed); break;
            default:
               // Any sub type outside 0 to 6 is rejected, because no casement class is mapped to
               // it.
               throw new BaseArgumentOutOfRangeException("subType");
         }
      }

      /// <summary>
      /// Copy constructor.
      /// </summary>
      /// <param name="source">The object where the data come from.</param>
      public CasementProperties(CasementProperties source)
         : base(source)
      {
         if (source == null)
            throw new BaseArgumentNullException("source", "Trying to initialize a 'CasementProperties' object using a null reference.");

         // A deep copy of the casement is taken, so the clone and the source never share one
         // casement instance.
         casement = (Casement)source.casement.Clone();
      }

      /// <summary>
      /// Deserialization constructor.
      /// </summary>
      /// <param name="info">The serialization information.</param>
      /// <param name="context">The streaming context.</param>
      protected CasementProperties(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
         // The type name is read first because the casement is stored under its concrete runtime
         // type and has to be read back as that type.
         string typeDescription = info.GetString("casementType");
         try
         {
            // If the type name does not resolve, GetType returns null, and the failure is caught
            // below like any other read error.
            Type type = Type.GetType(typeDescription);
            this.casement = (Casement)info.GetValue("casement", type);
         }
         catch (Exception ex)
         {
            Logging.Log(this, "Deserialization constructor.", ex, LoggingType.Error);
            // A failed read leaves the casement null instead of throwing, so users of Casement
            // must handle null.
            this.casement = null;
         }
      }

      #endregion

      // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
      // Module of properties

      #region Properties

      /// <summary>
      /// Gets the data of the casement.
      /// </summary>
      public Casement Casement
      {
         get { return this.casement; }
      }

      #endregion

      // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
      // Module of methods

      #region Methods

      /// <summary>
      /// Copies the values to the destination.
      /// </summary>
      /// <param name="destination">The destination.</param>
      public override void CopyValuesTo(CyDialogData destination)
      {
         if (destination == null)
            throw new BaseArgumentNullException("destination");

         // Copying onto itself is skipped, because the casement would only be copied onto itself.
         if (destination == this)
            return;

         CasementProperties dest = destination as CasementProperties;
         if (dest == null)
            throw new BaseArgumentException("Parameter 'destination' is not of type 'CasementProperties'!");

         // Values are copied into the destination's existing casement, so both keep their own
         // instance and their sub type.
         this.casement.CopyValuesTo(dest.casement);
      }

      #region ICyDialogPageProvider Members

      /// <summary>
      /// Called when the host needs custom dialog pages.
      /// </summary>
      /// <param name="args">More information about the current process.</param>
      /// <returns>True if all works fine.</returns>
      public bool AddDialogPages(CyDialogPageArgs args)
      {
         if (args == null)
            return false;

         CasementPropertiesPage page = new CasementPropertiesPage();

         // The half arch is tested before the arch, and the cast to CasementArch reads its
         // ArchType, so CasementArchHalf is taken here to derive from CasementArch; in the other
         // order every half arch would get the full arch images.
         if (this.casement is CasementArchHalf)
         {
            switch (((CasementArch)(this.casement as CasementArchHalf)).ArchType)
            {
               case ArchType.Centered:
                  page.ListImage = ResourceHelper.LoadBitmap("imgArchHalf32");
                  page.TreeImage = ResourceHelper.LoadBitmap("imgArchHalf16");
                  break;
               case ArchType.Pointed:
                  page.ListImage = ResourceHelper.LoadBitmap("imgArchHalfPointed32");
                  page.TreeImage = ResourceHelper.LoadBitmap("imgArchHalfPointed16");
                  break;
               case ArchType.ThreeCentered:
                  page.ListImage = ResourceHelper.LoadBitmap("imgArchHalfThreeCentered32");
                  page.TreeImage = ResourceHelper.LoadBitmap("imgArchHalfThreeCentered16");
                  break;
            }
         }
         else if (this.casement is CasementArch)
         {
            switch (((CasementArch)this.casement).ArchType)
            {
               case ArchType.Centered:
                  page.ListImage = ResourceHelper.LoadBitmap("imgArch32");
                  page.TreeImage = ResourceHelper.LoadBitmap("imgArch16");
                  break;
               case ArchType.Pointed:
                  page.ListImage = ResourceHelper.LoadBitmap("imgArchPointed32");
                  page.TreeImage = ResourceHelper.LoadBitmap("imgArchPointed16");
                  break;
               case ArchType.ThreeCentered:
                  page.ListImage = ResourceHelper.LoadBitmap("imgArchThreeCentered32");
                  page.TreeImage = ResourceHelper.LoadBitmap("imgArchThreeCentered16");
                  break;
            }
         }
         else if (this.casement is CasementCircle)
         {
            page.ListImage = ResourceHelper.LoadBitmap("imgCircle32");
            page.TreeImage = ResourceHelper.LoadBitmap("imgCircle16");
         }
         else if (this.casement is CasementPolygon)
         {
            page.ListImage = ResourceHelper.LoadBitmap("imgPolygon32");
            page.TreeImage = ResourceHelper.LoadBitmap("imgPolygon16");
         }
         else
         {
            // A rectangle casement, and any type not tested above, gets the rectangle images.
            page.ListImage = ResourceHelper.LoadBitmap("imgRectangle32");
            page.TreeImage = ResourceHelper.LoadBitmap("imgRectangle16");
         }

         // The page is bound to this data object, so its edits go into this instance's cloned
         // casement.
         page.SetDataReference(this);

         // The page is nested under a parent node when one is given, and added at the top level
         // otherwise.
         if (args.ParentPageNode != null)
            args.ParentPageNode.PageNodes.Add(page);
         else
            args.PageContainer.PageNodes.Add(page);
         return true;
      }

      #endregion

      #region ICyDialogDefaultsProvider Members

      /// <summary>
      /// Reads the defaults.
      /// </summary>
      /// <param name="eventArgs">Additional information about the current process.</param>
      /// <returns>True if defaults are read successfully.</returns>
      public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
      {
         // Only the presence of a config category is checked, and no values are read from it.
         if (eventArgs.ConfigCategory == null)
            return false;

         return true;
      }

      /// <summary>
      /// Writes the defaults.
      /// </summary>
      /// <param name="eventArgs">Additional information about the current process.</param>
      /// <returns>True if defaults are written successfully.</returns>
      public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
      {
         CyConfigCategory category = eventArgs.ConfigCategory;
         if (category == null)
            return false;

         // Success depends only on whether the configuration persists its pending changes, because
         // this class writes no values of its own.
         return category.Configuration.PersistChanges();
      }

      #endregion

      #region ICloneable Members

      /// <summary>
      /// Creates a new object that is a copy of the current instance.
      /// </summary>
      /// <returns>A new object that is a copy of this instance.</returns>
      public override object Clone()
      {
         return new CasementProperties(this);
      }

      #endregion

      #region ISerializable Members

      /// <summary>
      /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
      /// </summary>
      /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
      /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
      public override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         // We want the base class as well, so we call the base method
         base.GetObjectData(info, context);

         // The concrete type name is stored with the value so that the deserialization constructor
         // can request that exact type.
         info.AddValue("casementType", Util.GetSmartTypeDescription(casement.GetType()));
         info.AddValue("casement", casement);
      }

      #endregion

      /// <summary>
      /// Maps a casement to its sub type number, which must match the switch in the creating
      /// constructor; for example a pointed half arch gives 6.
      /// </summary>
      private static int GetSubType(Casement casement)
      {
         if (casement is CasementRectangle)
            return 0;
         if (casement is CasementPolygon)
            return 1;
         if (casement is CasementCircle)
            return 2;
         // The half arch must be tested before the arch for the same reason as in AddDialogPages.
         if (casement is CasementArchHalf)
         {
            // Only Pointed is told apart here, so a ThreeCentered arch maps to the same number as
            // a Centered arch.
            if (((CasementArch)(casement as CasementArchHalf)).ArchType == ArchType.Pointed)
               return 6;
            else
               return 4;
         }
         if (casement is CasementArch)
         {
            if ((casement as CasementArch).ArchType == ArchType.Pointed)
               return 5;
            else
               return 3;
         }
         // An unknown casement type gives -1, which the creating constructor would reject.
         return -1;
      }

      #endregion
   }

   // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
   // Module of component: Brivelin.PlugIns.OpeningConstruction.Properties

   /// <summary>
   /// Represents a user page for editing the casement properties of a casement object.
   /// </summary>
   public class CasementPropertiesPage : CyUserDialogPage
   {
      // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
      // Module of fields and constants

      #region Fields

      private System.ComponentModel.IContainer components = null;
      private TextBox txtCasementName;
      private Label lblCasementName;
      private CasementFillingEditor fillingEditor;
      private CasementTypeEditor typeEditor;
      private CasementParameterEditor parameterEditor;
      private Label lblCasementTypeValue;
      private Label lblCasementType;
      private Label lblDepthOffset;
      private NumericEditor numOverlap;
      private NumericEditor numDepthOffset;
      private Label lblOverlap;
      private Label lblCasementProfile;
      private ComboBox cboCasementProfile;
      private Button btnEditBars;

      #endregion

      // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
      // Module of constructors and destructors

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="CasementPropertiesPage"/> class.
      /// </summary>
      public CasementPropertiesPage() : this(false)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CasementPropertiesPage"/> class.
      /// </summary>
      /// <param name="preInitialize">if set to <c>true</c> the page will pre-initialize itself.</param>
      public CasementPropertiesPage(bool preInitialize)
      {
         // A pre-initialized page builds no controls yet and reads only its size and title from
         // the resources; the controls are built later in PostInitialize.
         if (preInitialize)
         {
            this.preInitialized = true;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CasementPropertiesPage));
            this.preInitSize = (Size)resources.GetObject("$this.Size");
            this.preInitText = resources.GetString("$this.Text");
         }
         else
            this.CasementPropertiesPageInit();
      }

      #endregion

      // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
      // Module of methods

      #region Methods

      #region Overrides

      /// <summary>
      /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control" /> and its child controls and optionally releases the managed resources.
      /// </summary>
      /// <param name="disposing">
      /// true to release both managed and unmanaged resources; <c>false</c>, to release only unmanaged resources.
      /// </param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (this.components != null))
            this.components.Dispose();

         base.Dispose(disposing);
      }

      /// <summary>
      /// Called when the host finished constructing the dialog pages.
      /// </summary>
      public override void PostInitialize()
      {
         base.PostInitialize();
         // This builds the controls for a page that was created with pre-initialization.
         this.CasementPropertiesPageInit();
      }

      /// <summary>
      /// Called when the host needs to initialize the dialog page.
      /// </summary>
      /// <param name="sender">The source dialog page.</param>
      /// <param name="e">Event data for the event.</param>
      protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
      {
         CasementProperties data = this.Data as CasementProperties;
         if (data != null && data.Casement != null)
         {
            this.lblCasementTypeValue.Text = data.Casement.GetTypeName();

            // Profiles come from the parent construction, so a casement with no parent gets a
            // disabled, empty profile list.
            if (data.Casement.Parent != null)
            {
               this.cboCasementProfile.Enabled = true;
               foreach (Profile prof in data.Casement.Parent.Profiles)
               {
                  this.cboCasementProfile.Items.Add(prof.Name);
               }
            }
            else
            {
               this.cboCasementProfile.Enabled = false;  
            }

            // The editors get the casement before the base call, which is expected to trigger the
            // first data transfer.
            this.parameterEditor.Casement = data.Casement;
            this.typeEditor.Casement = data.Casement;
            this.fillingEditor.Casement = data.Casement;
         }

         base.OnInitDialogPage(sender, e);
      }

      /// <summary>
      /// Transfers data between the dialog page and the data.
      /// </summary>
      /// <param name="updateDialogData">
      /// <c>True</c> to update the dialog page, <c>false</c> to update the data.
      /// </param>
      /// <returns>The result of the update operation.</returns>
      protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
      {
         // A transfer that is already running is not entered again, so changes raised by setting
         // control values cannot loop back into it.
         if (this.updatingDialogData)
            return UpdateDialogDataResult.None;

         CasementProperties data = this.Data as CasementProperties;
         if (data == null)
            return UpdateDialogDataResult.Failed;

         this.updatingDialogData = true;
         try
         {
            if (updateDialogData)
            {
               data.Casement.Name = this.txtCasementName.Text;
               // The combo index is used as an index into the parent's profile list, which relies
               // on the items being added in that list's order.
               if (data.Casement.Parent != null && this.cboCasementProfile.SelectedIndex >= 0 && this.cboCasementProfile.SelectedIndex < data.Casement.Parent.Profiles.Count)
               {
                  data.Casement.SetProfile(data.Casement.Parent.Profiles[this.cboCasementProfile.SelectedIndex]);
               }
               
               data.Casement.DepthOffset = this.numDepthOffset.Value;
               data.Casement.Overlap = this.numOverlap.Value;
               return UpdateDialogDataResult.Updated;
            }

            this.txtCasementName.Text = data.Casement.Name;

            // Profiles are matched by reference, not by name, so two profiles with the same name
            // stay apart.
            int index = -1;
            if (data.Casement.Parent != null)
            {
               index = data.Casement.Parent.Profiles.IndexOfReference(data.Casement.Profile); 
            }

            // A profile that is not found, or a missing parent, selects the first item; with an
            // empty list no item is selected.
            if (index < 0 || index >= this.cboCasementProfile.Items.Count)
               index = this.cboCasementProfile.Items.Count > 0 ? 0 : -1;
            this.cboCasementProfile.SelectedIndex = index;

            this.numDepthOffset.Value = data.Casement.DepthOffset;
            this.numOverlap.Value = data.Casement.Overlap;
            return UpdateDialogDataResult.DialogUpdated;
         }
         finally
         {
            // The guard is cleared in a finally block, so a throwing transfer cannot block later
            // updates.
            this.updatingDialogData = false;
         }
      }

      #endregion

      private void btnEditBars_Click(object sender, EventArgs e) 
      {
         CasementProperties data = this.Data as CasementProperties;
         if (data == null || data.Casement == null || data.Casement.Filling == null)
            return;

         // The bar editor gets a new BarArrangementData built from the casement's filling, and its
         // dialog result is not checked here.
         BarArrangementData baData = new BarArrangementData(data.Casement.Filling.BarArrangement);
         new BarEditorDialog().ShowDialog(this.ParentForm, baData);
      }

      private void CasementPropertiesPageInit()
      {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(CasementPropertiesPage));
            this.txtCasementName = new System.Windows.Forms.TextBox();
            this.lblCasementName = new System.Windows.Forms.Label();
            this.lblCasementProfile = new System.Windows.Forms.Label();
            this.cboCasementProfile = new System.Windows.Forms.ComboBox();
            this.fillingEditor = new Brivelin.CyAEC.Controls.OpeningConstruction.CasementFillingEditor();
            this.typeEditor = new Brivelin.CyAEC.Controls.OpeningConstruction.CasementTypeEditor();
            this.parameterEditor = new Brivelin.CyAEC.Controls.OpeningConstruction.CasementParameterEditor();
            this.lblCasementTypeValue = new System.Windows.Forms.Label();
            this.lblCasementType = new System.Windows.Forms.Label();
            this.lblDepthOffset = new System.Windows.Forms.Label();
            this.numOverlap = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numDepthOffset = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblOverlap = new System.Windows.Forms.Label();
            this.btnEditBars = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numOverlap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepthOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // txtCasementName
            // 
            resources.ApplyResources(this.txtCasementName, "txtCasementName");
            this.txtCasementName.Name = "txtCasementName";
            // 
            // lblCasementName
            // 
            resources.ApplyResources(this.lblCasementName, "lblCasementName");
            this.lblCasementName.Name = "lblCasementName";
            // 
            // lblCasemenProfile
            // 
            resources.ApplyResources(this.lblCasementProfile, "lblCasementProfile");
            this.lblCasementProfile.Name = "lblCasementProfile";
            // 
            // cboCasementProfile
            // 
            this.cboCasementProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCasementProfile.FormattingEnabled = true;
            resources.ApplyResources(this.cboCasementProfile, "cboCasementProfile");
            this.cboCasementProfile.Name = "cboCasementProfile";
            // 
            // fillingEditor
            // 
            resources.ApplyResources(this.fillingEditor, "fillingEditor");
            this.fillingEditor.Name = "fillingEditor";
            // 
            // typeEditor
            // 
            resources.ApplyResources(this.typeEditor, "typeEditor");
            this.typeEditor.Name = "typeEditor";
            // 
            // parameterEditor
            // 
            resources.ApplyResources(this.parameterEditor, "parameterEditor");
            this.parameterEditor.Name = "parameterEditor";
            // 
            // lblCasementTypeValue
            // 
            resources.ApplyResources(this.lblCasementTypeValue, "lblCasementTypeValue");
            this.lblCasementTypeValue.Name = "lblCasementTypeValue";
            // 
            // lblCasementType
            // 
            resources.ApplyResources(this.lblCasementType, "lblCasementType");
            this.lblCasementType.Name = "lblCasementType";
            // 
            // lblDepthOffset
            // 
            resources.ApplyResources(this.lblDepthOffset, "lblDepthOffset");
            this.lblDepthOffset.Name = "lblDepthOffset";
            // 
            // numOverlap
            // 
            this.numOverlap.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numOverlap, "numOverlap");
            // Both numeric editors start at their maximum of 1; numOverlap has no minimum set
            // here, while the depth offset may range from -1 to 1.
            this.numOverlap.MaxValue = 1D;
            this.numOverlap.Name = "numOverlap";
            this.numOverlap.Value = 1D;
            this.numOverlap.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Float;
            // 
            // numDepthOffset
            // 
            this.numDepthOffset.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numDepthOffset, "numDepthOffset");
            this.numDepthOffset.MaxValue = 1D;
            this.numDepthOffset.MinValue = -1D;
            this.numDepthOffset.Name = "numDepthOffset";
            this.numDepthOffset.Value = 1D;
            this.numDepthOffset.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Float;
            // 
            // lblOverlap
            // 
            resources.ApplyResources(this.lblOverlap, "lblOverlap");
            this.lblOverlap.Name = "lblOverlap";
            // 
            // btnEditBars
            // 
            resources.ApplyResources(this.btnEditBars, "btnEditBars");
            this.btnEditBars.Name = "btnEditBars";
            this.btnEditBars.UseVisualStyleBackColor = true;
            this.btnEditBars.Click += new System.EventHandler(this.btnEditBars_Click);
            // 
            // CasementPropertiesPage
            // 
            this.Controls.Add(this.btnEditBars);
            this.Controls.Add(this.txtCasementName);
            this.Controls.Add(this.lblCasementName);
            this.Controls.Add(this.lblCasementProfile);
            this.Controls.Add(this.cboCasementProfile);
            this.Controls.Add(this.fillingEditor);
            this.Controls.Add(this.typeEditor);
            this.Controls.Add(this.parameterEditor);
            this.Controls.Add(this.lblCasementTypeValue);
            this.Controls.Add(this.lblCasementType);
            this.Controls.Add(this.lblDepthOffset);
            this.Controls.Add(this.numOverlap);
            this.Controls.Add(this.numDepthOffset);
            this.Controls.Add(this.lblOverlap);
            this.Name = "CasementPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numOverlap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepthOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

      }

      #endregion
   }
}
