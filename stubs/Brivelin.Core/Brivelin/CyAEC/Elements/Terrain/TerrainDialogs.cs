// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties dialog of a terrain object: the pages the plug-ins add for its first properties.</summary>
    internal static class TerrainDialogs
    {
        internal static DialogResult ShowPages(BaseObject element)
        {
            BaseProperties own = element.Properties[0];
            var copy = (BaseProperties)own.Clone();
            copy.Parent = element;
            DialogResult result = PropertiesDialog.ShowPages(CyCore.Application.MDIParent as IWin32Window, copy, element.GetType().Name);
            if (result == DialogResult.OK)
                element.ApplyData(new System.Collections.ArrayList { copy });
            return result;
        }

        /// <summary>Takes the values of the registered properties of the same type, where there are.</summary>
        internal static bool ReadRegistered(BaseProperties props)
        {
            BaseProperties registered = CyCore.Application.BaseProps.FindBaseProperties(props.ObjectType, 0);
            if (registered == null || registered == props || registered.GetType() != props.GetType())
                return false;
            registered.CopyValuesTo(props);
            return true;
        }

        /// <summary>Gives the registered properties of the same type these values, where there are such.</summary>
        internal static bool WriteRegistered(BaseProperties props)
        {
            BaseProperties registered = CyCore.Application.BaseProps.FindBaseProperties(props.ObjectType, 0);
            if (registered == null || registered == props || registered.GetType() != props.GetType())
                return false;
            props.CopyValuesTo(registered);
            return true;
        }
    }
}
