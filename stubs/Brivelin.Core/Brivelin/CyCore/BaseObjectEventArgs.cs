// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>An object of the model was added, changed or deleted; Data carries a replacement where there is one.</summary>
    public class BaseObjectEventArgs : EventArgs
    {
        public BaseObjectEventArgs(IBaseObject sender, BaseObjectEventDescription description, object data)
        {
            Sender = sender;
            Description = description;
            Data = data;
        }

        public IBaseObject Sender { get; private set; }

        public BaseObjectEventDescription Description { get; private set; }

        public object Data { get; private set; }
    }
}
