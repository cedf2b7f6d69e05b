namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
   using System;
   using Brivelin.CyAEC.Elements.OpeningConstruction;
   using Brivelin.CyCore;
   using Brivelin.CyGUI.Base;

   /// <summary>
   /// The properties of a whole construction (its name, whether it is a door, its profiles) and
   /// the dialog that edits them on a copy.
   /// </summary>
   [Serializable]
   public class ConstructionProperties : BaseProperties, ICyDialogPageProvider
   {
      private readonly Construction construction;

      public ConstructionProperties(Construction construction)
         : base(typeof(BViewConstruction), 0)
      {
         this.construction = new Construction(construction.IsDoor) { Name = construction.Name };
         this.construction.Profiles.CopyValuesFrom(construction.Profiles);
      }

      /// <summary>The edited copy.</summary>
      public Construction Construction
      {
         get { return this.construction; }
      }

      /// <summary>Adds the construction's page (its name, whether it is a door); on OK the copy holds the entered values.</summary>
      public bool AddDialogPages(CyDialogPageArgs args)
      {
         if (args == null)
            return false;

         ConstructionPropertiesPage page = new ConstructionPropertiesPage();
         page.SetDataReference(this);
         if (args.ParentPageNode != null)
            args.ParentPageNode.PageNodes.Add(page);
         else
            args.PageContainer.PageNodes.Add(page);
         return true;
      }
   }
}
