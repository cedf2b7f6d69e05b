// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements
{
    /// <summary>The properties of a foundation: its thickness and type.</summary>
    public class FoundationProperties
    {
        public double Thickness { get; set; }

        public Brivelin.CyAEC.Elements.Foundation.FoundationType FoundationType { get; set; }

        public string TypeName { get; set; }

        public string GetTypeName()
        {
            return TypeName;
        }
    }
}
