using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

namespace Brivelin.PlugIns.PlanComposition.Plan
{
	/// <summary>The foil of a plan sheet: holds the plan children and the sheet's properties.</summary>
	[Serializable]
	public class BViewPlan : BView
	{
		public BViewPlan(IView view, Document doc, string name, WorkingPlane workingPlane, BasePropertiesCollList props)
			: base(view, doc, name, workingPlane)
		{
			if (props != null)
			{
				foreach (BaseProperties properties in props)
				{
					objectProps.Add(properties);
				}
			}
		}

		public BViewPlan(BViewPlan source)
			: base(source)
		{
		}

		protected BViewPlan(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public ViewPlanSheetProperties ViewSheetProps
		{
			get { return objectProps.GetTypedObject(typeof(ViewPlanSheetProperties)) as ViewPlanSheetProperties; }
		}

		public override object Clone()
		{
			BViewPlan result = new BViewPlan(this);
			result.objectGuid = Guid.NewGuid();
			return result;
		}

		/// <summary>The sheet's window was closed: the foil no longer has a view.</summary>
		public void OnClosedSourceViewFoil()
		{
			view = null;
		}
	}
}
