// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements
{
	/// <summary>How an element tree is inserted into or taken out of a document.</summary>
	public class TreeArgs
	{
		/// <summary>The arguments that a plain insert or removal uses.</summary>
		public static TreeArgs defaultTreeArgs { get; } = new TreeArgs();
	}
}
