// Stand-in for the program's missing core framework.

namespace Brivelin.CyCore.Text
{
    /// <summary>How a label text follows the object it belongs to.</summary>
    [System.Serializable]
    public class ChildTextProperties
    {
        /// <summary>Whether the text places itself (else it stays where it was put).</summary>
        public bool AutoPlace { get; set; } = true;

        /// <summary>Whether the text writes itself from its object's values.</summary>
        public bool AutoText { get; set; } = true;
    }
}
