using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu;
using Brivelin.PlugIns.WindowList.Resources;
using Brivelin.CyAEC.Model;
using Brivelin.PlugIns.WindowList.Window;

namespace Brivelin.PlugIns.WindowList.Export
{
    #region Data
    /// <summary>
    /// Enumeration class 'ItemListSearchOptions'. This class defines the possible types of search
    /// options for building an ItemList.
    /// </summary>
    public enum ItemListSearchOptions
    {
        /// <summary>
        /// Prints all elements
        /// </summary>
        All = 0,
        /// <summary>
        /// Prints only elements from 'Buildings'.
        /// </summary>
        Buildings = 1,
        /// <summary>
        /// Prints only from the current building.
        /// </summary>
        CurrentBuilding = 2,
        /// <summary>
        /// Prints only from the current story.
        /// </summary>
        CurrentStory = 3,
        /// <summary>
        /// Prints only the selected elements.
        /// </summary>
        SelectedObjects = 4,
        /// <summary>
        /// Prints only from the terrain.
        /// </summary>
        Terrain = 5,
        /// <summary>
        /// User has no branch in the finder, so a search with it returns an empty list.
        /// </summary>
        User = 6
    }

    /// <summary>
    /// Storage class 'WindowListReportData'. This class holds the settings and the
    /// windows of the window list report.
    /// </summary>
    [Serializable]
    public class WindowListReportData : ReportData
    {
        #region constructor, deserialization

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public WindowListReportData()
            : base()
        {
            // The template file name comes from the localized string resources.
            InitializeTemplateFile(Strings.strTemplateFile);
        }


        /// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source"> Source object to copy</param>
		public WindowListReportData(WindowListReportData source)
			: base(source)
		{
            // This check runs only after the base copy constructor has already used source.
            if (source == null)
                throw (new BaseArgumentNullException("source", "Trying to initialize a 'ItemListReportData' object using a null reference."));
            this.searchOptions = source.searchOptions;
            // WindowList is not copied, so a clone or copy carries only the settings.
            this.PrintDoc = source.PrintDoc;
		}

        /// <summary>
        /// Deserializion constructor
        /// </summary>
        /// <param name="info"> SerializationInfo data</param>
        /// <param name="context"> Streaming context</param>
        protected WindowListReportData(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Only the search option is restored; the window list and PrintDoc are not serialized.
            this.searchOptions = (ItemListSearchOptions)info.GetValue("SearchOptions", typeof(ItemListSearchOptions));
        }
        #endregion

        private ItemListSearchOptions searchOptions;

        #region public properties

        /// <summary>
        /// Items to be inserted into the item list.
        /// </summary>
        public ItemListSearchOptions SearchOptions
        {
            get { return searchOptions; }
            set { this.searchOptions = value; }
        }

        public List<OutputWindows> WindowList { get; set; }

        public bool PrintDoc { get; set; }
        #endregion

        #region public methods

        /// <summary>
        /// Copies the values of 'this' into a given 'destination' object.
        /// </summary>
        /// <param name="destination"> Destination, into which current data should be copied.</param>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if(destination == null)
			{
				throw new BaseArgumentNullException("destination");
			}
			// nothing to do, if they reference the same object
			if(destination == this)
				return;

            WindowListReportData destData = destination as WindowListReportData;
			// The type check runs after the same-reference shortcut, so passing the object itself
			// returns early without the check.
			if(!(destination is WindowListReportData))
			{
				throw new BaseArgumentException("Parameter 'destination' is not of type 'ItemListReportData'.");
			}
			// Copy base values
			base.CopyValuesTo(destination);
			destData.searchOptions = this.searchOptions;
            destData.PrintDoc = this.PrintDoc;
        }

        /// <summary>
        /// Adds dialog pages/page nodes to the given dialog page container.
        /// </summary>
        /// <param name="args"> Dialog page args.</param>
        /// <returns> Returns 'True' on success. </returns>
        public override bool AddDialogPages(CyDialogPageArgs args)
        {
            if(args == null)
			{
				return false;
			}
            WindowListReportDataPage replaceItemDataPage = new WindowListReportDataPage();
            replaceItemDataPage.ListImage = ResourceHelper.LoadBitmap("imgItemList32");
            replaceItemDataPage.TreeImage = ResourceHelper.LoadBitmap("imgItemList");
            replaceItemDataPage.SetDataReference(this);
            if(args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(replaceItemDataPage);
			}
			else
			{
				args.PageContainer.PageNodes.Add(replaceItemDataPage);
			}
			return(true);
        }


        /// <summary> 
		/// Gets configuration data defined in 'config' and writes
		/// them to this instance.
		/// </summary> 
		/// <param name="eventArgs"> Default-Event Args</param>
		/// <returns> Returns 'true' on success.</returns>
		public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{ 
			CyConfigCategory config = eventArgs.ConfigCategory; 
			if(config == null)
			{
				return(false);
			}
            // When no value is stored, the search defaults to All.
            this.searchOptions = config.GetValue<ItemListSearchOptions>("SearchOptions", ItemListSearchOptions.All);
			return base.ReadDefaults(eventArgs);
		}

		
		/// <summary>
		/// Writes configuration to config and writes values
		/// of this instance into it.
		/// </summary>
		/// <param name="eventArgs"> Default-Event Args</param>
		/// <returns> Returns true, on success</returns>
		public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			// Receive configuration section
			CyConfigCategory config = eventArgs.ConfigCategory;
			if(config == null)
			{
				return(false);
			}
			//Save values
            config.SetValue("SearchOptions", this.searchOptions);
			return base.WriteDefaults(eventArgs);
		}

        /// <summary>
		/// Performs a deep copy of the current object.
		/// </summary>
		/// <returns> Deep ccopy of the object. The instance has to be casted 
		/// back into a 'ReportData' instance. </returns>
		public override object Clone()
		{
            // Clone goes through the copy constructor and leaves WindowList unset.
            return new WindowListReportData(this);
		}

		/// <summary>
		/// Implements getting object data for serialization
		/// </summary>
		public override void GetObjectData(
			SerializationInfo info, 
			StreamingContext context)
		{
			base.GetObjectData(info, context);
            info.AddValue("SearchOptions", this.searchOptions);
		}
		#endregion
    }
    #endregion
}
