// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Quantities
{
    /// <summary>The formula of one piece of a dissected area.</summary>
    public class AreaResultEntityInfo
    {
        public AreaResultEntityInfo(string formula)
        {
            Formula = formula;
        }

        public string Formula { get; private set; }
    }
}
