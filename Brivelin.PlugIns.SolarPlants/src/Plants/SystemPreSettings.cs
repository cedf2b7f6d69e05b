using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.Serialization;
using System.Runtime.Serialization;
using Brivelin.PlugIns.SolarPlants.PartsList;

namespace Brivelin.PlugIns.SolarPlants.Plants
{
	/// <summary>
	/// Roof and module presets for a plant; the version attribute decides which fields
	/// deserialization reads.
	/// </summary>
	[Serializable]
	[ClassVersion(SystemPreSettings.CurrentTemplateVersion)]
	public class SystemPreSettings : ICloneable, ICopyable<SystemPreSettings>, ISerializable, ICyDialogDefaultsProvider
	{
		const int CurrentTemplateVersion = 103;
		const double defaultRafterDistance = 0.0;
		const RoofType defaultRoofType = RoofType.GableRoof;

		#region constructors
		public SystemPreSettings()
		{
			// Leaves the module null when no panel with this article number is in the parts list.
			getDefaultModule("5537");

			rafterDistance = defaultRafterDistance;
			roofCladdingType = RoofCladdingType.Tile;
			roofAttachementType = AttachementType.OnRoof;
			roofType = defaultRoofType;
		}

		/// <summary>
		/// Searches for the given module id and initializes it's own data
		/// </summary>
		/// <param name="moduleId">The module id.</param>
		internal void getDefaultModule(string moduleId)
		{
			ModuleArticle mod = PartsListHandler.Panels.Find((p) => p.ArticleNumber == moduleId);
			if (mod != null)
			{
				// Kept as a clone so later edits do not change the parts list entry.
				moduleData = (ModuleArticle)mod.Clone();
			}
		}

		public SystemPreSettings(SystemPreSettings source)
		{
			// The copy constructor builds the module copy itself and passes true so the copy
			// helper does not build it a second time.
			moduleData = new ModuleArticle(source.moduleData);
			source.CopyValuesToImpl(this, true);
		}

		public SystemPreSettings(SerializationInfo info, StreamingContext context)
		{
			try
			{
				moduleData = (ModuleArticle)info.GetValue("ModuleData", typeof(ModuleArticle));
				rafterDistance = info.GetDouble("RafterDistance");
				roofAttachementType = (AttachementType)info.GetInt32("RoofAttachementType");
				roofCladdingType = (RoofCladdingType)info.GetInt32("roofCladdingType");
				roofType = (RoofType)info.GetInt32("RoofType");
				orientation = (CyAEC.Elements.RoofPanels.PanelOrientation)info.GetInt32("PanelOrientation");

				// Reads the version registered for this type, not one stored in the stream; the
				// two widths are read only when it is above 102.
				int version = Util.GetCurrentClassVersion(GetType().FullName);
				if (version > 102)
				{
					// A missing key here throws, is logged, and both widths stay 0.
					clearWidth = info.GetDouble("clearWidth");
					ledgeWidth = info.GetDouble("ledgeWidth");
				}

				anchorsOnTile = info.GetBoolean("AnchorsOnTile");
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}
		#endregion

		#region ICloneable
		public object Clone()
		{
			return new SystemPreSettings(this);
		}
		#endregion

		#region ICopyable
		/// <summary>
		/// Copy the values from this to the destination settings.
		/// </summary>
		/// <param name="destination">Settings that receive the values.</param>
		public virtual void CopyValuesTo(SystemPreSettings destination)
		{
			if (destination == null)
			{
				throw new BaseArgumentNullException(nameof(destination));
			}

			if (destination == this)
				return;

			CopyValuesToImpl(destination, false);
		}

		/// <summary>
		/// Copy the values from the source settings to this.
		/// </summary>
		/// <param name="source">Settings to be copied.</param>
		public virtual void CopyValuesFrom(SystemPreSettings source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException(nameof(source));
			}

			if (source == this)
				return;

			source.CopyValuesTo(this);
		}
		#endregion

		#region ISerializable
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ModuleData", moduleData);
			info.AddValue("RafterDistance", rafterDistance);
			info.AddValue("RoofAttachementType", (int)roofAttachementType);
			// AnchorsOnTile is read back last on deserialization.
			info.AddValue("AnchorsOnTile", anchorsOnTile);
			info.AddValue("roofCladdingType", (int)roofCladdingType);
			info.AddValue("RoofType", (int)roofType);
			info.AddValue("PanelOrientation", (int)orientation);
			info.AddValue("clearWidth", clearWidth);
			info.AddValue("ledgeWidth", ledgeWidth);
		}
		#endregion

