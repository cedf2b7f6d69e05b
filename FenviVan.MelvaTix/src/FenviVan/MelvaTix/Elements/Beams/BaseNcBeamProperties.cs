using System; 
using System.Runtime.Serialization;

using Brivelin.CyGUI.Base;
using Brivelin.CyCore;

using Brivelin.CyNcStruct;

using Brivelin.CyUtil;

namespace FenviVan.MelvaTix.Elements.Beams {

	/// <summary>
	/// Base properties of NC beams; copy and dialog handling go to the base class and the CopyBeamValues
	/// helpers.
	/// </summary>
	[Serializable]
	public class BaseNcBeamProperties : AECNcNodeElementProperties, IBarNcBaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider {
        

		#region constructors
				
        public BaseNcBeamProperties(Type baseObjectType, eNcBeamTypes subType, bool createDefaultMaterials) : 
            base(baseObjectType, (int)subType, createDefaultMaterials) {
        }

		/// <summary>The copy constructor</summary>
        public BaseNcBeamProperties(BaseNcBeamProperties source)
            : base(source) {
            Length = source.Length;
        }

        public BaseNcBeamProperties(BaseNcBeamProperties source, NcNode ncNode)
            : base(source, ncNode) {
            Length = source.Length;
        }
		#endregion

		/// <summary>The beam's length along its axis.</summary>
		public virtual double Length { get; set; }

		#region private methods
		private static void CopyBeamValues(BaseNcBeamProperties destination, BaseNcBeamProperties source, bool b) {
		}

		private static void CopyBeamValues(BaseNcBeamProperties destination, BaseNcBeamProperties source) {
		}
		#endregion

		#region serialization
		protected BaseNcBeamProperties(SerializationInfo info, StreamingContext context)
			: base(info, context) {
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
		}

		#endregion

		/// <summary>The Clone method - Create an deep copy of this properties instance </summary>
		public override object Clone() {
			return new BaseNcBeamProperties(this);
		}

		/// <summary>The CopyValuesTo method - Creates a deep copy of this dialog data to another dialog data object.</summary>
		/// <param name="destination">To copy destination data to</param>
		public override void CopyValuesTo(CyDialogData destination) {
			if (destination == null)
				throw new BaseArgumentNullException("destination");

			// Copying onto itself is a no-op; the type check makes sure CopyBeamValues receives a
			// BaseNcBeamProperties.
			if (destination == this)
				return;

			BaseNcBeamProperties tmpDestination = destination as BaseNcBeamProperties;

			if (tmpDestination == null)
				throw new BaseArgumentException("Parameter has not type 'BaseNcBeamProperties'.", "destination");

			// Base values are copied first, then the beam-specific values through CopyBeamValues.
			base.CopyValuesTo(destination);

			CopyBeamValues(tmpDestination, this);
		}

		/// <summary>The CopyValuesFrom method - Copy values from other dialog data to this one</summary>
		/// <param name="source">The data to copy from</param>
		public override void CopyValuesFrom(CyDialogData source) {
			if (source == null)
				throw new BaseArgumentNullException("source");

			if (source == this)
				return;

			BaseNcBeamProperties tmpSource = source as BaseNcBeamProperties;

			if (tmpSource == null)
				throw new BaseArgumentException("Parameter has not type 'BaseNcBeamProperties'.", "source");

			// Same order as CopyValuesTo, with the roles of source and destination swapped.
			base.CopyValuesFrom(source);

			CopyBeamValues(this, tmpSource);
		}

	

		/// <summary>AddDialogPages is the dialog page provider entry method</summary>
		/// <param name="args"></param>
		/// <returns>true on success, otherwise false</returns>
		public bool AddDialogPages(CyDialogPageArgs args) {
			AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);

			// Listeners may add pages between the adding and added events; the method always
			// reports success.
			this.FireAddingDialogPages(eventArgs);

			FireAddedDialogPages(eventArgs);
			return true;
		}

	}
}
