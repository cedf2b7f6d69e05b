// Stand-in for the program's missing core framework.
using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// A 2D view: a plain panel that holds the drawing objects handed to it (drawing them is the
	/// engine's part).
	/// </summary>
	public class View2DControl : UserControl, ISupportInitialize
	{
		private readonly V2DObjectList objects = new V2DObjectList();

		public V2DObjectList Objects
		{
			get { return this.objects; }
		}

		public void ClearView()
		{
			this.objects.Clear();
			this.Invalidate();
		}

		public void Add(V2DObjectCollList list, bool zoomAll)
		{
			if (list != null)
				this.objects.AddRange(list);
			this.Invalidate();
		}

		private int updateLocks;

		/// <summary>Raised once the control is shown the first time.</summary>
		public event System.EventHandler Loaded;

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			Loaded?.Invoke(this, e);
		}

		/// <summary>Shows all objects (the view's extent is the renderer's; the control is drawn anew).</summary>
		public void ZoomAll()
		{
			if (updateLocks == 0)
				this.Invalidate();
		}

		public void DisableUpdate()
		{
			updateLocks++;
		}

		/// <summary>Ends a DisableUpdate; the last one redraws the control when redraw is set.</summary>
		public void EnableUpdate(bool redraw)
		{
			if (updateLocks > 0 && --updateLocks == 0 && redraw)
				this.Invalidate();
		}

		public void BeginInit() { }

		public void EndInit() { }
	}
}
