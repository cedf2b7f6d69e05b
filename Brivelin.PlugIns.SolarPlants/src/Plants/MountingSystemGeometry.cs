using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.Serialization;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.SolarPlants.Plants
{
	/// <summary>
	/// Rail and anchor limits of a mounting system, in metres except the ratio; saved by
	/// serialization and as dialog defaults.
	/// </summary>
	[Serializable]
	[ClassVersion(100)]
	public class MountingSystemGeometry : ICloneable, ICopyable<MountingSystemGeometry>, ISerializable, ICyDialogDefaultsProvider
	{
		/// <summary>
		/// Must match the ClassVersion attribute value of 100.
		/// </summary>
		const int CurrentTemplateVersion = 100;
		const double defaultRailDistanceRatio = 0.5;
		const double defaultMinExtensionHori = 0.05; //m
		const double defaultMinExtensionVert = 0.05; //m
		const double defaultMaxExtensionHori = 0.3;  //m
		const double defaultMaxExtensionVert = 0.3;  //m
		const double defaultMaxAnchorDistanceHori = 1.0; //m
		const double defaultMaxAnchorDistanceVert = 1.0; //m
		const double defaultAnchorMountingHeight = 0.1;  //m

		#region constructors
		public MountingSystemGeometry()
		{
			railDistanceRatio = defaultRailDistanceRatio;
			minExtensionHori = defaultMinExtensionHori;
			minExtensionVert = defaultMinExtensionVert;
			maxExtensionHori = defaultMaxExtensionHori;
			maxExtensionVert = defaultMaxExtensionVert;
			maxAnchorDistanceHori = defaultMaxAnchorDistanceHori;
			maxAnchorDistanceVert = defaultMaxAnchorDistanceVert;
			anchorMountingHeight = defaultAnchorMountingHeight;
		}

		public MountingSystemGeometry(MountingSystemGeometry source)
		{
			source.CopyValuesToImpl(this);
		}

		/// <summary>
		/// Deserialization stops at the first missing entry and logs it; that field and all later
		/// ones stay 0 instead of their defaults.
		/// </summary>
		public MountingSystemGeometry(SerializationInfo info, StreamingContext context)
		{
			try
			{
				railDistanceRatio = info.GetDouble(nameof(RailDistanceRatio));
				minExtensionHori = info.GetDouble(nameof(MinExtensionHori));
				minExtensionVert = info.GetDouble(nameof(MinExtensionVert));
				maxExtensionHori = info.GetDouble(nameof(MaxExtensionHori));
				maxExtensionVert = info.GetDouble(nameof(MaxExtensionVert));
				maxAnchorDistanceHori = info.GetDouble(nameof(MaxAnchorDistanceHori));
				maxAnchorDistanceVert = info.GetDouble(nameof(MaxAnchorDistanceVert));
				anchorMountingHeight = info.GetDouble(nameof(AnchorMountingHeight));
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
			return new MountingSystemGeometry(this);
		}
		#endregion

		#region ICopyable
		/// <summary>
		/// Copy the values from this to the destination MountingSystemGeometry.
		/// </summary>
		/// <param name="destination">MountingSystemGeometry that receives the values.</param>
		public virtual void CopyValuesTo(MountingSystemGeometry destination)
		{
			if (destination == null)
			{
				throw new BaseArgumentNullException(nameof(destination));
			}

			// Copying onto itself is skipped as it would change nothing.
			if (destination == this)
				return;

			CopyValuesToImpl(destination);
		}

		/// <summary>
		/// Copy the values from the source MountingSystemGeometry to this.
		/// </summary>
		/// <param name="source">MountingSystemGeometry to be copied.</param>
		public virtual void CopyValuesFrom(MountingSystemGeometry source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException(nameof(source));
			}

			if (source == this)
				return;

			// Goes through CopyValuesTo so a subclass override of it also applies here.
			source.CopyValuesTo(this);
		}
		#endregion

		#region ISerializable
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(nameof(RailDistanceRatio), railDistanceRatio);
			info.AddValue(nameof(MinExtensionHori), minExtensionHori);
			info.AddValue(nameof(MinExtensionVert), minExtensionVert);
			info.AddValue(nameof(MaxExtensionHori), maxExtensionHori);
			info.AddValue(nameof(MaxExtensionVert), maxExtensionVert);
			info.AddValue(nameof(MaxAnchorDistanceHori), maxAnchorDistanceHori);
			info.AddValue(nameof(MaxAnchorDistanceVert), maxAnchorDistanceVert);
			info.AddValue(nameof(AnchorMountingHeight), anchorMountingHeight);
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

			// Keys absent from the category fall back to the same defaults the parameterless
			// constructor uses.
			railDistanceRatio = category.GetValue(nameof(RailDistanceRatio), defaultRailDistanceRatio);
			minExtensionHori = category.GetValue(nameof(MinExtensionHori), defaultMinExtensionHori);
			minExtensionVert = category.GetValue(nameof(MinExtensionVert), defaultMinExtensionVert);
			maxExtensionHori = category.GetValue(nameof(MaxExtensionHori), defaultMaxExtensionHori);
			maxExtensionVert = category.GetValue(nameof(MaxExtensionVert), defaultMaxExtensionVert);
			maxAnchorDistanceHori = category.GetValue(nameof(MaxAnchorDistanceHori), defaultMaxAnchorDistanceHori);
			maxAnchorDistanceVert = category.GetValue(nameof(MaxAnchorDistanceVert), defaultMaxAnchorDistanceVert);
			anchorMountingHeight = category.GetValue(nameof(AnchorMountingHeight), defaultAnchorMountingHeight);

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

			category.SetValue(nameof(RailDistanceRatio), railDistanceRatio);
			category.SetValue(nameof(MinExtensionHori), minExtensionHori);
			category.SetValue(nameof(MinExtensionVert), minExtensionVert);
			category.SetValue(nameof(MaxExtensionHori), maxExtensionHori);
			category.SetValue(nameof(MaxExtensionVert), maxExtensionVert);
			category.SetValue(nameof(MaxAnchorDistanceHori), maxAnchorDistanceHori);
			category.SetValue(nameof(MaxAnchorDistanceVert), maxAnchorDistanceVert);
			category.SetValue(nameof(AnchorMountingHeight), anchorMountingHeight);

			// Returns false when the values could not be persisted, even though the category
			// already holds them.
			return category.Configuration.PersistChanges();
		}
		#endregion

		#region Properties
		double railDistanceRatio;
		/// <summary>
		/// Gets or sets the ratio in which the panels are placed between the profile rails
		/// </summary>
		public double RailDistanceRatio
		{
			get
			{
				return railDistanceRatio;
			}
			set
			{
				railDistanceRatio = value;
			}
		}

		double minExtensionHori;
		/// <summary>
		/// Gets or sets the minimum extension of the profile rails towards the ridge line
		/// </summary>
		public double MinExtensionHori
		{
			get
			{
				return minExtensionHori;
			}

			set
			{
				minExtensionHori = value;
			}
		}

		double minExtensionVert;
		/// <summary>
		/// Gets or sets the minimum extension of the profile rails perpendicular to the roof plane
		/// </summary>
		public double MinExtensionVert
		{
			get
			{
				return minExtensionVert;
			}

			set
			{
				minExtensionVert = value;
			}
		}

		double maxExtensionHori;
		/// <summary>
		/// Gets or sets the maximum extension of the profile rails towards the ridge line
		/// </summary>
		public double MaxExtensionHori
		{
			get
			{
				return maxExtensionHori;
			}

			set
			{
				maxExtensionHori = value;
			}
		}

		double maxExtensionVert;
		/// <summary>
		/// Gets or sets the maximum extension of the profile rails perpendicular to the roof plane
		/// </summary>
		public double MaxExtensionVert
		{
			get
			{
				return maxExtensionVert;
			}

			set
			{
				maxExtensionVert = value;
			}
		}

		double maxAnchorDistanceHori;
		/// <summary>
		/// Gets or sets the maxium distance of the anchors towards the ridge line
		/// </summary>
		public double MaxAnchorDistanceHori
		{
			get
			{
				return maxAnchorDistanceHori;
			}
			set
			{
				maxAnchorDistanceHori = value;
			}
		}

		double maxAnchorDistanceVert;
		/// <summary>
		/// Gets or sets the maxium distance of the anchors perpendicular to the roof plane
		/// </summary>
		public double MaxAnchorDistanceVert
		{
			get
			{
				return maxAnchorDistanceVert;
			}

			set
			{
				maxAnchorDistanceVert = value;
			}
		}

		double anchorMountingHeight;
		/// <summary>
		/// Gets or sets the mounting height of the anchors above the roof plane
		/// </summary>
		public double AnchorMountingHeight
		{
			get
			{
				return anchorMountingHeight;
			}
			set
			{
				anchorMountingHeight = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Shared by the copy constructor and CopyValuesTo; a null destination is ignored here,
		/// unlike the public methods, which throw.
		/// </summary>
		void CopyValuesToImpl(MountingSystemGeometry destination)
		{
			if (destination == null)
				return;

			destination.railDistanceRatio = railDistanceRatio;
			destination.minExtensionHori = minExtensionHori;
			destination.minExtensionVert = minExtensionVert;
			destination.maxExtensionHori = maxExtensionHori;
			destination.maxExtensionVert = maxExtensionVert;
			destination.maxAnchorDistanceHori = maxAnchorDistanceHori;
			destination.maxAnchorDistanceVert = maxAnchorDistanceVert;
			destination.anchorMountingHeight = anchorMountingHeight;
		}
		#endregion
	}

}
