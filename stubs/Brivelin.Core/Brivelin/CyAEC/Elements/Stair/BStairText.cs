// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Text;

namespace Brivelin.CyAEC.Elements.Stair
{
    /// <summary>The label of a stair in a view; it belongs to the stair.</summary>
    [Serializable]
    public class BStairText : BaseObject
    {
        protected BStairText(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public BStairText(Document document, BaseStair stair, IView view, TextProperties properties) : base(document)
        {
            Stair = stair;
            if (properties != null)
                objectProps.Add(properties);
            ViewGuid = view != null ? view.ViewGuid : Guid.Empty;
            stair.BaseObjectList.Add(this);
        }

        public BaseStair Stair { get; private set; }

        /// <summary>The view the label is shown in.</summary>
        public Guid ViewGuid { get; private set; }

        /// <summary>The label's text properties (among its properties).</summary>
        public TextProperties TextProps { get { return objectProps.GetTypedObject(typeof(TextProperties)) as TextProperties; } }

        public virtual Brivelin.CyCore.Text.ChildTextProperties ChildTextProps { get; set; } = new Brivelin.CyCore.Text.ChildTextProperties();
    }
}
