/*
 * Declares an empty internal attribute with no members of its own.
 */
namespace NineRays.Decompiler
{
    using System;

    internal class NotDecompile : Attribute
    {
    }
}
