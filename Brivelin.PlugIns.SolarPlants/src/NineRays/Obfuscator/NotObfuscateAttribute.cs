namespace NineRays.Obfuscator
{
    using System;

    /// <summary>
    /// Marks a member the obfuscator leaves as it is.
    /// </summary>
    internal class NotObfuscateAttribute : Attribute
    {

    }
}
