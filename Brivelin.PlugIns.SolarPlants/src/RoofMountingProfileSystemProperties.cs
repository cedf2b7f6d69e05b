/*
 * Holds the settings of a profile-based roof mounting system and writes them into a solar plant's
 * panel and plant properties. The settings are the profile, cross-profile and clamp identifiers,
 * the cross-profile direction and the rafter values. They come from constructor constants, from a
 * configuration category (ReadDefaults/WriteDefaults) or from serialization, and Clone and
 * CopyValuesTo duplicate them through CopyMyValuesTo. UpdateProperties does the main work: it
 * sizes panels from the selected module, sets spacings, tries profile candidates through
 * SetMounting, attaches anchor data and finishes with UpdateSystem. SetMounting reads the
 * top/bottom profile flags that UpdateProperties sets just before calling it. After
 * deserialization, OnDeserializationFinished reruns UpdateProperties and regenerates the parts
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.PlantComponents;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore.Cursors;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Visuals;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Tools;
using Brivelin.CyPlugIn;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.Math;
using Brivelin.PlugIns.SolarPlants.PartsList;
using Brivelin.PlugIns.SolarPlants.Plants;
using Brivelin.PlugIns.SolarPlants.ToolSuites;
using Brivelin.PlugIns.SolarPlants.Tools;
using Brivelin.PlugIns.SolarPlants.Tree;

namespace Brivelin.PlugIns.SolarPlants
{
	/// <inheritdoc />
	[Serializable]
	[ClassVersion(108)]
	public class RoofMountingProfileSystemProperties : BaseRoofSolarPlantProperties
	{
		/// <summary>
		/// Read from the configuration key RailDistanceRatio and stored under the same
		/// serialization key; SetMounting writes the constant DISTANCE_RATIO into the mounting
		/// data.
		/// </summary>
		private double _distanceRatio;

		/// <summary>
		/// Article identifiers resolved through the mounting system: profiles via GetProfileItem,
		/// end clamps via GetClampItem, middle clamps via GetMidClampItem.
		/// </summary>
		private string _profileId;
		private string _crossProfileId;
		private string _clampId;
		private string _midClampId;
		private string _crossClampId;

		/// <summary>
		/// None means a single profile layer; Horizontal or Vertical adds a top cross-profile layer
		/// and decides the panel orientation in ComputePanelOrientation.
		/// </summary>
		private MountingDirection _crossProfileDirection;

		/// <summary>
		/// Reset to double.MinValue at each UpdateProperties call.
		/// </summary>
		private double _oldAnchorDistanceVert = double.MinValue;

		/// <summary>
		/// Set in UpdateProperties to the rafter wood dimension minus 0.06; for example, a 0.10
		/// rafter gives 0.04.
		/// </summary>
		private double _maxRafterOffset;
		private double _realRafterDistance;

		/// <summary>
		/// Written under the key Version; the deserialization constructor reads the two rafter
		/// values only for data newer than 107.
		/// </summary>
		private const int VERSION = 108;

		private const double DISTANCE_RATIO = 0.5d;

		/// <summary>
		/// Used by the constructor and as fallbacks when a configuration key is missing; PROFILE_ID
		/// is also the last resort when no valid profile remains.
		/// </summary>
		private const string PROFILE_ID = "4536";
		private const string CROSSPROFILE_ID = "4536";
		private const string CLAMP_ID = "1536";
		private const string MIDCLAMP_ID = "2536";
		private const string CROSSCLAMP_ID = "0536";

		private const MountingDirection CROSSPROFILE_DIRECTION = MountingDirection.None;

		/// <inheritdoc />
		public RoofMountingProfileSystemProperties()
		{
			// Set values
			_crossProfileDirection = CROSSPROFILE_DIRECTION;
			_profileId = PROFILE_ID;
			_crossProfileId = CROSSPROFILE_ID;
			_clampId = CLAMP_ID;
			_midClampId = MIDCLAMP_ID;
			_crossClampId = CROSSCLAMP_ID;

			// Initial panel gaps; UpdateProperties copies DistanceY to the plant every time, and
			// DistanceX only outside the vertical single-layer layout.
			DistanceX = 0.02;
			DistanceY = 0.02;

			// Takes the first registered RoofMountingProfileSystem, or null if there is none, in
			// which case UpdateProperties skips every mounting-system step.
			this.mountingSystem = SolarPlants.AssemblySystems.OfType<RoofMountingProfileSystem>().FirstOrDefault();
			this.displayFilter = new ModulesDisplayFilter();
		}

		/// <inheritdoc />
		protected RoofMountingProfileSystemProperties(RoofMountingProfileSystemProperties properties)
			: base(properties)
		{
			// Builds a new system from the source's instance before the field values are copied.
			this.mountingSystem = new RoofMountingProfileSystem((RoofMountingProfileSystem)properties.MountingSystem);
			properties.CopyMyValuesTo(this);
		}

		/// <inheritdoc />
		protected RoofMountingProfileSystemProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			// Any missing key throws and is logged; fields read before the failure keep their
			// values and later ones stay at their defaults.
			try
			{
				_profileId = info.GetString("ProfileId");
				_crossProfileId = info.GetString("CrossProfileId");
				_clampId = info.GetString("ClampId");
				// The lower-case key name matches GetObjectData, ReadDefaults and WriteDefaults
				// and must stay identical in all of them.
				_midClampId = info.GetString("midClampId");
				_crossClampId = info.GetString("CrossClampId");

				_crossProfileDirection = (MountingDirection)info.GetValue("CrossProfileDirection", typeof(MountingDirection));

				this.mountingSystem = (RoofMountingProfileSystem)info.GetValue("mountingSystem",typeof(RoofMountingProfileSystem));

				_distanceRatio = info.GetDouble("RailDistanceRatio");

				// Data written by version 107 or older has no rafter keys, and reading them would
				// throw into the catch below.
				if (DataVersion > 107)
				{
					_maxRafterOffset = info.GetDouble("maxRafterOffset");
					_realRafterDistance = info.GetDouble("realRafterDistance");
				}
			}
			catch (Exception e)
			{
				Logging.Log(this, e);
			}

			// Rebuilt outside the try block, so the filter exists even when reading failed.
			this.displayFilter = new ModulesDisplayFilter();
		}

		/// <inheritdoc />
		public override object Clone()
		{
			return new RoofMountingProfileSystemProperties(this);
		}

		/// <inheritdoc />
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("ProfileId", _profileId);
			info.AddValue("CrossProfileId", _crossProfileId);
			info.AddValue("Version", VERSION);

			info.AddValue("ClampId", _clampId);
			info.AddValue("midClampId", _midClampId);
			info.AddValue("CrossClampId", _crossClampId);

			info.AddValue("CrossProfileDirection", _crossProfileDirection);

			info.AddValue("RailDistanceRatio", _distanceRatio);

			info.AddValue("maxRafterOffset", _maxRafterOffset);
			info.AddValue("realRafterDistance", _realRafterDistance);
		}

		/// <inheritdoc />
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (destination == null) throw new BaseArgumentNullException("destination");

			// Copying onto itself is a no-op.
			if (destination == this) return;

			RoofMountingProfileSystemProperties dest = destination as RoofMountingProfileSystemProperties;
			
			// The base values are copied before the type check, so a wrong destination type is
			// reported only after the base part has already been overwritten.
			base.CopyValuesTo(destination);

			if (dest == null) throw new BaseArgumentException("Parameter has not type 'RoofMountingProfileSystemProperties'.", "destination");

			// Copy my Values
			this.CopyMyValuesTo(dest);
		}

		/// <summary>
		/// Gets or sets the profile ID.
		/// </summary>
		/// <value>The profile id.</value>
		public string ProfileId
		{
			get { return _profileId; }
			set { _profileId = value; }
		}

		/// <summary>
		/// Gets or sets the cross profile identifier.
		/// </summary>
		/// <value>The cross profile identifier.</value>
		public string CrossProfileId
		{
			get { return _crossProfileId; }
			set { _crossProfileId = value; }
		}

		/// <summary>
		/// Gets or sets the clamp ID.
		/// </summary>
		/// <value>The clamp id.</value>
		public string ClampId
		{
			get { return _clampId; }
			set { _clampId = value; }
		}

		/// <summary>
		/// Gets or sets the cross profile direction.
		/// </summary>
		/// <value>The cross profile direction.</value>
		public MountingDirection CrossProfileDirection
		{
			get { return _crossProfileDirection; }
			set { _crossProfileDirection = value; }
		}

		/// <summary>
		/// Gets or sets the mid clamp identifier.
		/// </summary>
		/// <value>The mid clamp identifier.</value>
		public string MidClampId
		{
			get { return _midClampId; }
			set { _midClampId = value; }
		}

		/// <summary>
		/// Gets or sets the cross clamp id.
		/// </summary>
		/// <value>The cross clamp id.</value>
		public string CrossClampId
		{
			get { return _crossClampId; }
			set { _crossClampId = value; }
		}

		/// <inheritdoc />
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			// Adds no pages and reports success.
			return true;
		}

		/// <inheritdoc />
		public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory mainCategory = eventArgs.ConfigCategory;
			// Without a category, no field is touched and false is returned.
			if(mainCategory == null) return false;

			// Each GetValue call falls back to the matching constant when the key is absent.
			_distanceRatio = mainCategory.GetValue("RailDistanceRatio", DISTANCE_RATIO);

			_profileId = mainCategory.GetValue("ProfileId", PROFILE_ID);
			_crossProfileId = mainCategory.GetValue("CrossProfileId", CROSSPROFILE_ID);
			_clampId = mainCategory.GetValue("ClampId", CLAMP_ID);
			_midClampId = mainCategory.GetValue("midClampId", MIDCLAMP_ID);
			_crossClampId = mainCategory.GetValue("crossClampId", MIDCLAMP_ID);

			_crossProfileDirection = mainCategory.GetValue("CrossProfileDirection", CROSSPROFILE_DIRECTION);

			// The base defaults are read after this class's own values.
			return base.ReadDefaults(eventArgs);
		}

		/// <inheritdoc />
		public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory mainCategory = eventArgs.ConfigCategory;
			// Without a category, nothing is written and false is returned.
			if(mainCategory == null) return false;

			mainCategory.SetValue("RailDistanceRatio", _distanceRatio);

			mainCategory.SetValue("ProfileId", _profileId);
			mainCategory.SetValue("CrossProfileId", _crossProfileId);
			mainCategory.SetValue("ClampId", _clampId);
			mainCategory.SetValue("midClampId", _midClampId);

			mainCategory.SetValue("CrossProfileDirection", _crossProfileDirection);

			return base.WriteDefaults(eventArgs);
		}

		/// <summary>
		/// Updates the properties.
		/// </summary>
		/// <param name="panelProps">The panel props.</param>
		/// <param name="plantProps">The roof properties.</param>
		/// <param name="applyToGivenProps">if set to true the properties will receive the settings.</param>
		public override void UpdateProperties(BaseSolarPanelProperties panelProps, BaseSolarPlantProperties plantProps,
			bool applyToGivenProps)
		{
			base.UpdateProperties(panelProps, plantProps, applyToGivenProps);
			// This reset happens even when applyToGivenProps is false.
			_oldAnchorDistanceVert = double.MinValue;

			// Apply properties if applyToGivenProp is true
			if (!applyToGivenProps) return;

			// Without a selected module, nothing below runs, including the ExtendedPlantProperties
			// links.
			if (SystemSettings.Module == null) return;

			// Rafter layout: vertical profiles, no cross profile, and a rafter spacing that is not
			// zero.
			if (ProfileDirection == MountingDirection.Vertical&& CrossProfileDirection==MountingDirection.None && System.Math.Abs(rafterDistance)>1e-5)
			{
				BaseSolarPlant locPlant = this.Parent as BaseSolarPlant;
				if (locPlant!=null && locPlant.ParentRoofCrease!=null)
				{
					// This is the 0.06 subtraction described at the field; it is applied only when
					// the plant has a parent roof crease.
					_maxRafterOffset = locPlant.ParentRoofCrease.GetWoodDimension(RoofComponentType.Rafter) - 0.06;
				}
				// The filter is cleared and then refilled with the name of each panel article from
				// the parts list.
				this.displayFilter.ValidModules.Clear();
				foreach (var article in PartsListHandler.Panels)
				{
					double max = article.Length / 5d * 3d;

					double offset = 0.0;

					while (offset + rafterDistance <= max)
					{
						offset += rafterDistance;
					}
					this.displayFilter.ValidModules.Add(article.ArticleName);
				}

				// This is true here because the module check above has already passed.
				AllowVerticalStandard = SystemSettings.Module != null;

				if (AllowVerticalStandard && panelProps != null)
				{
					// offset is the largest multiple of rafterDistance not above three fifths of
					// the module length; for example, length 1.7 gives max 1.02, and a rafter
					// spacing of 0.6 stops at 0.6 because 1.2 exceeds 1.02.
					double max = SystemSettings.Module.Length / 5d * 3d;

					double offset = 0.0;

					while (offset + rafterDistance <= max)
					{
						offset += rafterDistance;
					}

					// Example with width 1.0 and offset 0.6: distance is 0.2, which does not
					// exceed 0.6, so DistanceX becomes 0.6 − 0.4 = 0.2.
					double distance = (panelProps.Width - offset) / 2.0;

					if (distance > rafterDistance)
					{
						plantProps.DistanceX = (panelProps.Width - rafterDistance) / 2.0;
					}
					else
					{
						plantProps.DistanceX = rafterDistance - 2.0 * distance;
					}

					// The hook span is limited to the rafter multiple that fits under the module.
					plantProps.MountingData.MaxAnchorDistanceHori = offset;
				}
			}
				
				// Distance X is frozen for the vertical single-layer directions, whether or not a
				// rafter spacing is set.
				this.FreezeDistancX = ProfileDirection == MountingDirection.Vertical &&
			                      CrossProfileDirection == MountingDirection.None;

			if (panelProps != null)
			{
				panelProps.ExtendedPlantProperties = this;
			}

			if (plantProps != null)
			{
				plantProps.ExtendedPlantProperties = this;
			}

			if (panelProps != null)
			{
				// In horizontal orientation the width is the module length and the height is the
				// module height; in vertical orientation the two are swapped.
				panelProps.ObjectFile = SystemSettings.Module.ObjectFile;
				panelProps.PanelType = BaseRoofPanelProperties.RoofPanelType.Module;
				panelProps.Height = panelProps.Orientation == PanelOrientation.Horizontal
					? SystemSettings.Module.Height
					: SystemSettings.Module.Length;
				panelProps.Width = panelProps.Orientation == PanelOrientation.Vertical
					? SystemSettings.Module.Height
					: SystemSettings.Module.Length;
				panelProps.Depth = SystemSettings.Module.Depth;

				panelProps.PeakPower = SystemSettings.Module != null ? SystemSettings.Module.NominalPower : 100;
			}

			if (plantProps == null) return;

			plantProps.DistanceY = this.DistanceY;
			// In the rafter layout, DistanceX was already computed above and must not be
			// overwritten.
			if (ProfileDirection != MountingDirection.Vertical || CrossProfileDirection != MountingDirection.None)
			{
				plantProps.DistanceX = this.DistanceX;
			}

			// Keeps the existing mounting data when the identifiers match and replaces it only
			// when the system changed.
			if (this.mountingSystem != null && plantProps.MountingData.Identifier != this.mountingSystem.Identifier)
				plantProps.MountingData = new RoofMountingData(this.mountingSystem.Identifier);

			// Reset offset
			plantProps.MountingData.ProfileOffsetH = new Vector3();
			plantProps.MountingData.ProfileOffsetV = new Vector3();

			// Assure that the system is a roof mounting system
			if (this.mountingSystem != null)
			{
				// Bottom flags follow ProfileDirection and top flags follow CrossProfileDirection;
				// at most one flag of each pair is true.
				plantProps.MountingData.IsProfileHorizontalBottom = ProfileDirection == MountingDirection.Horizontal;
				plantProps.MountingData.IsProfileVerticalBottom = ProfileDirection == MountingDirection.Vertical;

				plantProps.MountingData.IsProfileHorizontalTop = CrossProfileDirection == MountingDirection.Horizontal;
				plantProps.MountingData.IsProfileVerticalTop = CrossProfileDirection == MountingDirection.Vertical;

				// Get the profile and clamp items
				RoofMountingProfileSystem mountProp = this.mountingSystem as RoofMountingProfileSystem;

				if (mountProp != null)
				{
					// The list is rebuilt on each call, so stale profiles from an earlier system
					// do not remain.
					this.ValidProfiles.Clear();
					// The loop below overwrites _profileId per candidate, so the user's choice is
					// saved first.
					string saveProfile = this._profileId;
					double anchorDist = plantProps.MountingData.MaxAnchorDistanceHori;
					if (ProfileDirection == MountingDirection.Horizontal && CrossProfileDirection == MountingDirection.None)
					{
						foreach (var profileItem in CrossProfileDirection == MountingDirection.None
							? mountProp.SingleProfiles
							: mountProp.HorizontalProfiles)
						{
							// Each candidate is applied in turn to learn its maximum horizontal
							// anchor distance.
							this._profileId = profileItem.Identifier;
							this.SetMounting(mountProp, plantProps, panelProps);
							if (anchorDist < plantProps.MountingData.MaxAnchorDistanceHori)
							{
								anchorDist = plantProps.MountingData.MaxAnchorDistanceHori;
							}
							// A profile is kept if there is no rafter spacing, or if its hook span
							// covers at least one rafter; for example, span 1.0 with rafter
							// spacing 0.8 gives floor 1 and is kept, while spacing 1.2 gives 0 and
							// is dropped.
							if (System.Math.Abs(rafterDistance) < 1e-5 || (int)System.Math.Floor(plantProps.MountingData.MaxAnchorDistanceHori/rafterDistance)>0)
							{
								this.ValidProfiles.Add(profileItem);
							}
						}
						// The saved profile is restored if it is still valid; otherwise the first
						// valid profile is used, or null if none is valid.
						if (saveProfile != null)
						{
							SelectValidProfiles(saveProfile);
						}
						
						if (this._profileId == null)
						{
							this._profileId = PROFILE_ID;
						}

						// The loop left the last candidate's data behind, so the chosen profile is
						// applied again.
						this.SetMounting(mountProp, plantProps, panelProps);
					}
					else
					{
						// The other direction combinations accept every candidate without a rafter
						// check.
						ValidProfiles.AddRange(CrossProfileDirection == MountingDirection.None
							? mountProp.SingleProfiles
							: mountProp.VerticalProfiles);
						this.SetMounting(mountProp, plantProps, panelProps);
					}
				}

				var anchorItem = this.mountingSystem.GetAnchorItem(this.AnchorId);

				if (anchorItem != null)
				{
					plantProps.MountingData.RoofHookFile = anchorItem.ItemFile;
					plantProps.MountingData.RoofHookOffset = anchorItem.Offset;
				}

				// A nonzero support height switches on an anchor height; under a BaseRoof, that
				// height becomes the cladding thickness plus 0.02, so 0.03 of cladding gives 0.05.
				if (anchorItem != null && System.Math.Abs(anchorItem.SupportHeight) > 1e-5)
				{
					plantProps.MountingData.AnchorHeight = anchorItem.SupportHeight;

					if (Parent is BaseSolarPlant par)
					{
						if (par.Parent is BaseRoof roof)
						{
							plantProps.MountingData.AnchorHeight =
								roof.RoofProps.CladdingProps.CladdingThickness + 0.02;
						}
					}
				}
			}

			// Runs after all mounting fields are set, so the system is rebuilt from the final
			// values.
			plantProps.MountingData.UpdateSystem();
		}


        /// <summary>
        /// Keeps oldProfileId if ValidProfiles still contains it; otherwise picks the first entry,
        /// or null for an empty list.
        /// </summary>
        private void SelectValidProfiles(string oldProfileId)
        {
            if (ValidProfiles.Find(e => e.Identifier==oldProfileId)!=null)
            {
                ProfileId = oldProfileId;
            }
            else
            {
                ProfileId = ValidProfiles.Count > 0 ? ValidProfiles[0].Identifier : null;
            }
        }

		/// <summary>
		/// Returns 0.2 without a plant parent; otherwise returns the plant's MaxExtensionHori,
		/// whatever the arguments are.
		/// </summary>
		public override double CalculateOverhang(double realDistance, bool vertical)
		{
			BaseSolarPlant plant = this.Parent as BaseSolarPlant;
			if (plant == null)
				return 0.2;

			return plant.PlantProps.MountingData.MaxExtensionHori;
		}

		/// <summary>
		/// Writes the profile files, distance ratios, default anchor spacings and clamp data for
		/// the current ProfileId into the plant's mounting data.
		/// </summary>
		private void SetMounting(RoofMountingProfileSystem mountProp, BaseSolarPlantProperties plantProps, BaseSolarPanelProperties panelProps)
		{
			// The first flag is true when there is no cross-profile layer.
			MountingSystemItem profile = mountProp.GetProfileItem(this.CrossProfileDirection == MountingDirection.None, false, this.ProfileId);

			if (CrossProfileDirection == MountingDirection.None)
			{
				if (ProfileDirection == MountingDirection.Horizontal)
				{
					plantProps.MountingData.ProfileFileH = profile != null ? profile.ItemFile : null;
					plantProps.MountingData.DistanceRatioVert = DISTANCE_RATIO;
					plantProps.MountingData.ProfileFileV = null;
				}
				else
				{
					plantProps.MountingData.ProfileFileH = null;
					plantProps.MountingData.ProfileFileV = profile != null ? profile.ItemFile : null;
					plantProps.MountingData.DistanceRatioHori = 0.0;
				}
			}
			else
			{
				// Which file goes to H and which to V follows IsProfileHorizontalTop, which
				// UpdateProperties set from CrossProfileDirection before calling this method.
				MountingSystemItem crossProfile = mountProp.GetProfileItem(false, true, this.CrossProfileId);
				if (plantProps.MountingData.IsProfileHorizontalTop)
				{
					plantProps.MountingData.ProfileFileH = crossProfile != null ? crossProfile.ItemFile : null;
					plantProps.MountingData.ProfileFileV = profile != null ? profile.ItemFile : null;
					plantProps.MountingData.DistanceRatioVert = DISTANCE_RATIO;
				}
				else
				{
					plantProps.MountingData.ProfileFileH = profile != null ? profile.ItemFile : null;
					plantProps.MountingData.ProfileFileV = crossProfile != null ? crossProfile.ItemFile : null;
					plantProps.MountingData.DistanceRatioHori = DISTANCE_RATIO;
				}
			}

			// A value within 1e-5 of zero counts as unset and becomes 1.0; nonzero values from
			// earlier calls are kept.
			if (System.Math.Abs(plantProps.MountingData.MaxAnchorDistanceHori) < 1e-5)
			{
				plantProps.MountingData.MaxAnchorDistanceHori = 1.0;
			}

			if (System.Math.Abs(plantProps.MountingData.MaxAnchorDistanceVert) < 1e-5)
			{
				plantProps.MountingData.MaxAnchorDistanceVert = 1.0;
			}

			// When an item is not found, the previous clamp file and offset stay in place.
			var endClampItem = mountProp.GetClampItem(this.ClampId);
			if (endClampItem != null)
			{
				plantProps.MountingData.EndClampFile = endClampItem.ItemFile;
				plantProps.MountingData.EndClampOffset = endClampItem.Offset;
			}

			// Get middle clamp mounting.
			var midClampItem = mountProp.GetMidClampItem(_midClampId);
			if (midClampItem != null)
			{
				plantProps.MountingData.MidClampFile = midClampItem.ItemFile;
				if (panelProps != null)
				{
					// The offset is raised by the panel depth minus 0.02; for example, a depth of
					// 0.035 gives z = 0.015.
					plantProps.MountingData.MidClampOffset = new Vector3(0.0, 0.0, -0.02 + panelProps.Depth);
				}
			}
		}

		/// <summary>
		/// Copies my values to.
		/// </summary>
		/// <param name="props">Destination propertybag.</param>
		private void CopyMyValuesTo(RoofMountingProfileSystemProperties props)
		{
			props._profileId = _profileId;
			props._crossProfileId = _crossProfileId;
			props._clampId = _clampId;
			props._midClampId = _midClampId;

			props._crossProfileDirection = _crossProfileDirection;
			// The destination gets its own system instance built from this one.
			props.mountingSystem = new RoofMountingProfileSystem(this.mountingSystem as RoofMountingProfileSystem);

			props.CrossClampId = this.CrossClampId;
			props.AllowVerticalStandard = AllowVerticalStandard;
			props._maxRafterOffset = _maxRafterOffset;
			props._realRafterDistance = _realRafterDistance;

		}


		/// <inheritdoc />
		internal override PanelOrientation ComputePanelOrientation()
		{
			// Only a vertical cross profile turns the panels vertical; None and Horizontal both
			// give horizontal.
			if (this._crossProfileDirection == MountingDirection.Vertical)
				return PanelOrientation.Vertical;

			return PanelOrientation.Horizontal;
		}

		/// <summary>
		/// Gets the horizontal panel offset.
		/// </summary>
		/// <param name="transform">The transformation to absolute position.</param>
		/// <param name="translationX">The translation x.</param>
		/// <param name="panelWidth">Width of the panel.</param>
		/// <returns>The absolute horizontal offset.</returns>
		public override double CalculatePanelOffsetX(Matrix4 transform, double translationX, double panelWidth,bool fromRafter)
		{
            // Every path returns 0; with a plant and vertical single-layer profiles, it also calls
            // StandardVerticalMounted with 0.5 and the plant's horizontal hook span.
            var plant = this.Parent as BaseSolarPlant;
			// Vars
		    Line3List profAxes = new Line3List();
			if (plant != null)
			{
				// Exit if profile direction was horizontal or we are not using vertical placed mounting
                if (ProfileDirection == MountingDirection.Horizontal || this._crossProfileDirection != MountingDirection.None)
					return 0.0;

				// Get the profile axes
                profAxes = plant.PlantProps.MountingData.IsProfileVerticalBottom ? plant.PlantProps.MountingResult.ProfileAxesV : plant.PlantProps.MountingResult.ProfileAxesH;

				RafterMountingSystems.Instance.StandardVerticalMounted(0.5, plant.PlantProps.MountingData.MaxAnchorDistanceHori);
			}
		    return 0;
		}

		/// <inheritdoc />
		public override void ComputeMountingResult(BaseSolarPanelProperties panelProps, BaseSolarPlantProperties plantProps,
			Line3List rafterAxes, double parentDepthOffset, Matrix4 transformation)
		{
			// The rafter axes are transformed with the inverse matrix into the plant's local frame
			// before checking the view condition below.
			Matrix4 transformInv = transformation.Inverse();

			var rafterAxesLocal = rafterAxes.Copy();
			rafterAxesLocal.Transform(transformInv);

			// Prohibit display when viewing a rafter from the side
			if (rafterAxesLocal.Count > 1 && rafterDistance < 1e-5) return;

			// Reached only when there is at most one local rafter axis or the rafter spacing is at
			// least 1e-5.
			base.ComputeMountingResult(panelProps, plantProps, rafterAxes, parentDepthOffset, transformation);
		}

		/// <inheritdoc />
		internal override void CheckForErrors()
		{
			base.CheckForErrors();

            var plant = this.Parent as BaseSolarPlant;
            // For example, a hook span of 0.6 with rafter spacing 0.8 cannot reach the next rafter
            // and sets NotEnoughHookSpace.
            if (plant != null && plant.PlantProps.MountingData.MaxAnchorDistanceHori < rafterDistance)
            {
                this.InvalidFlags |= InvalidFlags.NotEnoughHookSpace;
            }
		}

		/// <summary>
		/// Set in UpdateProperties' rafter layout and carried over by CopyMyValuesTo.
		/// </summary>
		internal bool AllowVerticalStandard { get; set; }

		/// <summary>
		/// Takes the clamp files and offsets of the plant's mounting anew from the system's clamp
		/// items (after reading a plant, whose mounting data may lack them).
		/// </summary>
		private void FixClamping(BaseSolarPlant plant)
		{
			if (plant != null && plant.PlantProps != null && plant.PanelProps != null)
			{
				UpdateProperties(plant.PanelProps, plant.PlantProps, true);
			}
		}


		/// <summary>
		/// Called when deserialization finished.
		/// </summary>
		public override void OnDeserializationFinished()
		{
			// Rerunning UpdateProperties with applyToGivenProps true rebuilds the loaded plant's
			// mounting data before its parts list is generated.
			base.OnDeserializationFinished();

			BaseSolarPlant parent = this.Parent as BaseSolarPlant;
			FixClamping(parent);
			BaseSolarPlant plant = this.Parent as BaseSolarPlant;
			if (parent != null)
			{
				// The plant's parts list settings are looked up by type and passed along even if
				// the lookup yields null.
				SolarPlantPartsListProperties partsListProp =
						plant.Properties.GetTypedObject(typeof(SolarPlantPartsListProperties)) as SolarPlantPartsListProperties;
				PartsListCreator.GenerateList(
					plant.PlantProps, this, partsListProp);
			}
		}
	}
}
