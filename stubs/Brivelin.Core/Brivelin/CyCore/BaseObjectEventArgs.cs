// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System.Collections.Generic;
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

        /// <summary>Whether the change comes from another object that this one follows.</summary>
        public bool Reactive { get; set; }
    }
}
