// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>The jamb wall and sill under a roof section's eaves.</summary>
	[System.Serializable]
	public class JampSillProperties
	{
		/// <summary>The distance of the jamb wall from the eaves line.</summary>
		public virtual double JambWallDistance { get; set; }

		/// <summary>The eaves height at the top of the cladding.</summary>
		public virtual double EavesHeightTopCladding { get; set; }

		/// <summary>Sets the eaves height at the top of the cladding and hands it back (the crease's new height).</summary>
		public virtual double SetEavesHeightTopCladding(double height)
		{
			EavesHeightTopCladding = height;
			return height;
		}
	}
}
