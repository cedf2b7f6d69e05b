// Stand-in for the program's missing core framework.
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	[Serializable]
	public class AECProperties : BaseProperties
	{
		public AECProperties()
		{
		}

		public AECProperties(Type type, int int32)
			: base(type, int32)
		{
		}

		public AECProperties(AECProperties properties) : base(properties)
		{
		}

		/// <summary>Asks the plug-ins for their pages of these properties (<see cref="BaseProperties.AddingDialogPages"/>).</summary>
		public virtual void FireAddingDialogPages(AddDialogPagesEventArgs eventArgs)
		{
			AddDialogPages(eventArgs);
		}

		/// <summary>Tells that the pages were added: no plug-in listens for it, so there is no one to tell.</summary>
		public virtual void FireAddedDialogPages(AddDialogPagesEventArgs eventArgs)
		{
		}

		/// <summary>
		/// Properties of the same type take the values that make them (the fields a copy carries):
		/// an element's edited copy is written back so. What is not serialized and the handlers
		/// subscribed stay the target's.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			if (destination == this || destination == null || destination.GetType() != GetType())
				return;
			for (Type type = GetType(); type != typeof(BaseProperties); type = type.BaseType)
				foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					if (!field.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(field.FieldType))
						field.SetValue(destination, field.GetValue(this));
		}

		public virtual new Brivelin.CyAEC.Materials.AECMaterialList Materials { get; set; } = new Brivelin.CyAEC.Materials.AECMaterialList();

		public AECProperties(SerializationInfo info, StreamingContext context)
		{
		}

		/// <summary>The texture placements of the materials, one per material.</summary>
		public virtual Brivelin.CyMath.Collections.Transform3DList TextureTransformList { get; set; } = new Brivelin.CyMath.Collections.Transform3DList();
	}
}
