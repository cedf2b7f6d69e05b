/*
 * Declares an empty internal attribute that marks code by its presence alone.
 */
namespace NineRays.Decompiler
{
	using System;
	/// <summary>
	/// Without AttributeUsage, the default targets and single-use rule apply.
	/// </summary>
	internal class NotDecompile : Attribute
	{
	}
}
