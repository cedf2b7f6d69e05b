/*
 * An empty internal attribute that only marks code and holds no data.
 */
namespace NineRays.Obfuscator
{
	using System;
	internal class NotObfuscateAttribute : Attribute
	{
	}
}
