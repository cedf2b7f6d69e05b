using System;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.SolarPlants.Plants {
	/// <summary>
	/// A clamp of a mounting system (end or middle clamp that holds the modules on the rails), for
	/// the modules whose name holds its module type (any module where it has none).
	/// </summary>
	[Serializable]
	public class MountingClampItem : MountingSystemItem {
		public MountingClampItem(string identifier)
			: base(identifier) {
		}

		public MountingClampItem(MountingClampItem source)
			: base(source) {
			ModuleType = source.ModuleType;
		}

		protected MountingClampItem(SerializationInfo info, StreamingContext context)
			: base(info, context) {
			ModuleType = info.GetString("moduleType");
		}

		public string ModuleType { get; set; } = string.Empty;

		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("moduleType", ModuleType);
		}

		public override object Clone() {
			return new MountingClampItem(this);
		}
	}
}
