using System;

using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.PlanComposition
{
	/// <summary>
	/// The view manager of a plan sheet. The plug-in hands it the callback that creates the sheet's
	/// view map, and the one told when the sheet is frozen or unfrozen (static methods: a document keeps them).
	/// </summary>
	[Serializable]
	public class ViewManPlan : ViewManTopView
	{
		public delegate IViewMap ViewMapCreationCallback(IView view, ViewMan viewMan);

		public delegate void FrozenStateChangeCallback(ViewMan viewMan, bool toFrozen);

		public ViewManPlan(Document doc, Matrix4 viewTrans)
			: base(doc, viewTrans)
		{
		}

		public ViewMapCreationCallback ViewMapCreator { get; set; }

		public FrozenStateChangeCallback FrozenStateChange { get; set; }

		public override IViewMap CreateViewMap(IView view)
		{
			return ViewMapCreator != null ? ViewMapCreator(view, this) : base.CreateViewMap(view);
		}

		public override void Freeze()
		{
			base.Freeze();
			if (FrozenStateChange != null)
			{
				FrozenStateChange(this, true);
			}
		}

		public override void UnFreeze()
		{
			base.UnFreeze();
			if (FrozenStateChange != null)
			{
				FrozenStateChange(this, false);
			}
		}

		/// <summary>Shows only the sheet's own foil: every other foil of the document is left out.</summary>
		public void InitializeVisibilities()
		{
			ViewVisibilities.SetNoFoilsVisible(Document);
		}
	}
}
