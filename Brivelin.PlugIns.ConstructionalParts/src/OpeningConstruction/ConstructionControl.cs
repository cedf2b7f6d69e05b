using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.OpeningConstruction;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
	/// <summary>
	/// Shows a window construction in its sketch and lets the user pick its elements, infills and
	/// parameters; a change of the construction is reported by ConstructionChanged.
	/// </summary>
	public class ConstructionControl : UserControl
	{
		private readonly SketchConstruction sketch;
		private readonly List<ElementBase> elements = new List<ElementBase>();
		private WindowConstructionProperties properties;

		/// <summary>
		/// Constructor for ConstructionControl
		/// </summary>
		public ConstructionControl()
		{
			sketch = new SketchConstruction();
			sketch.Dock = DockStyle.Fill;
			Controls.Add(sketch);
		}

		/// <summary>
		/// Tag of the sketch items that are elements (frame, casements).
		/// </summary>
		public object AElement { get; } = "Element";

		/// <summary>
		/// Tag of the sketch items that are infills.
		/// </summary>
		public object AInfill { get; } = "Infill";

		/// <summary>
		/// Tag of the sketch items that are parameters.
		/// </summary>
		public object AParams { get; } = "Params";

		/// <summary>
		/// Raised when the construction changed.
		/// </summary>
		public event ConstructionChangedEventHandler ConstructionChanged;

		/// <summary>
		/// Index of the element among the elements the sketch shows (added on first request).
		/// </summary>
		public int GetElementIndex(ElementBase element)
		{
			int index = elements.IndexOf(element);
			if (index < 0)
			{
				elements.Add(element);
				index = elements.Count - 1;
			}
			return index;
		}

		/// <summary>
		/// Shows the construction of the properties.
		/// </summary>
		public void InitializeContent(WindowConstructionProperties props)
		{
			properties = props;
			elements.Clear();
			UpdateSketch(true);
		}

		/// <summary>
		/// Redraws the sketch; with rebuild the construction is reported as changed.
		/// </summary>
		public void UpdateSketch(bool rebuild)
		{
			sketch.Invalidate();
			if (rebuild && ConstructionChanged != null && properties != null)
				ConstructionChanged(this, new ConstructionChangedEventArgs(properties.Construction, true));
		}

		/// <summary>
		/// Selects the bars of the casement for editing.
		/// </summary>
		public void EditBars(int casementIndex)
		{
			SelectedCasementIndex = casementIndex;
		}

		/// <summary>
		/// The casement whose bars are edited.
		/// </summary>
		public int SelectedCasementIndex { get; private set; } = -1;
	}
}
