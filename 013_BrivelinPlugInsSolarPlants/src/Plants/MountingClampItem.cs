using System;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.SolarPlants.Plants {
	/// <summary>
	/// A clamp of a mounting system (end or middle clamp that holds the modules on the rails).
	/// </summary>
	[Serializable]
	public class MountingClampItem : MountingSystemItem {
		public MountingClampItem(string identifier)
			: base(identifier) {
		}

		public MountingClampItem(MountingClampItem source)
			: base(source) {
		}

		protected MountingClampItem(SerializationInfo info, StreamingContext context)
			: base(info, context) {
		}

		public override object Clone() {
			return new MountingClampItem(this);
		}
	}
}
