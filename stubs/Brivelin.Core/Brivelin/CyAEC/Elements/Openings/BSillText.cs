// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Text;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>The text of an opening's sill height; it belongs to the opening.</summary>
	[Serializable]
	public class BSillText : BaseObject
	{
		protected BSillText(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>A sill text of the opening (added to its children), in the text properties given.</summary>
		public BSillText(Document doc, BaseOpening opening, IView view, TextProperties textProps) : base(doc)
		{
			TextProps = textProps;
			if (opening != null)
				opening.BaseObjectList.Add(this);
		}

		public TextProperties TextProps { get; }

		public virtual Brivelin.CyCore.Text.ChildTextProperties ChildTextProps { get; set; } = new Brivelin.CyCore.Text.ChildTextProperties();

		/// <summary>Writes the sill height of its opening (the parapet height, in the length unit) into the text, where the text is made automatically.</summary>
		public virtual void RebuildText()
		{
			BaseOpening opening = Parent as BaseOpening;
			OpeningObjectProperties props = opening == null ? null : opening.OpeningObjectProps;
			if (!ChildTextProps.AutoText || props == null || TextProps == null)
				return;
			TextProps.Text = Brivelin.CyCore.Application.Settings.Unit.Units[(int)Brivelin.CyUtil.UnitType.Length].FormatValue(props.ParapetHeight, true);
		}
	}
}
