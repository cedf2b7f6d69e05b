// Stand-in for the program's missing core framework: the element tree of an AEC element (a roof's sections,
// creases, surfaces ...), holding the elements that an element of the tree names for its changes.
namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The tree an element belongs to, as far as its changes go: the element names (in its InitDelegates) which
	/// element keeps the undo entry, is updated, is rebuilt, hands the update data and hears of a transformation;
	/// where it names none, it is that element itself.
	/// </summary>
	public class AECElementTree
	{
		private TreeMutationReason reason = TreeMutationReason.Modified;

		public AECElementTree(AECElement element)
		{
			Element = element;
		}

		/// <summary>The element whose tree this is.</summary>
		public AECElement Element { get; }

		public AECElement SetUndoEntryDelegate { get; set; }

		public AECElement SetUpdateDelegates { get; set; }

		public AECElement SetRebuildDelegates { get; set; }

		public AECElement SetGetUpdateDataDelegate { get; set; }

		public AECElement SetTransformedTreeDelegate { get; set; }

		/// <summary>The element that is rebuilt for a change of the given reason (the element names it anew).</summary>
		public AECElement GetRebuildElement(TreeMutationReason mutationReason)
		{
			reason = mutationReason;
			SetUndoEntryDelegate = SetUpdateDelegates = SetRebuildDelegates = SetGetUpdateDataDelegate = SetTransformedTreeDelegate = null;
			Element.InitDelegates(mutationReason);
			return SetRebuildDelegates ?? Element;
		}

		/// <summary>
		/// Rebuilds the tree: the rebuild element (of the last GetRebuildElement) rebuilds itself with the element as
		/// the sender and the data given, else the data that the update-data element hands for the reason.
		/// </summary>
		public void RebuildTree(object data)
		{
			AECElement rebuild = SetRebuildDelegates ?? Element;
			object updateData = data ?? (SetGetUpdateDataDelegate ?? Element).GetUpdateData(reason);
			IAECTreeElement treeElement = rebuild as IAECTreeElement;
			if (treeElement != null)
				treeElement.RebuildTree(Element, updateData);
			else
				rebuild.RebuildTree(Element, updateData);
		}

		/// <summary>Takes the element, with its children, out of the document.</summary>
		public void RemoveTreeFromDocument(TreeArgs args)
		{
			Element.RemoveTreeFromDocument(args);
		}

		/// <summary>Puts the element, with its children, into the foil.</summary>
		public void InsertTreeToDocument(TreeArgs args, Brivelin.CyCore.BFoil foil)
		{
			Element.InsertTreeToDocument(args, foil, true);
		}
	}
}
