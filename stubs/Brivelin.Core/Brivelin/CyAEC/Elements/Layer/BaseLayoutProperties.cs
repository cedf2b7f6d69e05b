// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using Brivelin.CyGUI.Base;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Layer
{
	/// <summary>The layout of an element: its layers, their sum is the layout's thickness.</summary>
	public class BaseLayoutProperties : AECProperties
	{
		public BaseLayoutProperties()
		{
		}

		public BaseLayoutProperties(Type objectType, int objectSubType, bool readDefaults) : base(objectType, objectSubType)
		{
			BaseObjectSubType = objectSubType;
		}

		public virtual dynamic BaseObjectSubType { get; set; }

		/// <summary>The layers, outside first.</summary>
		public virtual List<BaseLayer> Layers { get; } = new List<BaseLayer>();

		private double thickness = 0.24;

		/// <summary>The sum of the layers' widths; without layers, the thickness set.</summary>
		public virtual double Thickness
		{
			get
			{
				if (Layers.Count == 0)
					return thickness;
				double sum = 0.0;
				foreach (BaseLayer layer in Layers)
					sum += layer.Width;
				return sum;
			}
			set { thickness = value; }
		}

		/// <summary>Reads the stored defaults (the stand-in keeps the values it has).</summary>
		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			return false;
		}

		public event EventHandler ThicknessChanged;

		public virtual dynamic AdjustLayout(params object[] args)
		{
		    return null;
		}

		public virtual dynamic BaseObjectType { get; set; }

		public virtual dynamic UpdateLayoutChanges(params object[] args)
		{
		    return null;
		}

		public virtual dynamic InsertLayerFromIndex(params object[] args)
		{
		    return null;
		}

		public virtual dynamic SwapLayer(params object[] args)
		{
		    return null;
		}

		public virtual dynamic RemoveLayer(params object[] args)
		{
		    return null;
		}

		public virtual dynamic Changed { get; set; }
	}
}