		#region ICyDialogDefaultsProvider
		/// <summary>
		/// Reads back default values for the class instance from a config category.
		/// </summary>
		/// <param name="eventArgs">The event args that contain the config category.</param>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;

			if (category == null)
				return false;

			rafterDistance = category.GetValue(nameof(RafterDistance), defaultRafterDistance);
			// This key is lower-case and must match the key used in WriteDefaults and
			// GetObjectData.
			roofCladdingType = category.GetValue("roofCladdingType", RoofCladdingType.Tile);
			roofAttachementType = category.GetValue(nameof(RoofAttachementType), AttachementType.OnRoof);
			// AnchorsOnTile is read here but not written in WriteDefaults, so it always comes back
			// as the given default unless set elsewhere.
			AnchorsOnTile = category.GetValue(nameof(AnchorsOnTile), false);
			roofType = category.GetValue(nameof(RoofType), defaultRoofType);
			
			return true;
		}

		/// <summary>
		/// Writes back some defaults to be used for a new dialog and persists all changed defaults.
		/// </summary>
		/// <param name="eventArgs">The event args.</param>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;

			if (category == null)
				return false;

			category.SetValue(nameof(RafterDistance), rafterDistance);
			// Enums are stored as int here; ReadDefaults reads them back as the enum type.
			category.SetValue("roofCladdingType", (int)roofCladdingType);
			category.SetValue(nameof(RoofAttachementType), (int)roofAttachementType);
			category.SetValue(nameof(RoofType), roofType);

			return category.Configuration.PersistChanges();
		}
		#endregion

		#region Properties
		ModuleArticle moduleData;
		/// <summary>
		/// Gets or sets the current module.
		/// </summary>
		/// <value>The current module.</value>
		public ModuleArticle Module
		{
			get
			{
				return moduleData;
			}

			set
			{
				moduleData = value;
			}
		}

		double rafterDistance;
		/// <summary>
		/// Gets or sets the distance between the ridge line and the anchor start points
		/// </summary>
		public double RafterDistance
		{
			get
			{
				return rafterDistance;
			}
			set
			{
				rafterDistance = value;
			}
		}

		RoofCladdingType roofCladdingType;
		public RoofCladdingType RoofCladdingType
		{
			get
			{
				return roofCladdingType;
			}
			set
			{
				roofCladdingType = value;
			}
		}

		RoofType roofType;
		public RoofType RoofType
		{
			get
			{
				return roofType;
			}
			set
			{
				roofType = value;
			}
		}

		bool anchorsOnTile;
		/// <summary>
		/// Gets or sets whether the anchors should be placed on the roof tiles
		/// </summary>
		public bool AnchorsOnTile
		{
			get
			{
				return anchorsOnTile;
			}
			set
			{
				anchorsOnTile = value;
			}
		}

		AttachementType roofAttachementType;
		/// <summary>
		/// Gets or sets the type of the roof attachement
		/// </summary>
		public AttachementType RoofAttachementType
		{
			get
			{
				return roofAttachementType;
			}
			set
			{
				roofAttachementType = value;
			}
		}

		CyAEC.Elements.RoofPanels.PanelOrientation orientation;
		/// <summary>
		/// Gets or sets the panel orientation
		/// </summary>
		public CyAEC.Elements.RoofPanels.PanelOrientation Orientation
		{
			get
			{
				return orientation;
			}
			set
			{
				orientation = value;
			}
		}

		/// <summary>
		/// The profile type of the mounting the settings were made for.
		/// </summary>
		internal string MountingProfileType { get; private set; }

		internal void SetMounting(string profileType)
		{
			MountingProfileType = profileType;
		}

		private double clearWidth;

		internal double ClearWidth
		{
			get { return clearWidth; }
			set { clearWidth = value; }
		}

		private double ledgeWidth;
		internal double LedgeWidth
		{
			get { return ledgeWidth; }
			set { ledgeWidth = value; }
		}
		#endregion

		#region Methods
		void CopyValuesToImpl(SystemPreSettings destination, bool copyData)
		{
			if (destination == null)
				return;

			// When copyData is false the destination gets a new module copy; the copy constructor
			// passes true because it already made one.
			if (!copyData)
				destination.moduleData = new ModuleArticle(moduleData);
			destination.rafterDistance = rafterDistance;
			destination.roofCladdingType = roofCladdingType;
			destination.roofAttachementType = roofAttachementType;
			destination.roofType = roofType;
			destination.anchorsOnTile = anchorsOnTile;
			destination.orientation = orientation;
			destination.clearWidth = clearWidth;
			destination.ledgeWidth = ledgeWidth;
		}
		#endregion
	}  // end class SystemPreSettings
} // end namespace
