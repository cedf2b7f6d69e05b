namespace NineRays.Decompiler
{
    using System;

    /// <summary>
    /// Dummy class for decompilation support.
    /// </summary>
    internal class NotDecompile : Attribute
    {

    }
}
