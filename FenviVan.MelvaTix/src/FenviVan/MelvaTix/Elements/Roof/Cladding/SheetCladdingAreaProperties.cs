/*
 * Holds the properties of a sheet cladding area and adds no values of its own to
 * RoofSurfaceProperties. Copying, cloning and serialization go to the base class first and then to
 * CopyBaseValues, the copy step for this class, which is empty.
 */
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using System;
using System.Runtime.Serialization;

namespace FenviVan.MelvaTix.Elements.Roof.Cladding
{
    [Serializable]
    public class SheetCladdingAreaProperties : RoofSurfaceProperties, ICyDialogPageProvider
    {
        public SheetCladdingAreaProperties(Type baseObjectType, int subType)
            : base(baseObjectType, subType)
        {
        }

        public SheetCladdingAreaProperties(SheetCladdingAreaProperties source)
            : base(source)
        {
            // The base constructor has already copied the inherited values, and this class's own
            // values follow.
            CopyBaseValues(this, source);
        }

        protected SheetCladdingAreaProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /*******************************************************************/
        #region Methoden

        private static void CopyBaseValues(SheetCladdingAreaProperties destination, SheetCladdingAreaProperties source)
        {

        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null)
            {
                throw new BaseArgumentNullException("destination");
            }

            // Copying onto itself does nothing.
            if (destination == this)
                return;

            SheetCladdingAreaProperties otherProp = (SheetCladdingAreaProperties)destination;
            if (otherProp == null)
            {
                throw new BaseArgumentException("Parameter has not type 'SheetCladdingAreaProperties'.", "destination");
            }

            base.CopyValuesTo(destination);
            CopyBaseValues(otherProp, this);
        }

        /// <summary>
        /// Die Werte der Basisklasse und dieser Klasse werden kopiert 
        /// </summary>
        public override void CopyValuesFrom(CyDialogData source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }

            if (source == this)
                return;

            // A soft cast, so an argument of the wrong type reaches the BaseArgumentException
            // below.
            SheetCladdingAreaProperties otherProp = source as SheetCladdingAreaProperties;
            if (otherProp == null)
            {
                throw new BaseArgumentException("Parameter has not type 'SheetCladdingAreaProperties'.", "source");
            }

            // Inherited values are copied first, then this class's own through CopyBaseValues.
            base.CopyValuesFrom(source);
            CopyBaseValues(this, otherProp);
        }


        public override object Clone()
        {
            // Cloning goes through the copy constructor, so base values and this class's values
            // are both carried over.
            return new SheetCladdingAreaProperties(this);
        }

        #endregion
        /*************************************************************************/
        #region Serialisierung

        /// <summary>
        /// Serialization
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
