/*
 * Tests the user line type editor and the pen style combo box by driving real dialogs. Ui.Script
 * is given a call that shows the dialog, followed by steps. Each step returns false while the
 * window it needs is not open yet, or is still open, and returns true once it has acted. Most
 * tests then call LineProperties.LoadUserTypes and check the lines it reads back, so they test
 * what was stored rather than what was left in memory. Several tests expect the user line list to
 * hold exactly the lines they added.
 */
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Xunit;

namespace Brivelin.Core.Tests
{
	/// <summary>
	/// Part 021: the line type editor and the pen style combo box.
	/// </summary>
	public class LineTypeEditorTests : DataFolderTest
	{
		/// <summary>
		/// Builds a fixed-length line from lengths and gaps in turn. The tests read 0.0035 as 3.5
		/// mm, so a pattern of (0.0035, 0.001, 0.002, 0.001) holds two segments.
		/// </summary>
		private static LineData FixedLine(params double[] pattern)
		{
			LineData line = new LineData();
			line.Name = "Fixed";
			line.FixedLength = true;
			line.UserFixedLinePattern = pattern;
			line.UserLinePattern = new float[] { 1, 1 };
			return line;
		}

		/// <summary>
		/// With the fixed-length box left unticked, a new segment opens SegmentDialog. A length of
		/// 3 and a distance of 1 are stored as the pattern {3, 1}.
		/// </summary>
		[Fact]
		public void EditorSavesADashPatternAsUserLineType()
		{
			UserPenTypeDialog dialog = new UserPenTypeDialog();
			Ui.Script(() => dialog.ShowDialog(),
				() =>
				{
					UserPenTypeDialog editor = Ui.Open<UserPenTypeDialog>();
					if (editor == null) return false;
					Ui.Find<TextBox>(editor, "txtName").Text = "Dash 3-1";
					Ui.Click(editor, "btnNewSegment");
					return true;
				},
				() =>
				{
					SegmentDialog segment = Ui.Open<SegmentDialog>();
					if (segment == null) return false;
					Ui.Find<NumericUpDown>(segment, "numLength").Value = 3;
					Ui.Find<NumericUpDown>(segment, "numDistance").Value = 1;
					Ui.Click(segment, "btnOK");
					return true;
				},
				() =>
				{
					// Waits for the segment dialog to close before pressing OK on the editor
					// underneath it.
					if (Ui.Open<SegmentDialog>() != null) return false;
					Ui.Click(Ui.Open<UserPenTypeDialog>(), "btnOK");
					return true;
				});

			LineProperties.LoadUserTypes();
			LineData saved = LineProperties.UserLines.Single();
			Assert.Equal("Dash 3-1", saved.Name);
			Assert.Equal(new float[] { 3, 1 }, saved.UserLinePattern);
			Assert.False(saved.FixedLength);
		}

		[Fact]
		public void FixedSegmentsInFractionalMillimetresCanBeEditedAndDeleted()
		{
			LineProperties.AddUserLinePen(FixedLine(0.0035, 0.001, 0.002, 0.001));
			UserPenTypeDialog dialog = new UserPenTypeDialog(0, true);
			Ui.Script(() => dialog.ShowDialog(),
				() =>
				{
					UserPenTypeDialog editor = Ui.Open<UserPenTypeDialog>();
					if (editor == null) return false;
					Ui.Find<ListView>(editor, "listViewSegments").Items[0].Checked = true;
					Ui.Click(editor, "btnEditSegment");
					return true;
				},
				() =>
				{
					// The edit dialog starts with the segment's 3.5 mm (read as 0 before).
					SegmentDistanceDialog segment = Ui.Open<SegmentDistanceDialog>();
					if (segment == null) return false;
					// Compares to 9 decimal places, enough to tell 3.5 mm from 0.
					Assert.Equal(0.0035, segment.LineLength, 9);
					Ui.Click(segment, "btnOK");
					return true;
				},
				() =>
				{
					if (Ui.Open<SegmentDistanceDialog>() != null) return false;
					UserPenTypeDialog editor = Ui.Open<UserPenTypeDialog>();
					ListView list = Ui.Find<ListView>(editor, "listViewSegments");
					// Unchecks the first segment so that the delete removes only the second.
					list.Items[0].Checked = false;
					list.Items[1].Checked = true;
					Ui.Click(editor, "btnDeleteSegment");
					return true;
				},
				() =>
				{
					Ui.Click(Ui.Open<UserPenTypeDialog>(), "btnOK");
					return true;
				});

			LineProperties.LoadUserTypes();
			Assert.Equal(new[] { 0.0035, 0.001 }, LineProperties.UserLines.Single().UserFixedLinePattern);
		}

