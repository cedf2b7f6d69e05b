// Stand-in for the program's missing core framework.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace Brivelin.CyUtil.Configuration
{
	/// <summary>
	/// A configuration file: categories of typed options, read from and written to XML.
	/// </summary>
	public class CyConfig
	{
		private const string RootElement = "Configuration";
		private const string CategoryElement = "Category";
		private const string OptionElement = "Option";

		/// <summary>The separator of the folders of a path.</summary>
		public static readonly string DefaultPathSeparator = System.IO.Path.DirectorySeparatorChar.ToString();

		private CyConfigBase configuration;
		private string path;

		/// <summary>A new configuration with the given root, not yet bound to a file.</summary>
		public CyConfig(CyConfigBase configuration)
		{
			this.configuration = configuration;
			configuration.Owner = this;
		}

		/// <summary>The configuration of the file at <paramref name="path"/>; empty when the file does not exist.</summary>
		public CyConfig(string path)
		{
			this.path = path;
			configuration = new CyConfigBase(System.IO.Path.GetFileNameWithoutExtension(path));
			configuration.Owner = this;
			if (File.Exists(path))
			{
				Read();
			}
		}

		public string Path
		{
			get { return path; }
			set { path = value; }
		}

		public CyConfigBase Configuration { get { return configuration; } }

		public CyConfigCategoryCollection Categories { get { return configuration.Categories; } }

		/// <summary>Writes the configuration to its file.</summary>
		public void ToXml()
		{
			string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path));
			Directory.CreateDirectory(folder);
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			using (XmlWriter writer = XmlWriter.Create(path, settings))
			{
				writer.WriteStartElement(RootElement);
				writer.WriteAttributeString("name", configuration.Name ?? string.Empty);
				foreach (CyConfigCategory category in configuration.Categories)
				{
					WriteCategory(writer, category);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>Writes the configuration to its file; false when it has no file or writing fails.</summary>
		public bool PersistChanges()
		{
			if (string.IsNullOrEmpty(path))
			{
				return false;
			}
			try
			{
				ToXml();
				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(this, "PersistChanges", ex.Message, LoggingType.Error);
				return false;
			}
		}

		private void Read()
		{
			XmlDocument document = new XmlDocument();
			document.Load(path);
			XmlElement root = document.DocumentElement;
			if (root.HasAttribute("name"))
			{
				configuration.Name = root.GetAttribute("name");
			}
			foreach (XmlElement element in root.ChildNodes.OfType<XmlElement>().Where(e => e.Name == CategoryElement))
			{
				configuration.Categories.Add(ReadCategory(element));
			}
		}

		private static CyConfigCategory ReadCategory(XmlElement element)
		{
			CyConfigCategory category = new CyConfigCategory(element.GetAttribute("name"));
			foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
			{
				if (child.Name == CategoryElement)
				{
					category.Categories.Add(ReadCategory(child));
				}
				else if (child.Name == OptionElement)
				{
					CyConfigOption option = new CyConfigOption();
					option.ItemName = child.GetAttribute("name");
					CyConfigValueType valueType;
					if (!Enum.TryParse(child.GetAttribute("type"), out valueType))
					{
						valueType = CyConfigValueType.String;
					}
					option.ValueType = valueType;
					try
					{
						option.Value = ParseValue(valueType, child.GetAttribute("class"), child.InnerText);
					}
					catch (Exception ex)
					{
						Logging.Log(null, "CyConfig.ReadCategory", ex.Message, LoggingType.Warning);
					}
					category.Options.Add(option);
				}
			}
			return category;
		}

		private static void WriteCategory(XmlWriter writer, CyConfigCategory category)
		{
			writer.WriteStartElement(CategoryElement);
			writer.WriteAttributeString("name", category.Name ?? string.Empty);
			foreach (CyConfigOption option in category.Options)
			{
				if (option.Value == null)
				{
					continue;
				}
				CyConfigValueType valueType = option.ValueType == CyConfigValueType.Auto ? TypeOf(option.Value) : option.ValueType;
				writer.WriteStartElement(OptionElement);
				writer.WriteAttributeString("name", option.ItemName ?? string.Empty);
				writer.WriteAttributeString("type", valueType.ToString());
				if (valueType == CyConfigValueType.Enum || valueType == CyConfigValueType.Object)
				{
					Type type = option.Value.GetType();
					writer.WriteAttributeString("class", type.FullName + ", " + type.Assembly.GetName().Name);
				}
				writer.WriteString(FormatValue(valueType, option.Value));
				writer.WriteEndElement();
			}
			foreach (CyConfigCategory child in category.Categories)
			{
				WriteCategory(writer, child);
			}
			writer.WriteEndElement();
		}

		private static CyConfigValueType TypeOf(object value)
		{
			if (value is string) return CyConfigValueType.String;
			if (value is int || value is short || value is byte) return CyConfigValueType.Integer;
			if (value is long) return CyConfigValueType.Long;
			if (value is float) return CyConfigValueType.Single;
			if (value is double || value is decimal) return CyConfigValueType.Double;
			if (value is bool) return CyConfigValueType.Boolean;
			if (value is Guid) return CyConfigValueType.Guid;
			if (value is DateTime) return CyConfigValueType.DateTime;
			if (value is Enum) return CyConfigValueType.Enum;
			if (value is int[]) return CyConfigValueType.ArrayInteger;
			if (value is float[]) return CyConfigValueType.ArraySingle;
			if (value is double[]) return CyConfigValueType.ArrayDouble;
			if (value is string[]) return CyConfigValueType.ArrayString;
			return CyConfigValueType.Object;
		}

		private static string FormatValue(CyConfigValueType valueType, object value)
		{
			switch (valueType)
			{
				case CyConfigValueType.ArrayInteger:
				case CyConfigValueType.ArraySingle:
				case CyConfigValueType.ArrayDouble:
				case CyConfigValueType.ArrayString:
					return string.Join(";", ((Array)value).Cast<object>().Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));
				case CyConfigValueType.DateTime:
					return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
				case CyConfigValueType.Single:
					return ((float)value).ToString("R", CultureInfo.InvariantCulture);
				case CyConfigValueType.Double:
					return Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture);
				case CyConfigValueType.Object:
					return TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
				default:
					return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}

		private static object ParseValue(CyConfigValueType valueType, string className, string text)
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			string[] items = text.Length == 0 ? new string[0] : text.Split(';');
			switch (valueType)
			{
				case CyConfigValueType.Integer: return int.Parse(text, c);
				case CyConfigValueType.Long: return long.Parse(text, c);
				case CyConfigValueType.Single: return float.Parse(text, c);
				case CyConfigValueType.Double: return double.Parse(text, c);
				case CyConfigValueType.Boolean: return bool.Parse(text);
				case CyConfigValueType.Guid: return new Guid(text);
				case CyConfigValueType.DateTime: return DateTime.Parse(text, c, DateTimeStyles.RoundtripKind);
				case CyConfigValueType.ArrayInteger: return items.Select(s => int.Parse(s, c)).ToArray();
				case CyConfigValueType.ArraySingle: return items.Select(s => float.Parse(s, c)).ToArray();
				case CyConfigValueType.ArrayDouble: return items.Select(s => double.Parse(s, c)).ToArray();
				case CyConfigValueType.ArrayString: return items;
				case CyConfigValueType.Enum:
				case CyConfigValueType.Object:
					Type type = FindType(className);
					if (type == null)
					{
						return text;
					}
					return type.IsEnum ? Enum.Parse(type, text) : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
				default:
					return text;
			}
		}

		private static Type FindType(string className)
		{
			if (string.IsNullOrEmpty(className))
			{
				return null;
			}
			Type type = Type.GetType(className, false);
			if (type != null)
			{
				return type;
			}
			string fullName = className.Split(',')[0].Trim();
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(fullName, false);
				if (type != null)
				{
					return type;
				}
			}
			return null;
		}

		/// <summary>Separates an object type from its subtype in a configuration key.</summary>
		public const string DefaultTypeSubTypeSeparator = ".";
	}
}
