// Stand-in for the program's missing core framework: the command framework (Brivelin.Plugins).
using Brivelin.CyCore;

namespace Brivelin.Plugins
{
    /// <summary>The command framework's application: command ids and the layer new elements go into.</summary>
    public static class App
    {
        /// <summary>The layer settings of the application.</summary>
        public class AppProps
        {
            public InsertLayerProps InsertLayer { get; } = new InsertLayerProps();
        }

        public class InsertLayerProps
        {
            /// <summary>The foil new elements go into: the active view's.</summary>
            public BFoil SelectedFoil
            {
                get { return Application.ActiveView != null ? Application.ActiveView.ActiveFoil : null; }
            }
        }

        public static AppProps Props { get; } = new AppProps();

        /// <summary>A command's number from its string id (the same id gives the same number).</summary>
        public static int StrIdToInt(string id)
        {
            int hash = 17;
            foreach (char c in id)
                hash = unchecked(hash * 31 + c);
            return hash;
        }
    }
}
