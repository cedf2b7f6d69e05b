// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Printing
{
    /// <summary>The document that the built-in printing prints the current foil with.</summary>
    public class PrintDocument : System.Drawing.Printing.PrintDocument
    {
    }
}
