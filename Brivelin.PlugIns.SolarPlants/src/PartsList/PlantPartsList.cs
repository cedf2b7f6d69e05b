using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore.Export;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyCore;
using Brivelin.CyAEC.Export;

namespace Brivelin.PlugIns.SolarPlants.PartsList
{
    /// <summary>
    /// List for plants   -> normaly one plant with one partslist, but in case of oversized m mr  present  more mr list for one plant
    /// </summary>
    [Serializable, ClassVersion(6)]
    public class PlantPartsList : BasePartsList
    {

        /// <summary>
        /// Must match the value given in ClassVersion.
        /// </summary>
        private const int Version = 6;

        public PlantPartsList()
        {
        }

        public PlantPartsList(PlantPartsList source)
            : base(source)
        {
            source.CopybasicPropsTo(this);

        }

        /// <summary>
        /// Nothing is read here; the base constructor taking serialization data restores
        /// the values written by the base GetObjectData.
        /// </summary>
        protected PlantPartsList(SerializationInfo  info, StreamingContext context)
            : base(info, context)
        {
        }
        public override void GetObjectData(SerializationInfo  info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #region IValueCopyable interface


        public override void CopyValuesTo(BasePartsList destination)
        {
            if (destination == null)
            {
                throw new BaseArgumentNullException("destination");
            }

            // Copying onto itself does nothing.
            if (destination == (object)this)
            {
                return;
            }

            // If destination is not a PlantPartsList, null is passed on.
            this.CopybasicPropsTo(destination as PlantPartsList);

        }

        private void CopybasicPropsTo(PlantPartsList destination)
        {
        }

        #endregion IValueCopyable interface

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            return new PlantPartsList(this);
        }


    }
}
