// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.IO;

namespace Brivelin.CyUtil.IO
{
	/// <summary>
	/// The loaders and writers registered for one file type.
	/// </summary>
	public class IORegister
	{
		private readonly List<ILoader> loaders = new List<ILoader>();
		private readonly List<IWriter> writers = new List<IWriter>();

		public List<ILoader> Loaders
		{
			get { return this.loaders; }
		}

		public List<IWriter> Writers
		{
			get { return this.writers; }
		}

		/// <summary>
		/// The first loader that reads files with the extension of the given file name, or null.
		/// </summary>
		public ILoader FindLoaderByExtension(string fileName)
		{
			string extension = Path.GetExtension(fileName ?? string.Empty);
			foreach (ILoader loader in this.loaders)
			{
				foreach (string loaderExtension in loader.Extensions)
				{
					if (string.Equals(loaderExtension, extension, StringComparison.OrdinalIgnoreCase))
						return loader;
				}
			}
			return null;
		}
	}
}
