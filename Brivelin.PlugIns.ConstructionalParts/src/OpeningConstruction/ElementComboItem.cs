using System;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyGUI.Sketches;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
	/// <summary>
	/// Simple combobox item to store frame- or infill-elements
	/// </summary>
	public class ElementComboItem
	{

		#region Fields (2)

		private readonly ElementBase element;
		private readonly string text;

		#endregion Fields 


		#region Constructors (1)

		/// <summary>
		/// Creates the combobox item with an element
		/// </summary>
		/// <param name="element"></param>
		public ElementComboItem(ElementBase element)
		{
			this.element = element;
			// The text is fixed at construction; later changes to the element's type name do not
			// update the combobox text.
			text = element.GetTypeName();
		}

		#endregion Constructors 


		#region Properties (2)

		/// <summary>
		/// Returns the combobox text
		/// </summary>
		public string Text
		{
			get { return text; }
		}

		/// <summary>
		/// Returns the element
		/// </summary>
		public ElementBase Element
		{
			get { return element; }
		}

		#endregion Properties 


		#region Methods (3)

		/// <summary>
		/// Overridden; combobox item's text representation
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return text;
		}

		/// <summary>
		/// Overridden; compare two combobox items. Name and element must be equal
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if (obj == this)
			{
				return true;
			}

			if (obj == null)
			{
				return false;
			}

			ElementComboItem objAsElement = obj as ElementComboItem;
			if (objAsElement == null)
			{
				return false;
			}

			// Text compares case-insensitively but the element by reference; both must match.
			return String.Compare(text, objAsElement.text, true) == 0 &&
				   element == objAsElement.element;
		}

		/// <summary>
		/// Overridden; returns the combobox items hashcode
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Case-sensitive string hash alongside a case-insensitive Equals means items differing
			// only in letter case are equal but may hash differently.
			return text.GetHashCode() ^ element.GetHashCode();
		}

		#endregion Methods 
	}
}
