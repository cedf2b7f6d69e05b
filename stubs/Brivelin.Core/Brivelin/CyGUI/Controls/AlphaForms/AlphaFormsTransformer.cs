// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls.AlphaForms
{
	/// <summary>
	/// The panel that shapes a form by its background image and fades it in and out. Here the form
	/// is shown and hidden at once (no layered windows).
	/// </summary>
	public class AlphaFormsTransformer : Panel
	{
		/// <summary>Whether the form can be dragged by this panel.</summary>
		public bool CanDrag { get; set; }

		/// <summary>The milliseconds between drag updates.</summary>
		public uint DragSleep { get; set; }

		/// <summary>Gives the form the panel's look at that opacity (0 to 255).</summary>
		public void TransformForm(int opacity)
		{
			Form form = FindForm();
			if (form != null)
				form.Opacity = opacity / 255.0;
		}

		/// <summary>Shows or hides the form (closing it when asked, on a fade out).</summary>
		public void Fade(FadeType type, bool close, bool async, int milliseconds)
		{
			Form form = FindForm();
			if (form == null)
				return;
			form.Opacity = type == FadeType.In ? 1.0 : 0.0;
			if (type == FadeType.Out && close)
				form.Close();
		}
	}
}
