using System;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
	/// <summary>
	/// EventArgs type used for ConstructionChanged events
	/// </summary>
	public class ConstructionChangedEventArgs: EventArgs
	{

		#region Fields (2)

		private readonly ConstructionChangedFlags changeFlags;
		private readonly Construction construction;

		#endregion Fields 


		#region Constructors (2)

		/// <summary>
		/// Maps false to no flags, so every flag property of the event reads false.
		/// </summary>
		internal ConstructionChangedEventArgs(Construction construction, bool rebuildConstruction)
			: this(construction, rebuildConstruction ? ConstructionChangedFlags.RebuildConstruction : 0) 
		{
		}

		internal ConstructionChangedEventArgs(Construction construction, ConstructionChangedFlags changeFlags)
		{
			this.construction = construction;
			this.changeFlags = changeFlags;
		}

		#endregion Constructors 


		#region Properties (5)

		/// <summary>
		/// Construction which caused the event
		/// </summary>
		public Construction Construction
		{
			get { return construction; }
		}

		/// <summary>
		/// True, if rebuild construction needed (if contained elements will be recreated)
		/// </summary>
		public bool RebuildConstruction
		{
			// Each property tests one bit, so a combined value such as 5 (RebuildConstruction |
			// MaterialChanged) makes both of those properties true.
			get { return FlagSet.AllFlagsSet(changeFlags, ConstructionChangedFlags.RebuildConstruction); }
		}

		/// <summary>
		/// True, if number of materials in materialset changed
		/// </summary>
		public bool MaterialCountChanged
		{
			get { return FlagSet.AllFlagsSet(changeFlags, ConstructionChangedFlags.MaterialCountChanged); }
		}

		/// <summary>
		/// True, if materials changed
		/// </summary>
		public bool MaterialChanged
		{
			get { return FlagSet.AllFlagsSet(changeFlags, ConstructionChangedFlags.MaterialChanged); }
		}

		/// <summary>
		/// True, if texture of material transformed
		/// </summary>
		public bool TextureTransformed
		{
			get { return FlagSet.AllFlagsSet(changeFlags, ConstructionChangedFlags.TextureTransformed); }
		}

		#endregion Properties 


		#region Flags (1)

		/// <summary>
		/// Indicates the changes made to the construction
		/// </summary>
		[Flags]
		public enum ConstructionChangedFlags
		{
			/// <summary>
			/// Values are distinct powers of two so they can be combined with bitwise OR without
			/// overlapping.
			/// </summary>
			RebuildConstruction = 1,
			MaterialCountChanged = 2,
			MaterialChanged = 4,
			TextureTransformed = 8
		}

		#endregion Flags 


	}
}
