/*
 * Places circular supports with one click. The constructor picks circular support properties, sets
 * their height, and then builds the preview support shown under the cursor.
 */
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Support;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;

using Brivelin.CyMath.Geo3D;

using Brivelin.CyUtil;
using Brivelin.CyUtil.GUI;
using Brivelin.CyUtil.Windows.Forms;


namespace Brivelin.PlugIns.ConstructionalParts
{
	namespace Support
	{
		public class SupportEllipticalToolOnePoint : SupportToolOnePoint
		{
			/// <summary>
			/// Constructor.
			/// </summary>
	        public SupportEllipticalToolOnePoint (Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
				: base (doc, foil, undoText, cursor, exclusiveMode)
			{
				// Uses the application's stored circular support defaults when there are any,
				// otherwise new ones.
				props = Application.BaseProps.FindBaseProperties(typeof (BaseSupport), (int)SupportType.CIRCULAR_SUPPORT) as BaseSupportProperties;

	            if (props == null)
				    props = new BaseSupportProperties (SupportType.CIRCULAR_SUPPORT, true);

                // The height starts from the foil. CreateCursor has to come after this so that the
                // preview uses the final properties.
                props.Height = AECManager.GetHeightFromFoil (document, foil);
	            
	            // Create instance of the cursoring support
		        CreateCursor();
		    }
		}
	}
}
