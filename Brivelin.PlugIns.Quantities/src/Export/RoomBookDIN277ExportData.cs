/*
 * Export settings for the DIN 277 room book, adding ShowVolume and ShowArea to the base room book
 * data. The two flags travel with the object through every path: serialization under data version
 * 1, configuration defaults, copying and cloning, and the dialog page that binds them to
 * checkboxes. The exporter later reads both flags and hands them to the report as export
 * variables.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore.Private;
using Brivelin.CyCore.Dialogs;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Geometry;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Theme;

namespace Brivelin.PlugIns.Quantities.Export
{
	[Serializable]
	[ClassVersion(1)]
	public class RoomBookDIN277ExportData : RoomBookExportData
	{
		/// <summary>
		/// Both default to true, so new instances and streams without the flags show volume and
		/// area.
		/// </summary>
		Boolean showVolume = true;
		Boolean showArea = true;

		public RoomBookDIN277ExportData() : base()
		{
			this.DataVersion = 1;
				
			// The template file name comes from the resources, so the template is fixed when a
			// fresh instance is built.
			this.InitializeTemplateFile(ResourceHelper.GetString("strDIN77TemplateFile"));
		}

		public RoomBookDIN277ExportData(RoomBookDIN277ExportData source) : base(source)
		{
			// The base constructor copies the inherited values; this call then copies the two
			// flags.
			source.CopyDataTo(this);
		}

		protected RoomBookDIN277ExportData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The check runs after the base constructor, so streams with data version 0 skip
			// reading and keep the true defaults.
			if(this.DataVersion > 0)
			{
				// If either key is missing, GetBoolean throws; the catch then sets both flags back
				// to true, even when the first read had succeeded.
				try
				{
					this.showVolume = info.GetBoolean("ShowVolume");
					this.showArea = info.GetBoolean("ShowArea");
				}
				catch
				{
					this.showVolume = true;
					this.showArea = true;
				}
			}
		}

		#region Clone

		public override object Clone()
		{
			return new RoomBookDIN277ExportData(this);
		}

		#endregion

		#region Dialog Functions
		/// <summary>
		/// Returns false only for null args; with showDialog off no page is added but true is
		/// returned. The page goes under ParentPageNode when one is given, otherwise at the top
		/// level of the container.
		/// </summary>
		public override bool AddDialogPages(CyDialogPageArgs args)
		{
			if(args == null)
				return false;

			if(!this.showDialog)
				return true;

			RoomBookDin277Page page = new RoomBookDin277Page();
			page.SetDataReference(this);

			page.ListImage = ResourceHelper.LoadBitmap("imgDin277Export32");
			page.TreeImage = null;
			page.Text = ResourceHelper.GetString("strRoomBookDIN277");

			if(args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(page);
			else
				args.PageContainer.PageNodes.Add(page);

			return true;
		}
		#endregion

		#region ISerializable Members

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Set before the base writes, so every stream written here is marked as carrying the
			// two flags.
			this.DataVersion = 1;

			base.GetObjectData (info, context);

			info.AddValue("ShowVolume", this.showVolume);
			info.AddValue("ShowArea", this.showArea);			
		}

		#endregion
		
		#region Defaults

		/// <summary>
		/// A missing category returns false and leaves every value untouched; missing keys fall
		/// back to true.
		/// </summary>
		public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyUtil.Configuration.CyConfigCategory category = eventArgs.ConfigCategory;
			if(category == null)
				return false;

			base.ReadDefaults (eventArgs);
			this.showVolume = category.GetValue<Boolean>("ShowVolume", true);
			this.showArea = category.GetValue<Boolean>("ShowArea", true);
			return true;
		}
		
		public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyUtil.Configuration.CyConfigCategory category = eventArgs.ConfigCategory;
			if(category == null)
				return false;

			base.WriteDefaults (eventArgs);
			category.SetValue("ShowVolume", this.showVolume);
			category.SetValue("ShowArea", this.showArea);

			// The result reports whether the configuration could be persisted.
			return category.Configuration.PersistChanges();
		}
		#endregion

		#region Copy Functions

		/// <summary>
		/// A self-copy returns early, and a target that is not DIN 277 data throws; otherwise the
		/// base values are copied first, then the flags.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if(destination == null)
				throw new BaseArgumentNullException("destination");
		
			if(destination == this)
				return;
		
			RoomBookDIN277ExportData target = destination as RoomBookDIN277ExportData;
		
			if(target == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'RoomBookExportData'.");
		
			base.CopyValuesTo (target);

			this.CopyDataTo(target);
		}
		#endregion
		public Boolean ShowVolume
		{
			get{ return this.showVolume;}
			set{ this.showVolume = value;}
		}

		public Boolean ShowArea
		{
			get{ return this.showArea;}
			set{ this.showArea = value;}
		}

		/// <summary>
		/// Copies the data of this instance.
		/// </summary>
		/// <param name="destination">[out] The data object which will receive the data of this instance</param>
		void CopyDataTo(RoomBookDIN277ExportData destination)
		{
			destination.showArea = this.showArea;
			destination.showVolume = this.showVolume;
		}
	}
}
