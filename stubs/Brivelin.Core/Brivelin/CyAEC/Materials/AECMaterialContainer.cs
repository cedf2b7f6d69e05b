// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Brivelin.CyUtil;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>The materials the user kept (dialog defaults ...), in a file of the user's folder.</summary>
	public class AECMaterialContainer
	{
		private List<AECMaterialContainerElement> elements;

		/// <summary>The file the materials are kept in.</summary>
		public static string FileName
		{
			get { return Path.Combine(GlobalConfig.UserDataPath, "UserMaterials.dat"); }
		}

		private List<AECMaterialContainerElement> Elements
		{
			get
			{
				if (elements == null)
				{
					elements = new List<AECMaterialContainerElement>();
					if (File.Exists(FileName))
					{
						using (FileStream stream = File.OpenRead(FileName))
							elements = (List<AECMaterialContainerElement>)new BinaryFormatter().Deserialize(stream);
					}
				}
				return elements;
			}
		}

		/// <summary>The material kept under the key and indices, or null.</summary>
		public AECMaterial this[string key, int index, int subIndex]
		{
			get
			{
				AECMaterialContainerElement element = Elements.Find(e => e.Key == key && e.Index == index && e.SubIndex == subIndex);
				return element == null ? null : element.Material;
			}
		}

		/// <summary>Keeps the element's material, in place of one kept under the same key and indices.</summary>
		public void Add(AECMaterialContainerElement element)
		{
			Elements.RemoveAll(e => e.Key == element.Key && e.Index == element.Index && e.SubIndex == element.SubIndex);
			Elements.Add(element);
		}

		/// <summary>Writes the materials to the file.</summary>
		public void Write()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FileName));
			using (FileStream stream = File.Create(FileName))
				new BinaryFormatter().Serialize(stream, Elements);
		}
	}
}