		/// <summary>
		/// Builds a new fixed line with segments of 3 and 1 mm and of 2 and 1 mm. The first length
		/// becomes 4 mm and the second segment is deleted, so {0.004, 0.001} is expected.
		/// </summary>
		[Fact]
		public void SegmentsOfANewFixedLineCanBeEditedAndDeleted()
		{
			UserPenTypeDialog dialog = new UserPenTypeDialog();
			Ui.Script(() => dialog.ShowDialog(),
				() =>
				{
					UserPenTypeDialog editor = Ui.Open<UserPenTypeDialog>();
					if (editor == null) return false;
					Ui.Find<TextBox>(editor, "txtName").Text = "Fixed 3-1";
					// With this box ticked, new and edited segments open SegmentDistanceDialog
					// instead of SegmentDialog.
					Ui.Find<CheckBox>(editor, "chkFixedSementLength").Checked = true;
					Ui.Click(editor, "btnNewSegment");
					return true;
				},
				() => NewFixedSegment(0.003, 0.001),
				() =>
				{
					if (Ui.Open<SegmentDistanceDialog>() != null) return false;
					Ui.Click(Ui.Open<UserPenTypeDialog>(), "btnNewSegment");
					return true;
				},
				() => NewFixedSegment(0.002, 0.001),
				() =>
				{
					if (Ui.Open<SegmentDistanceDialog>() != null) return false;
					UserPenTypeDialog editor = Ui.Open<UserPenTypeDialog>();
					Ui.Find<ListView>(editor, "listViewSegments").Items[0].Checked = true;
					Ui.Click(editor, "btnEditSegment");
					return true;
				},
				() =>
				{
					// The fixed segment's own dialog, with its 3 mm.
					SegmentDistanceDialog segment = Ui.Open<SegmentDistanceDialog>();
					if (segment == null) return false;
					Assert.Equal(0.003, segment.LineLength, 9);
					Ui.Find<NumericEditor>(segment, "numLength").Value = 0.004;
					Ui.Click(segment, "btnOK");
					return true;
				},
				() =>
				{
					if (Ui.Open<SegmentDistanceDialog>() != null) return false;
					UserPenTypeDialog editor = Ui.Open<UserPenTypeDialog>();
					ListView list = Ui.Find<ListView>(editor, "listViewSegments");
					list.Items[0].Checked = false;
					list.Items[1].Checked = true;
					Ui.Click(editor, "btnDeleteSegment");
					return true;
				},
				() =>
				{
					Ui.Click(Ui.Open<UserPenTypeDialog>(), "btnOK");
					return true;
				});

			LineProperties.LoadUserTypes();
			LineData saved = LineProperties.UserLines.Single();
			Assert.True(saved.FixedLength);
			Assert.Equal(new[] { 0.004, 0.001 }, saved.UserFixedLinePattern);
		}

		/// <summary>
		/// A script step that fills length and distance in the fixed segment dialog. It returns
		/// false until that dialog is open.
		/// </summary>
		private static bool NewFixedSegment(double length, double distance)
		{
			SegmentDistanceDialog segment = Ui.Open<SegmentDistanceDialog>();
			if (segment == null) return false;
			Ui.Find<NumericEditor>(segment, "numLength").Value = length;
			Ui.Find<NumericEditor>(segment, "numDistance").Value = distance;
			Ui.Click(segment, "btnOK");
			return true;
		}

		/// <summary>
		/// The predefined line goes straight into the in-memory list. Renaming it in the editor
		/// must leave that object untouched. After reloading, the only stored line must be the new
		/// one, "Own".
		/// </summary>
		[Fact]
		public void EditedPredefinedLineIsSavedAsANewUserLineAndStaysAsItWas()
		{
			LineData predefined = new LineData();
			predefined.Name = "Predefined";
			predefined.UserLinePattern = new float[] { 2, 1 };
			predefined.IsPreDefined = true;
			LineProperties.UserLines.Add(predefined);
			UserPenTypeDialog dialog = new UserPenTypeDialog(0, true);
			Ui.Script(() => dialog.ShowDialog(),
				() =>
				{
					UserPenTypeDialog editor = Ui.Open<UserPenTypeDialog>();
					if (editor == null) return false;
					Ui.Find<TextBox>(editor, "txtName").Text = "Own";
					Ui.Click(editor, "btnOK");
					return true;
				});

			Assert.True(predefined.IsPreDefined);
			Assert.Equal("Predefined", predefined.Name);
			LineProperties.LoadUserTypes();
			Assert.Equal("Own", LineProperties.UserLines.Single().Name);
		}

