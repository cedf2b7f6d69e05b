using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// A page of lengths of terrain properties (one editor each) and, for terrain forms, the
	/// choice to insert the form as its height points. Each page of a form or of the terrain
	/// names its values.
	/// </summary>
	public abstract class TerrainValuesPage<T> : CyUserDialogPage where T : class
	{
		private readonly List<NumericEditor> editors = new List<NumericEditor>();
		private readonly List<Func<T, double>> getters = new List<Func<T, double>>();
		private readonly List<Action<T, double>> setters = new List<Action<T, double>>();
		private CheckBox chkHeightPoints;

		/// <summary>Adds a labelled length editor under the ones before it.</summary>
		protected void AddValue(string label, Func<T, double> get, Action<T, double> set)
		{
			int top = 12 + editors.Count * 28;
			Controls.Add(new Label { Text = label, Left = 12, Top = top + 3, Width = 120 });
			var editor = new NumericEditor { Name = "num" + label, Left = 140, Top = top, Width = 120, MinValue = -1000, MaxValue = 1000, ValueType = NumericValueType.Length };
			editor.ValueChanged += OnVisualParamChanged;
			Controls.Add(editor);
			editors.Add(editor);
			getters.Add(get);
			setters.Add(set);
		}

		/// <summary>Adds the choice between the form itself and its height points (forms only).</summary>
		protected void AddCombineMode()
		{
			chkHeightPoints = new CheckBox { Name = "chkHeightPoints", Text = ResourceHelper.GetString("strHeightPoints"), Left = 12, Top = 12 + editors.Count * 28, Width = 250 };
			Controls.Add(chkHeightPoints);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if (updatingDialogData)
				return UpdateDialogDataResult.NoChanges;
			T data = Data as T;
			if (data == null)
				return UpdateDialogDataResult.Failed;
			updatingDialogData = true;
			var shaper = data as BaseTerrainShaperProperties;
			for (int i = 0; i < editors.Count; i++)
			{
				if (!updateDialogData)
					editors[i].Value = getters[i](data);
				else
					setters[i](data, editors[i].Value);
			}
			if (shaper != null && chkHeightPoints != null)
			{
				if (!updateDialogData)
					chkHeightPoints.Checked = shaper.CombineMode == BTerrain.TerrainOp.HeightPoints;
				else
					shaper.CombineMode = chkHeightPoints.Checked ? BTerrain.TerrainOp.HeightPoints : BTerrain.TerrainOp.Shaper;
			}
			updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.Updated : UpdateDialogDataResult.Changed;
		}
	}
}
