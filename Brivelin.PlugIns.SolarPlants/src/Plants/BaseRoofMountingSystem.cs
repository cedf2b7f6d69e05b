/*
 * Describes a roof mounting system as a serializable record keyed by an identifier. It holds a
 * name, a load, a pitch range, roof, cladding and attachment type values, and three item lists for
 * anchors, single profiles and connectors. The list fields are readonly and created in every
 * constructor; copying refills them in place and assigns the scalar fields. Both public copy
 * methods route into the private CopyValuesTo and skip objects whose identifier differs.
 * GetObjectData writes named entries that the protected constructor reads back in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Brivelin.CyGUI;
using Brivelin.CyGUI.CyForms;
using Brivelin.CyGUI.Commands;
using Brivelin.CyGUI.Controls;
using Brivelin.CyUtil.FilePath;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Collections;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Serialization;
using Brivelin.CyUtil.Delegates;
using Brivelin.CyUtil.Enumerations;
using Brivelin.CyVisu;
using Brivelin.CyMath;
using Brivelin.PlugIns;
using Brivelin.PlugIns.SolarPlants;
using Brivelin.PlugIns.SolarPlants.Resources;

using Brivelin.CyGUI.Tools.BaseTool;

namespace Brivelin.PlugIns.SolarPlants.Plants {
	[Serializable]
	[ClassVersion(2)]
	public class BaseRoofMountingSystem : UniqueObject<string>, ICopyable<BaseRoofMountingSystem> {
		private const int s_classVersion = 2;
		private string m_name;
		private double m_load;
		private double m_minPitch;
		private double m_maxPitch;
		private readonly BaseList<MountingSystemItem> m_anchors;
		private AttachementType m_attachementType;
		private RoofCladdingType m_claddingtypes;
		private RoofType m_rooftypes;
		private readonly BaseList<MountingProfileItem> m_singleProfiles;
		private readonly BaseList<MountingSystemItem> m_connectors;

		/// <summary>
		/// Creates empty lists and sets attachment to OnRoof; the name stays null and the numeric
		/// fields stay zero.
		/// </summary>
		public BaseRoofMountingSystem(string identifier)
			: base(identifier) {

			m_singleProfiles = new BaseList<MountingProfileItem>();
			m_connectors = new BaseList<MountingSystemItem>();
			m_attachementType = AttachementType.OnRoof;
			m_anchors = new BaseList<MountingSystemItem>();
		}

		/// <summary>
		/// The lists are first created from the source's lists with Copy, then the private copy
		/// refills them and sets every scalar field from the source.
		/// </summary>
		public BaseRoofMountingSystem(BaseRoofMountingSystem source)
			: base(source) {

			m_connectors = (BaseList<MountingSystemItem>)source.m_connectors.Copy();
			m_singleProfiles = (BaseList<MountingProfileItem>)source.m_singleProfiles.Copy();
			m_anchors = (BaseList<MountingSystemItem>)source.Anchors.Copy();
			source.CopyValuesTo(this, true);
		}

		/// <summary>
		/// Any missing entry stops reading at that point and is only logged, so later fields stay
		/// at their defaults, and a list that was not read is created empty.
		/// </summary>
		protected BaseRoofMountingSystem(SerializationInfo info, StreamingContext context)
			: base(info, context) {

			// Key order matters here: a stream without "minPitch" leaves both pitches at zero and
			// the profile and connector lists empty, even if those keys are present.
			try {
				m_name = info.GetString("name");
				m_load = info.GetDouble("load");
				m_anchors = (BaseList<MountingSystemItem>)info.GetValue("anchors", typeof(BaseList<MountingSystemItem>));
				m_attachementType = (AttachementType)info.GetInt32("allowedAttachementType");
				m_rooftypes = (RoofType)info.GetInt32("allowedRoofType");
				m_claddingtypes = (RoofCladdingType)info.GetInt32("allowedCladdingType");
				m_minPitch = info.GetDouble("minPitch");
				m_maxPitch = info.GetDouble("maxPitch");
				m_singleProfiles = (BaseList<MountingProfileItem>)info.GetValue("singleProfiles", typeof(BaseList<MountingProfileItem>));
				m_connectors = (BaseList<MountingSystemItem>)info.GetValue("Connectors", typeof(BaseList<MountingSystemItem>));
			} catch (Exception ex) {
				Logging.Log(this, ex);
			}
			// These run after the catch, so they also cover a key that was present but stored a
			// null list.
			m_anchors = m_anchors ?? new BaseList<MountingSystemItem>();
			m_singleProfiles = m_singleProfiles ?? new BaseList<MountingProfileItem>();
			m_connectors = m_connectors ?? new BaseList<MountingSystemItem>();
		}

		public override object Clone() {
			return new BaseRoofMountingSystem(this);
		}

		/// <summary>
		/// Key names must match those read in the deserializing constructor, including the
		/// capitalised "Connectors"; enum fields are stored as int.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("name", m_name);
			info.AddValue("load", m_load);
			info.AddValue("allowedAttachementType", (int)m_attachementType);
			info.AddValue("allowedCladdingType", (int)m_claddingtypes);
			info.AddValue("allowedRoofType", (int)m_rooftypes);
			info.AddValue("roofTypes", RoofTypes);
			info.AddValue("minPitch", MinPitch);
			info.AddValue("maxPitch", MaxPitch);
			info.AddValue("anchors", Anchors);
			info.AddValue("singleProfiles", m_singleProfiles);
			info.AddValue("Connectors", m_connectors);
		}

		/// <summary>
		/// Returns without error when the destination has a different Identifier, so only objects
		/// with the same identifier take over values.
		/// </summary>
		public virtual void CopyValuesTo(BaseRoofMountingSystem destination) {
			if (destination == null) {
				throw new BaseArgumentNullException("destination");
			}

			if (destination == this) {
				return;
			}

			if (!destination.Identifier.Equals(this.Identifier)) {
				return;
			}

			this.CopyValuesTo(destination, false);
		}

		/// <summary>
		/// Delegates to the source's CopyValuesTo, so a source with another identifier leaves this
		/// object unchanged.
		/// </summary>
		public virtual void CopyValuesFrom(BaseRoofMountingSystem source) {
			if (source == null) {
				throw new BaseArgumentNullException("source");
			}

			if (source == this) {
				return;
			}

			source.CopyValuesTo(this);
		}
		public string Name {
			get {
				return m_name;
			}
			set {
				m_name = value;
			}
		}

		public double Load {
			get {
				return m_load;
			}
			set {
				m_load = value;
			}
		}

		public AttachementType AttachementType {
			get {
				return m_attachementType;
			}
			set {
				m_attachementType = value;
			}
		}

		public RoofType RoofTypes {
			get {
				return m_rooftypes;
			}
			set {
				m_rooftypes = value;
			}
		}

		public RoofCladdingType CladdingTypes {
			get {
				return m_claddingtypes;
			}
			set {
				m_claddingtypes = value;
			}
		}

		public double MinPitch {
			get {
				return m_minPitch;
			}
			set {
				m_minPitch = value;
			}
		}

		public double MaxPitch {
			get {
				return m_maxPitch;
			}
			set {
				m_maxPitch = value;
			}
		}

		public BaseList<MountingSystemItem> Anchors {
			get {
				return m_anchors;
			}
		}

		public List<MountingProfileItem> SingleProfiles {
			get {
				return m_singleProfiles;
			}
		}

		public BaseList<MountingSystemItem> Connectors {
			get {
				return m_connectors;
			}
		}

		/// <summary>
		/// Returns the first non-null anchor whose Identifier equals itemIdentifier with ordinal
		/// string equality. If none matches it falls back to the first list entry, which may itself
		/// be null; an empty list gives null. For example, anchors [A, B] and the identifier "C"
		/// return A.
		/// </summary>
		public MountingSystemItem GetAnchorItem(string itemIdentifier) {
			MountingSystemItem result = null;
			foreach (MountingSystemItem item in this.Anchors) {
				if (item == null) {
					continue;
				}

				if (item.Identifier == itemIdentifier) {
					result = item;
					break;
				}
			}

			if (result == null) {
				if (this.Anchors.Count > 0) {
					result = this.Anchors[0];
				}
			}

			return result;
		}

		/// <summary>
		/// A null destination is ignored here, unlike in the public overload. The lists are filled
		/// through CopyValuesFrom on the destination's own readonly list objects.
		/// </summary>
		private void CopyValuesTo(BaseRoofMountingSystem destination, bool deep) {
			if (destination == null) {
				return;
			}
			destination.m_singleProfiles.CopyValuesFrom(this.m_singleProfiles);
			destination.m_connectors.CopyValuesFrom(this.m_connectors);
			destination.m_name = m_name;
			destination.m_load = m_load;
			destination.MaxPitch = this.MaxPitch;
			destination.MinPitch = this.MinPitch;
			destination.m_claddingtypes = m_claddingtypes;
			destination.m_rooftypes = this.m_rooftypes;
			destination.m_attachementType = this.m_attachementType;
			destination.Anchors.CopyValuesFrom(this.Anchors);
		}

		/// <summary>
		/// A null name formats as an empty string.
		/// </summary>
		public override string ToString() {
			return string.Format("{0}", this.m_name);
		}

		/// <summary>
		/// Equal when identifiers match and names match ignoring case under the current culture;
		/// for example, "Rail" and "RAIL" with the same identifier are equal.
		/// </summary>
		public override bool Equals(object obj) {
			if (obj == null) {
				return false;
			}

			BaseRoofMountingSystem other = obj as BaseRoofMountingSystem;

			if (object.ReferenceEquals(other, null)) {
				return false;
			}

			return Identifier == other.Identifier && String.Compare(m_name, other.m_name, true) == 0;
		}

		/// <summary>
		/// Uses the same parts and the same case-insensitive current-culture comparison as Equals,
		/// so equal objects hash alike; a null name adds 0.
		/// </summary>
		public override int GetHashCode() {
			return Identifier.GetHashCode() ^ (m_name != null ? StringComparer.CurrentCultureIgnoreCase.GetHashCode(m_name) : 0);
		}
	}
}