		/// <summary>
		/// Empties one stretching line and one fixed line. An alpha of 0 in the first preview pixel
		/// means that pixel was left transparent.
		/// </summary>
		[Fact]
		public void DeletingAllSegmentsEmptiesTheLinePreviewAndAddsNoLine()
		{
			LineData stretching = new LineData();
			stretching.UserLinePattern = new float[] { 3, 1 };
			LineProperties.AddUserLinePen(stretching);
			LineProperties.AddUserLinePen(FixedLine(0.002, 0.001));
			LineProperties.LoadUserTypes();
			Assert.Equal(new[] { 0, 0 }, new[] { PreviewAfterDeletingAllSegments(0), PreviewAfterDeletingAllSegments(1) });
			// The emptied lines are not written back, and no copy of them is added either.
			LineProperties.LoadUserTypes();
			// Two lines after reloading: the emptied lines were neither overwritten nor joined by
			// a copy.
			Assert.Equal(2, LineProperties.UserLines.Count);
		}

		/// <summary>The alpha of the line preview's first pixel once the only segment is deleted and OK is pressed.</summary>
		private static int PreviewAfterDeletingAllSegments(int index)
		{
			// Stays -1 if the second step never read the preview.
			int firstPixel = -1;
			UserPenTypeDialog dialog = new UserPenTypeDialog(index, true);
			Ui.Script(() => dialog.ShowDialog(),
				() =>
				{
					UserPenTypeDialog editor = Ui.Open<UserPenTypeDialog>();
					if (editor == null) return false;
					Ui.Find<ListView>(editor, "listViewSegments").Items[0].Checked = true;
					Ui.Click(editor, "btnDeleteSegment");
					return true;
				},
				() =>
				{
					UserPenTypeDialog editor = Ui.Open<UserPenTypeDialog>();
					// Waits until the delete has emptied the segment list before reading the
					// preview.
					if (Ui.Find<ListView>(editor, "listViewSegments").Items.Count > 0) return false;
					System.Drawing.Bitmap preview = (System.Drawing.Bitmap)Ui.Find<PictureBox>(editor, "pblinePreview").Image;
					firstPixel = preview.GetPixel(0, 0).A;
					Ui.Click(editor, "btnOK");
					return true;
				});
			return firstPixel;
		}

		[Fact]
		public void CancelledEditorLeavesTheUserLineTypes()
		{
			UserPenTypeDialog dialog = new UserPenTypeDialog();
			Ui.Script(() => dialog.ShowDialog(),
				() =>
				{
					UserPenTypeDialog editor = Ui.Open<UserPenTypeDialog>();
					if (editor == null) return false;
					Ui.Find<TextBox>(editor, "txtName").Text = "Not saved";
					Ui.Click(editor, "btnCancel");
					return true;
				});
			// Cancel stores nothing, so the list stays as empty as it started.
			Assert.Empty(LineProperties.UserLines);
		}

		/// <summary>
		/// The combo lists six pen styles and then the user lines. The fixed-length line is left
		/// out until AllowFixedLength is set and EndInit runs again, which gives 6 + 2 = 8 items.
		/// </summary>
		[Fact]
		public void ComboBoxListsPenStylesAndUserLineTypes()
		{
			LineData stretching = new LineData();
			stretching.Name = "Stretching";
			stretching.UserLinePattern = new float[] { 2, 1 };
			LineProperties.AddUserLinePen(stretching);
			LineProperties.AddUserLinePen(FixedLine(0.002, 0.001));
			UserPenStyleComboBox combo = new UserPenStyleComboBox();
			using (Form form = Ui.Host(combo, 150, 24))
			{
				combo.EndInit();
				Assert.Equal(new object[] { PenStyle.Solid, PenStyle.Dash, PenStyle.Dot, PenStyle.DashDot, PenStyle.DashDotDot, PenStyle.Invisible, stretching },
					combo.Items.Cast<object>().ToArray());
				Assert.Equal(6, combo.DefaultPenStylesCount);
				// A copy of a listed line selects that entry.
				LineData copy = new LineData(stretching);
				copy.LineGuid = stretching.LineGuid;
				combo.SelectedPenStyle = copy;
				Assert.Same(stretching, combo.SelectedItem);

				combo.AllowFixedLength = true;
				combo.EndInit();
				Assert.Equal(8, combo.Items.Count);
			}
		}

		[Fact]
		public void ComboBoxAtTheBottomOfItsPanelFillsItsList()
		{
			UserPenStyleComboBox combo = new UserPenStyleComboBox();
			using (Panel panel = new Panel())
			{
				panel.Controls.Add(combo);
				// Puts the combo's bottom edge on the bottom of the panel, so there is no room
				// below it.
				combo.Top = panel.Height - combo.Height;
				// No room below: the list is as tall as its entries.
				combo.EndInit();
				Assert.Equal(6, combo.DefaultPenStylesCount);
				// Six entries give a drop-down height of 6 × ItemHeight.
				Assert.Equal(combo.ItemHeight * combo.Items.Count, combo.DropDownHeight);
			}
		}
	}
}
