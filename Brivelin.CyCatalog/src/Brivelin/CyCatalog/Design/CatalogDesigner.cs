using System.Collections;
using System.Windows.Forms.Design;

namespace Brivelin.CyCatalog.Design
{
    /// <summary>
    /// Custom designer for a catalog component.
    /// </summary>
    public class CatalogDesigner : ControlDesigner
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogDesigner"/> class.
        /// </summary>
        public CatalogDesigner()
        {
        }

        /// <summary>
        /// Allows a designer to filter the set of properties it will expose through the <see cref="T:System.ComponentModel.TypeDescriptor"/> object.
        /// </summary>
        /// <param name="properties">An <see cref="T:System.Collections.IDictionary"/>.
        /// </param>
        /// <exception cref="T:System.ArgumentNullException">The properties parameter is null.
        /// </exception>
        protected override void PreFilterProperties(IDictionary properties)
        {
            // Hidden from the property grid before the base filtering runs, so it is never offered
            // at design time.
            properties.Remove("InternalDragDrop");
            base.PreFilterProperties(properties);
        }
    }
}
