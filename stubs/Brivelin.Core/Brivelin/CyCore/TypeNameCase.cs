// Stand-in for the program's missing core framework.

namespace Brivelin.CyCore
{
    /// <summary>How a type name is written.</summary>
    public enum TypeNameCase
    {
        Sentence,
        Title
    }
}
