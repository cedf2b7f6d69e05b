namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
   using System;
   using System.Runtime.Serialization;
   using System.Windows.Forms;
   using Brivelin.CyAEC.Controls.OpeningConstruction;
   using Brivelin.CyAEC.Elements.OpeningConstruction;
   using Brivelin.CyCore;
   using Brivelin.CyGUI.Base;
   using Brivelin.CyMath.Geo2D;
   using Brivelin.CyUtil;
   using Brivelin.CyUtil.Configuration;
   using Brivelin.CyUtil.Serialization;
   using ResourceHelper = Brivelin.PlugIns.OpeningConstruction.ResourceHelper;

   // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
   // Module of component: CData

   /// <summary>
   /// Represents the data of an element in the properties dialog.
   /// </summary>
   [Serializable]
   public class ElementProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
   {
      // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
      // Module of fields and constants

      #region Fields

      private readonly ElementBase element;

      #endregion

      // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
      // Module of constructors and destructors

      #region Constructors

      /// <summary>
      /// Called when the current element is created.
      /// </summary>
      /// <param name="element">The element that is to be edited.</param>
      public ElementProperties(ElementBase element)
         : base(typeof(ElementObject), GetSubType(element))
      {
         // The element is cloned so that edits in the dialog stay off the caller's element until
         // they are copied back.
         this.element = (ElementBase)element.Clone();
      }

      /// <summary>
      /// Intialization for a newly created element.
      /// </summary>
      /// <param name="subType">The sub type of the element.</param>
      /// <param name="construction">The parent container of the element to create.</param>
      internal ElementProperties(Construction construction, int subType)
         : base(typeof(ElementObject), subType)
      {
         // Sub types 0 and 1 match GetSubType; sub type 2 has no creation case and is rejected
         // below.
         switch (subType)
         {
            // Both frame elements are created on the construction's frame, so the construction
            // must have a Frame.
            case 0: element = new ElementFrameMullion(construction.Frame); break;
            case 1: element = new ElementFrameTransom(construction.Frame); break;
            default:
               throw new BaseArgumentOutOfRangeException("subType");
         }
      }

      /// <summary>
      /// Copy constructor.
      /// </summary>
      /// <param name="source">The object where the data come from.</param>
      public ElementProperties(ElementProperties source)
         : base(source)
      {
         if (source == null)
            throw new BaseArgumentNullException("source", "Trying to initialize a 'ElementProperties' object using a null reference.");

         this.element = source.element == null ? null : (ElementBase)source.element.Clone();
      }

      /// <summary>
      /// Deserialization constructor.
      /// </summary>
      /// <param name="info">The serialization information.</param>
      /// <param name="context">The streaming context.</param>
      protected ElementProperties(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
         // The stored type name lets the element be read back as its concrete type.
         string typeDescription = info.GetString("elementType");
         try
         {
            Type type = Type.GetType(typeDescription);
            this.element = (ElementBase)info.GetValue("element", type);
         }
         catch (Exception ex)
         {
            Logging.Log(this, "Deserialization constructor.", ex, LoggingType.Error);
            // A failed read leaves the element null instead of throwing, so users of Element must
            // handle null; copying and saving pass the null on.
            this.element = null;
         }
      }

      #endregion

      // ##==##====##==##====##==##====##==##====##==##====##==##====##==##====##==##
      // Module of properties

      #region Properties

      /// <summary>
      /// Gets the data of the element.
      /// </summary>
      public ElementBase Element
      {
         get { return this.element; }
      }

      /// <summary>
      /// Gets the name of the type of the current element.
      /// </summary>
      public string ElementTypeName
      {
         get
         {
            // Every sub type other than 0 and 1, including 2, shows the extension name.
            if (this.subType == 0)
               return ResourceHelper.GetString("strElementFrameMullion");
            else if (this.subType == 1)
               return ResourceHelper.GetString("strElementFrameTransom");
            else
               return ResourceHelper.GetString("strElementFrameExtension");
         }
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

         if (destination == this)
            return;

         ElementProperties dest = destination as ElementProperties;
         if (dest == null)
            throw new BaseArgumentException("Parameter 'destination' is not of type 'ElementProperties'!");

         // Values are copied into the destination's existing element, so the two never share one
         // instance.
         if (this.element != null && dest.element != null)
            this.element.CopyValuesTo(dest.element);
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

         ElementPropertiesPage page = new ElementPropertiesPage();
         page.ListImage = ResourceHelper.LoadBitmap("imgElement32");
         page.TreeImage = ResourceHelper.LoadBitmap("imgElement16");
         page.SetDataReference(this);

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

         // Success depends only on whether the configuration persists its pending changes.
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
         return new ElementProperties(this);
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

         info.AddValue("elementType", element == null ? string.Empty : Util.GetSmartTypeDescription(element.GetType()));
         info.AddValue("element", element);
      }

      #endregion

      /// <summary>
      /// Any element that is neither a mullion nor a transom gets sub type 2, which the creating
      /// constructor does not accept.
      /// </summary>
      private static int GetSubType(ElementBase element)
      {
         if (element is ElementFrameMullion)
            return 0;
         if (element is ElementFrameTransom)
            return 1;
         return 2;
      }

      #endregion
   }
}
