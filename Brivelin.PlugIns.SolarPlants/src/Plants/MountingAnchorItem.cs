/*
 * Extends a mounting system item with anchor data: the allowed mounting directions, which default
 * to both vertical and horizontal, and a maximum distance. Copying and cloning handle these two
 * fields in CopyAnchorValuesTo and leave the rest to the base class. Copies between an anchor and
 * a non-anchor item are ignored. Serialization writes both fields by name and reads each back only
 * when it is present.
 */
using System;
using System.Drawing.Drawing2D;

using Brivelin.CyGUI;
using Brivelin.CyGUI.CyForms;
using Brivelin.CyGUI.Tools.BaseTool;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Collections;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Serialization;
using Brivelin.CyUtil.Enumerations;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Brivelin.CyGUI.Controls;

using Brivelin.CyGUI.Commands;

namespace Brivelin.PlugIns.SolarPlants.Plants {
	[Serializable]
	[ClassVersion(5)]
	public class MountingAnchorItem : MountingSystemItem {
		private const int s_classVersion = 5;
		private MountingDirection m_mountingDirections;
		private double m_maxDistance;
		public MountingAnchorItem(string identifier)
			: base(identifier) {

			m_mountingDirections = MountingDirection.Vertical | MountingDirection.Horizontal;
		}

		/// <summary>
		/// The base constructor copies the inherited values; only the two anchor fields are copied
		/// here.
		/// </summary>
		public MountingAnchorItem(MountingAnchorItem source)
			: base(source) {
			source.CopyAnchorValuesTo(this);
		}

		protected MountingAnchorItem(SerializationInfo info, StreamingContext context)
			: base(info, context) {

			// The version checked here is that of the current class, so each field is also read
			// only when it is present in the stream; older data keeps the defaults below.
			int serialVersion = Util.GetCurrentClassVersion(this.GetType().FullName);

			m_mountingDirections = MountingDirection.Vertical | MountingDirection.Horizontal;

			try {
				if (serialVersion > 1 && HasEntry(info, "mountingDirections")) {
					m_mountingDirections = (MountingDirection)info.GetInt32("mountingDirections");
				}

				// maxDistance is read only when it is stored; for older data it stays
				// zero.
				if (serialVersion > 4 && HasEntry(info, "maxDistance")) {
					m_maxDistance = info.GetDouble("maxDistance");
				}
			} catch (Exception ex) {
				// Only the message is logged; any field not yet read keeps its default.
				Logging.Log(this, ex.Message);
			}
		}

		public double MaxDistance {
			get {
				return m_maxDistance;
			}
			set {
				m_maxDistance = value;
			}
		}

		/// <summary>
		/// A destination that is not a MountingAnchorItem is left unchanged, including its
		/// inherited values.
		/// </summary>
		public override void CopyValuesTo(MountingSystemItem destination) {
			if (destination == null) {
				throw new BaseArgumentNullException("destination");
			}

			if (destination == this) {
				return;
			}

			MountingAnchorItem target = destination as MountingAnchorItem;

			if (target == null) {
				return;
			}

			CopyAnchorValuesTo(target);
			base.CopyValuesTo(target);
		}

		/// <summary>
		/// A source that is not an anchor is ignored; otherwise the copy runs through the source's
		/// CopyValuesTo.
		/// </summary>
		public override void CopyValuesFrom(MountingSystemItem source) {
			if (source == null) {
				throw new BaseArgumentNullException("source");
			}

			if (source == this) {
				return;
			}

			MountingAnchorItem variableSource = source as MountingAnchorItem;

			if (variableSource == null) {
				return;
			}
			variableSource.CopyValuesTo(this);
		}

		public override object Clone() {
			return new MountingAnchorItem(this);
		}

		/// <summary>
		/// Scans all entries with a case-sensitive name match, so the constructor can skip keys
		/// that GetInt32 or GetDouble would reject with an exception.
		/// </summary>
		private static bool HasEntry(SerializationInfo info, string name) {
			foreach (SerializationEntry entry in info) {
				if (entry.Name == name) {
					return true;
				}
			}
			return false;
		}

		private void CopyAnchorValuesTo(MountingAnchorItem destination) {
			destination.m_mountingDirections = m_mountingDirections;
			destination.m_maxDistance = m_maxDistance;
		}

		/// <summary>
		/// Both keys are always written, so data from this class passes the HasEntry checks when
		/// read back.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("mountingDirections", m_mountingDirections);
			info.AddValue("maxDistance", m_maxDistance);
		}
	}
}
