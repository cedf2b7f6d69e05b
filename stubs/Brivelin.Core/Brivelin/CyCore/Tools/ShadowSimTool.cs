// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Tools
{
    /// <summary>Simulates the shadows of a day; shading needs the CAD engine, so the tool only takes its points.</summary>
    public class ShadowSimTool : Tool
    {
        public ShadowSimTool(Document doc, IView view, BFoil foil) : base(doc, foil, null)
        {
        }

        /// <summary>True when the sun's data (date, place) are set.</summary>
        public bool HasValidData
        {
            get { return Application.VisuSettings != null && Application.VisuSettings.SunAndMoon != null; }
        }
    }
}
