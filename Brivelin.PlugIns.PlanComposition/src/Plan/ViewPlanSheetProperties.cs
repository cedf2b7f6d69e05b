/*
 * Holds the paper size of a plan sheet as a serializable property set. The copy constructor, Clone
 * and CopyValuesTo each carry sheetSize across. GetObjectData writes it under the key SheetSize
 * and the serialization constructor reads it back, so a new field has to be added in all of these
 * places.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.PlanComposition.Plan
{
	/// <summary>The sheet of a plan: its paper size in metres (A3 landscape unless set).</summary>
	[Serializable]
	public class ViewPlanSheetProperties : BaseProperties
	{
		private SizeF sheetSize = new SizeF(0.42f, 0.297f);

		public ViewPlanSheetProperties()
			: base(typeof(BViewPlan))
		{
		}

		public ViewPlanSheetProperties(ViewPlanSheetProperties source)
			: base(source)
		{
			sheetSize = source.sheetSize;
		}

		protected ViewPlanSheetProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			sheetSize = (SizeF)info.GetValue("SheetSize", typeof(SizeF));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("SheetSize", sheetSize);
		}

		public SizeF SheetSize
		{
			get { return sheetSize; }
			set { sheetSize = value; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			// A destination of any other type is left unchanged.
			ViewPlanSheetProperties target = destination as ViewPlanSheetProperties;
			if (target != null)
			{
				target.sheetSize = sheetSize;
			}
		}

		public override object Clone()
		{
			return new ViewPlanSheetProperties(this);
		}
	}
}
