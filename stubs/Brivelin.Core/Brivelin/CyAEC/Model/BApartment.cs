// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>An apartment of a building: a named group of rooms.</summary>
    [Serializable]
    public class BApartment : BaseObject
    {
        protected BApartment(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        private ApartmentProperties props;

        public BApartment(Document document, BBuilding building, ApartmentProperties props) : base(document)
        {
            Parent = building;
            this.props = props;
        }

        public ApartmentProperties Props
        {
            get { return props; }
        }

        public override string Name
        {
            get { return props.ObjectName; }
            set { props.ObjectName = value; }
        }

        /// <summary>The apartment's properties in their dialog.</summary>
        public override DialogResult ShowDialog(IWin32Window owner)
        {
            return props.ShowDialog(owner);
        }
    }
}
