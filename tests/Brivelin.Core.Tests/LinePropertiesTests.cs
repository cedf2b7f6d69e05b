/*
 * Checks LineProperties, which turns a line style, a width in millimetres, a colour and a pen
 * style into a drawing pen, together with the user line types kept in LineProperties.UserLines.
 * Tests build LineData values through Line and copy objects through a BinaryFormatter round trip.
 * To see what AddUserLinePen and RemoveUserLinePen stored, they read the user line type file back
 * through NamesIn. Defaults go out with WriteDefaults into a GlobalConfig category and come back
 * with ReadDefaults after GlobalConfig.Initialize, so each of those tests writes before it reads.
 * UserLines is static, so what one call adds is still there for the next call in the same test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Resources;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Xunit;

namespace Brivelin.Core.Tests
{
	/// <summary>
	/// Part 021: line styles, their defaults and the user line types.
	/// </summary>
	public class LinePropertiesTests : DataFolderTest
	{
		/// <summary>
		/// Builds a named LineData with the given dash lengths, usable both as a user line type and
		/// as a pen style.
		/// </summary>
		private static LineData Line(string name, params float[] pattern)
		{
			LineData line = new LineData();
			line.Name = name;
			line.UserLinePattern = pattern;
			return line;
		}

		private static T RoundTrip<T>(T value)
		{
			// Serialises the value into memory and reads it back, so the copy has gone through the
			// type's own serialisation code.
			BinaryFormatter formatter = new BinaryFormatter();
			using (MemoryStream stream = new MemoryStream())
			{
				formatter.Serialize(stream, value);
				// Rewinds the stream: after Serialize the position is at the end, and Deserialize
				// would find nothing to read.
				stream.Position = 0;
				return (T)formatter.Deserialize(stream);
			}
		}

		private string UserFile
		{
			// The user line type file sits in the culture's local configuration storage; tests
			// read it directly to see what was stored.
			get { return Path.Combine(GlobalConfig.GetLocalStoragePath(CyConfigStorageType.AppCultureConfigFile, false), Strings.filUserLineTypes); }
		}

		private static string[] NamesIn(string file)
		{
			// Returns the Name value of each sub-category under the file's first category, in file
			// order, with an empty string for an entry that has no Name.
			return new CyConfig(file).Categories[0].Categories.Select(c => c.GetValue("Name", "")).ToArray();
		}

		[Fact]
		public void LineStyleGivesItsPen()
		{
			LineProperties props = new LineProperties(LineStyle.Solid, 0.5f, Color.Red);
			props.PenStyle = PenStyle.Dash;
			using (Bitmap bitmap = new Bitmap(10, 10))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.PageUnit = GraphicsUnit.Pixel;
				using (Pen pen = props.CreatePen(g))
				{
					// In pixels the 0.5 mm width is rounded to a whole number: at 96 dpi, 0.5 /
					// 25.4 * 96 = 1.89, which gives 2.
					Assert.Equal((float)Math.Round(0.5 / 25.4 * g.DpiX), pen.Width);
					Assert.Equal(DashStyle.Dash, pen.DashStyle);
					Assert.Equal(Color.Red.ToArgb(), pen.Color.ToArgb());
				}
				// In points the width is not rounded: 0.5 / 25.4 * 72 = 1.417 points, compared to
				// four decimal places.
				g.PageUnit = GraphicsUnit.Point;
				using (Pen pen = props.CreatePen(g))
				{
					Assert.Equal(0.5f / 25.4f * 72f, pen.Width, 4);
				}
				// An Empty line style yields no pen at all, so callers must check for null before
				// drawing.
				Assert.Null(new LineProperties(LineStyle.Empty).CreatePen(g));
			}
		}

		[Fact]
		public void FilledLineWithoutFillKeysASet()
		{
			// The Filled constructor leaves the fill unset; such lines still hash and match.
			HashSet<LineProperties> lines = new HashSet<LineProperties> { new LineProperties(LineStyle.Filled) };
			Assert.Contains(new LineProperties(LineStyle.Filled), lines);
		}

		[Fact]
		public void DefaultsAreWrittenToTheConfigurationAndReadBack()
		{
			LineProperties props = new LineProperties(LineStyle.Solid, 0.35f, Color.Blue);
			props.PenStyle = PenStyle.DashDot;
			CyDialogDefaultsEventArgs args = new CyDialogDefaultsEventArgs();
			args.ConfigCategory = GlobalConfig.Categories["LineProperties", true];
			// WriteDefaults reports success, and the values, pen style included, go into the
			// LineProperties category of the global configuration.
			Assert.True(props.WriteDefaults(args));

			// The configuration is initialised again between writing and reading, and the read
			// looks the category up with false where the write passed true.
			GlobalConfig.Initialize();
			LineProperties read = new LineProperties();
			args.ConfigCategory = GlobalConfig.Categories["LineProperties", false];
			Assert.True(read.ReadDefaults(args));
			Assert.Equal(props, read);
			// Width is checked on its own, besides the equality check, to make sure 0.35 came back
			// exactly.
			Assert.Equal(0.35f, read.Width);
		}

		[Fact]
		public void EmbeddedDefaultsKeepOneSubCategoryPerPrefixIndex()
		{
			CyDialogDefaultsEventArgs args = new CyDialogDefaultsEventArgs();
			args.ConfigCategory = GlobalConfig.Categories["Wall", true];
			// PrefixIndex keeps two sets of line defaults apart inside the one Wall category.
			args.PrefixIndex = 0;
			Assert.True(new LineProperties(LineStyle.Solid, 1f, Color.Green).WriteDefaults(args));
			args.PrefixIndex = 1;
			Assert.True(new LineProperties(LineStyle.Empty).WriteDefaults(args));

			GlobalConfig.Initialize();
			args.ConfigCategory = GlobalConfig.Categories["Wall", false];
			LineProperties first = new LineProperties(), second = new LineProperties();
			// Each object reads with the index it was written under: index 0 gives back the solid
			// green line and index 1 the Empty one.
			args.PrefixIndex = 0;
			first.ReadDefaults(args);
			args.PrefixIndex = 1;
			second.ReadDefaults(args);
			Assert.Equal(new LineProperties(LineStyle.Solid, 1f, Color.Green), first);
			Assert.Equal(LineStyle.Empty, second.LineStyle);
		}

		[Fact]
		public void LinePropertiesSurviveSerialisation()
		{
			LineProperties.AddUserLinePen(Line("Dashed", 3, 1));
			LineProperties props = new LineProperties(LineStyle.Solid, 0.7f, Color.Olive);
			// UserLines[0] is the line just added, so the pen style refers to a listed user line
			// type and survives the round trip with its 3, 1 pattern.
			props.UserPenstyle = LineProperties.UserLines[0];
			LineProperties copy = RoundTrip(props);
			Assert.Equal(props, copy);
			Assert.Equal(new float[] { 3, 1 }, copy.UserPenstyle.UserLinePattern);
		}

		[Fact]
		public void DeserialisedUserPenStyleThatIsNoLongerListedFallsBackToSolid()
		{
			LineProperties props = new LineProperties();
			props.PenStyle = PenStyle.Dot;
			// This line is never added to UserLines, so after deserialisation no listed type
			// matches it: the user pen style becomes null and the pen style becomes Solid,
			// although Dot was set.
			props.UserPenstyle = Line("Gone", 2, 2);
			LineProperties copy = RoundTrip(props);
			Assert.Null(copy.UserPenstyle);
			Assert.Equal(PenStyle.Solid, copy.PenStyle);
		}

		[Fact]
		public void WidthAndEqualityFollowTheLineStyle()
		{
			LineProperties props = new LineProperties();
			props.Width = 0f;
			// A width of 0 is raised to MinPenWidth, so a zero width is not kept.
			Assert.Equal(LineProperties.MinPenWidth, props.Width);
			// Solid lines compare their colour; filled lines do not.
			Assert.NotEqual(new LineProperties(LineStyle.Solid, 1f, Color.Red), new LineProperties(LineStyle.Solid, 1f, Color.Blue));
			Assert.Equal(new LineProperties(LineStyle.Filled, 1f, Color.Red), new LineProperties(LineStyle.Filled, 1f, Color.Blue));
			// The shared Default is never written to.
			new LineProperties(LineStyle.Empty).CopyValuesTo(LineProperties.Default);
			Assert.Equal(LineStyle.Solid, LineProperties.Default.LineStyle);
		}

		[Fact]
		public void UserLineTypesAreReadAddedRemovedAndWritten()
		{
			// The predefined file ships with the program; the user file is in the user's folder.
			CyConfig shipped = new CyConfig(new CyConfigBase("LineTypes"));
			// The predefined file is written by hand into the application culture folder with one
			// line, Predefined, before any user line is added.
			shipped.Path = Path.Combine(GlobalConfig.AppCulturePath, Strings.filLineTypes);
			shipped.Categories.Add(new CyConfigCategory("LineTypes"));
			Line("Predefined", 4, 2).Write(shipped.Categories[0]);
			Assert.True(shipped.PersistChanges());
			LineProperties.AddUserLinePen(Line("Mine", 2, 2));

			// LoadUserTypes reads both files: predefined types come first and are flagged
			// IsPreDefined, and user types follow.
			LineProperties.LoadUserTypes();
			Assert.Equal(new[] { "Predefined", "Mine" }, LineProperties.UserLines.Select(l => l.Name).ToArray());
			Assert.True(LineProperties.UserLines[0].IsPreDefined && !LineProperties.UserLines[1].IsPreDefined);

			// Adding a type writes the user file at once; that file holds only the user lines Mine
			// and Other, not the predefined one.
			LineProperties.AddUserLinePen(Line("Other", 1, 3));
			Assert.Equal(new[] { "Mine", "Other" }, NamesIn(UserFile));
			// Index 1 counts over the whole UserLines list (Predefined, Mine, Other), so it
			// removes Mine; the user file keeps Other and the predefined file is untouched.
			LineProperties.RemoveUserLinePen(1);
			Assert.Equal(new[] { "Other" }, NamesIn(UserFile));
			Assert.Equal(new[] { "Predefined" }, NamesIn(Path.Combine(GlobalConfig.AppCulturePath, Strings.filLineTypes)));
			// An index past the end changes nothing.
			LineProperties.RemoveUserLinePen(5);
			// After the removal the list holds Predefined and Other, and index 5 leaves both in
			// place.
			Assert.Equal(2, LineProperties.UserLines.Count);
		}

		[Fact]
		public void LineDataIsWrittenUnderTheFirstFreeLayoutName()
		{
			CyConfigCategory root = new CyConfigCategory("LineTypes");
			root.Categories.Add(new CyConfigCategory("Layout1"));
			Line("A", 2.7f, 0.5f).Write(root);
			Line("B", 1, 1).Write(root);
			// The root already holds Layout1, so A takes the lowest free name, Layout0, and B the
			// next free one, Layout2, both appended after it; A's pattern 2.7, 0.5 comes back as
			// 2, 0, with the fractions cut off rather than rounded.
			Assert.Equal(new[] { "Layout1", "Layout0", "Layout2" }, root.Categories.Select(c => c.Name).ToArray());
			// The pattern is stored as whole numbers.
			Assert.Equal(new[] { 2, 0 }, root.Categories["Layout0"].GetValue<int[]>("Pattern", null));
		}
	}
}
