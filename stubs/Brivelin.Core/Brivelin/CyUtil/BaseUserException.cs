// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyUtil
{
    /// <summary>An error meant for the user: it carries the message to show.</summary>
    public class BaseUserException : BaseException
    {
        public BaseUserException(string localizedUserMessage) : base(localizedUserMessage)
        {
            LocalizedUserMessage = localizedUserMessage;
        }

        public string LocalizedUserMessage { get; }
    }
}
