// Stand-in for the program's missing core framework: the command framework (Brivelin.Plugins) that some commands are written for.
using System;

namespace Brivelin.Plugins
{
    /// <summary>Marks a command class for the command framework's loader.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginAttribute : Attribute
    {
    }
}
