/*
 * Edits a Line2DProperties on a property page: its length, line color, pen style or user line
 * pattern, pen width, and an optional symbol loaded from a file with a preview. UpdateDialogData
 * carries values in both directions, loading controls from the data when passed false and writing
 * controls back into the data when passed true. After either direction it refreshes the line type
 * buttons and labels from the selected LineData. The updatingDialogData flag is set around code
 * that changes controls, so that the change events those controls raise do not run a second
 * update. Symbol changes go through updateSymbol, which rebuilds the preview, and the two symbol
 * size editors keep the symbol's aspect ratio.
 */
namespace Brivelin.PlugIns.Graphics2D
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Forms;
	using System.IO;

	using Brivelin.CyMath;

	using Brivelin.CyGUI;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyGUI.Controls;
	using Brivelin.CyGUI.Controls.ColorSelection;
	using Brivelin.CyGUI.Drawing;

	using Brivelin.CyCore;
	using Brivelin.CyCore.BaseUtils;
	using Brivelin.CyCore.Graphics2D;
	using Brivelin.CyCore.Graphics2D.Symbols;
	using Brivelin.CyCore.V2D;

	public class Line2DPropertyPage : CyUserDialogPage
	{
		#region Controls

		/// <summary>
		/// The dimensions groupbox.
		/// </summary>
		private GroupBox grpDimensions;
		private Label lblLength;
		
		/// <summary>
		/// The line props groupbox.
		/// </summary>
		private GroupBox grpLineProps;
		
		/// <summary>
		/// The Line Length numeric editor.
		/// </summary>
		private NumericEditor numLength;

		private PenWidthComboBox cboPenWidth;
		private ColorSelector colColor;
		private Label lblPenWidth;
		private Label lblPenstyle;
		private Label lblColor;
		private Button btnNewLineType;
		/// <summary>
		/// Holds the default pen styles followed by the user lines, so a combo index and a user
		/// line index differ by DefaultPenStylesCount.
		/// </summary>
		private UserPenStyleComboBox cboUserPenStyle;
		private Button btnDeleteLine;
		private GroupBox grpSymbol;
		private GroupBox grpSymbolDisplayOptions;
		private CheckBox chkCustomLineColor;
		private CheckBox chkUseSymbolLineWidth;
		private PenWidthComboBox penWidthComboBox1;
		private CheckBox chkSymbolAsHatchure;
		private ColorSelector colSymbolFillColor;
		private ColorSelector colSymbolLineColor;
		private Label lblSymbolFillColor;
		private GroupBox grpSymbolDimensions;
		private Label label1;
		/// <summary>
		/// Both size editors send ValueChanged to numSymbol_ValueChanged, so a change in either one
		/// also sets the other.
		/// </summary>
		private NumericEditor numSymbolHeight;
		private NumericEditor numSymbolWidth;
		private Label label2;
		private View2DControl view2DControl;
		private FilePicker pickSymbol;
		private Label label4;
		private PathLabel pathLabel1;
		private Button btnEditLine;
		private CheckBox chkUseSymbol;
		private Label lblLineName;
		private Label lblLineNameValue;
		private Label lblPreview;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Line2DPropertyPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The designer container is disposed only on explicit disposal, not when called from a
		/// finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// Guarded so that control events raised while the page is loaded do not write back
			// into the data or report a change.
			Line2DProperties l = Data as Line2DProperties;
			updatingDialogData = true;
			if (l != null)
			{
				// The length cannot be edited while the line belongs to a BaseLinePath.
				numLength.Enabled = !(l.Parent is BaseLinePath);

				// A symbol path is shown only when its file exists; the preview is rebuilt only
				// when the line is drawn as a symbol.
				if (File.Exists(l.SymbolPath) == true)
				{
					pickSymbol.Path = l.SymbolPath;
					if (l.LineProps.UseSymbol == true)
					{
						// Passing true keeps the stored symbol dimensions instead of the ones that
						// setting the path may assign.
						updateSymbol(true);
					}
				}
			}
			// A null path empties the picker, which would otherwise keep its designer default or
			// an earlier path.
			if (l != null && l.SymbolPath == null)
			{
				pickSymbol.Path = string.Empty;
			}
			updatingDialogData = false;
			// The flag is cleared before the base call, so the guard no longer ignores updates
			// made after this point.
			base.OnInitDialogPage(sender, e);
		}

		/// <summary>
		/// With false, the data goes into the controls and the result is DataToDialog; with true,
		/// the controls go into the data and the result is DialogToData. Both paths then refresh
		/// the controls that depend on the selected line type.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Reentrant calls from control events raised during an update are ignored.
			if (updatingDialogData == true)
			{
				return UpdateDialogDataResult.None;
			}

			Line2DProperties l = Data as Line2DProperties;
			if (l == null)
			{
				return UpdateDialogDataResult.GetDataErrorOccurred;
			}

			updatingDialogData = true;
			UpdateDialogDataResult result;
			// Read before the load branch, so the write branch works with whatever the user
			// currently has selected.
			LineData ld = cboUserPenStyle.SelectedItem as LineData;
			if (updateDialogData == false)
			{
				numLength.Value = l.Length;
				colColor.Color = l.LineProps.LineColor;
				// A user pattern with more than one entry takes precedence over the plain pen
				// style.
				cboUserPenStyle.SelectedPenStyle = (l.LineProps.UserPenstyle?.UserLinePattern?.Length > 1 ? (object)l.LineProps.UserPenstyle : l.LineProps.PenStyle);
				// Read again after the selection is set, so the button states match the loaded
				// style rather than the previous selection.
				ld = cboUserPenStyle.SelectedPenStyle as LineData;
				cboPenWidth.PenWidth = l.LineProps.Width;
				chkUseSymbol.Checked = l.LineProps.UseSymbol;
				numSymbolWidth.Value = l.SymbolDimensions.x;
				numSymbolHeight.Value = l.SymbolDimensions.y;
				
				result = UpdateDialogDataResult.DataToDialog;
			}
			else
			{
				// The dimensions object is changed in place, component by component.
				l.SymbolDimensions.x = numSymbolWidth.Value;
				l.SymbolDimensions.y = numSymbolHeight.Value;
				l.Length = numLength.Value;

				l.LineProps.LineColor = colColor.Color;
				l.LineProps.UseSymbol = chkUseSymbol.Checked;
				// A symbol line is always stored with a solid pen style and no user pattern.
				if (l.LineProps.UseSymbol)
				{
					l.LineProps.PenStyle = PenStyle.Solid;
				}
				else
				{
					// A selected LineData is not a PenStyle, so it falls back to Solid, and its
					// pattern is kept through UserPenstyle below.
					l.LineProps.PenStyle = cboUserPenStyle.SelectedPenStyle is PenStyle ? (PenStyle)cboUserPenStyle.SelectedPenStyle : PenStyle.Solid;
				}
				if (l.LineProps.UserPenstyle == null && ld is object)
				{
					l.LineProps.UserPenstyle = new LineData(ld);
				}
				// This assignment decides the final user pen style, whatever was set just above.
				l.LineProps.UserPenstyle = (l.LineProps.UseSymbol == false && ld is object) ? ld : null;
				l.LineProps.Width = cboPenWidth.PenWidth;
				result = UpdateDialogDataResult.DialogToData;
			}
			// Predefined line types can be edited but never deleted.
			btnDeleteLine.Enabled = ld is object && ld.IsPreDefined == false;
			btnEditLine.Enabled = ld != null;
			btnEditLine.Text = (ld is object  && ld.IsPreDefined) ? ResourceHelper.GetString("btnEditPredefinedLine") : ResourceHelper.GetString("btnEditLine");
			// The symbol group and the pen style combo exclude each other, following the check
			// box.
			grpSymbol.Enabled = chkUseSymbol.Checked;
			cboUserPenStyle.Enabled = !chkUseSymbol.Checked;
			lblLineNameValue.Text = ld is object ? ld.Name : string.Empty;

			updatingDialogData = false;

			return result;
		}

		/// <summary>
		/// Reports a pen width change to the page's listeners as DataChanged.
		/// </summary>
		private void penWidthChanged(object sender, PenWidthChangedEventArgs e)
		{
			OnDialogPageChanged(sender, new CyDialogChangeEventArgs(DialogChangeReason.DataChanged, e));
		}
		private void sender_ValueChanged(object sender, System.EventArgs e)
		{
			OnDialogPageChanged(sender, new CyDialogChangeEventArgs(DialogChangeReason.DataChanged, e));
		}

		/// <summary>
		/// Unlike the other forwarders, this one stays silent while the dialog is loading or
		/// updating values.
		/// </summary>
		private void colColor_ColorChanged(object sender, EventArgs e)
		{
			if (updatingDialogData == false)
			{
				OnDialogPageChanged(sender, new CyDialogChangeEventArgs(DialogChangeReason.DataChanged, e));
			}
		}

		private void btnNewLineType_Click(object sender, EventArgs e)
		{
			// Unlike btnEditLine_Click, which passes a user line index, this call passes -1.
			UserPenTypeDialog d = new UserPenTypeDialog(-1, true);
			if (d.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			// Ending init and refreshing reloads the list so a line type the dialog just added
			// becomes the last item.
			cboUserPenStyle.EndInit();
			cboUserPenStyle.Refresh();
			cboUserPenStyle.SelectedItem = cboUserPenStyle.Items.Count - 1;

			cboUserPenStyle.SelectedPenStyle = cboUserPenStyle.Items[cboUserPenStyle.Items.Count - 1];

			// Writes the newly selected line type into the data.
			UpdateDialogData(true);
		}

		private void btnDeleteLine_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, Brivelin.CyGUI.ResourceHelper.GetString("msgDeleteUserLineType"), Brivelin.CyGUI.ResourceHelper.GetString("msgDeleteLineTypeCaption"), MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// The combo lists the default pen styles first, so subtracting their count gives
				// the index among user lines. Example: with 5 defaults, selected index 7 removes
				// user line 2.
				LineProperties.RemoveUserLinePen(cboUserPenStyle.SelectedIndex - cboUserPenStyle.DefaultPenStylesCount);
				cboUserPenStyle.EndInit();
				cboUserPenStyle.Refresh();

				// After a deletion, the last entry in the reloaded list becomes the selection.
				cboUserPenStyle.SelectedItem = cboUserPenStyle.Items.Count - 1;
				cboUserPenStyle.SelectedPenStyle = cboUserPenStyle.Items[cboUserPenStyle.Items.Count - 1];
			}
			// Runs whether or not the deletion was confirmed.
			UpdateDialogData(true);
		}

		private void btnEditLine_Click(object sender, EventArgs e)
		{
			if (cboUserPenStyle.SelectedItem as LineData == null)
			{
				return;
			}
			LineData current = (LineData)cboUserPenStyle.SelectedItem;
			int c_defIndex = -1;
			// The selected item is matched to its user line by comparing patterns element by
			// element, so the first line with an equal pattern is edited.
			for (int i = 0; i < LineProperties.UserLines.Count; i++)
			{
				if (LineProperties.UserLines[i].UserLinePattern.SequenceEqual(current.UserLinePattern))
				{
					c_defIndex = i;
					break;
				}
			}
			// Predefined styles that are not among the user lines are not edited here.
			if (c_defIndex < 0)
			{
				return;
			}
			UserPenTypeDialog d = new UserPenTypeDialog(c_defIndex, true);
			if (d.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			cboUserPenStyle.EndInit();
			cboUserPenStyle.Refresh();
			// Set so that the selection changes below do not start an update while the combo is
			// half set.
			updatingDialogData = true;
			// The user line index is shifted past the default pen styles to find its combo item.
			cboUserPenStyle.SelectedItem = cboUserPenStyle.Items[c_defIndex + cboUserPenStyle.DefaultPenStylesCount];
			cboUserPenStyle.SelectedPenStyle = cboUserPenStyle.SelectedItem;
			updatingDialogData = false;
			// Runs after the flag is cleared, because UpdateDialogData would return None while the
			// flag is set.
			UpdateDialogData(true);
		}
	
		#region Symbol
		private void pickSymbol_PathChanged(object sender, System.EventArgs e)
		{
			if (updatingDialogData == true)
			{
				return;
			}

			Line2DProperties l = this.Data as Line2DProperties;
			// An emptied picker is refilled with the stored path, so clearing the picker does not
			// drop the symbol.
			if (l != null && l.SymbolPath != string.Empty && pickSymbol.Path == string.Empty)
			{
				pickSymbol.Path = l.SymbolPath;
			}
			// Checked again because setting the picker's path above can raise PathChanged while
			// this handler is still running.
			if (updatingDialogData == true)
			{
				return;
			}
			// False lets the dimensions that come with the new file replace the stored ones.
			updateSymbol(false);
		}

		/// <summary>
		/// Copies the picked path into the data, refreshes the size editors and rebuilds the
		/// preview. The flag stays set so that size editor events do not resize the other
		/// dimension.
		/// </summary>
		private void updateSymbol(bool forceKeepSymbolDimensions)
		{
			Line2DProperties l = this.Data as Line2DProperties;
			if (l == null)
			{
				return;
			}

			updatingDialogData = true;

			// Copied before the path is assigned, because the restore below needs the values from
			// before that assignment.
			Vector2 d = new Vector2(l.SymbolDimensions);

			l.SymbolPath = pickSymbol.Path;
			if (forceKeepSymbolDimensions)
			{
				// Restores the dimensions saved before the path was assigned.
				l.SymbolDimensions.CopyValuesFrom(d);
			}

			numSymbolHeight.Value = l.SymbolDimensions.y;
			numSymbolWidth.Value = l.SymbolDimensions.x;

			view2DControl.ClearView();

			if(l.Symbol!= null)
			{
				// Recolors the symbol objects to the line color before the preview shows them.
				updateSymbolColor(l);
			}
			// Added even when the symbol is null.
			view2DControl.Add(l.Symbol, true);

			updatingDialogData = false;
		}

		/// <summary>
		/// The symbol is drawn in the line's color, and that color is written into every object of
		/// the symbol.
		/// </summary>
		private void updateSymbolColor(Line2DProperties l)
		{
			// With no symbol loaded, the preview is left as it is.
			if (l.Symbol != null)
			{
				foreach (V2DObject obj in l.Symbol)
				{
					// This overwrites the colors of the symbol's own objects, so the colors they
					// had before are not kept on this symbol instance.
					obj.LineProps.LineColor = l.LineProps.LineColor;
				}
				view2DControl.ClearView();
				view2DControl.Add(l.Symbol, true);
			}
		}
		/// <summary>
		/// Any sender other than the height editor is treated as the width editor.
		/// </summary>
		private void numSymbol_ValueChanged(object sender, System.EventArgs e)
		{
			NumericEditor other;
			if (sender == numSymbolHeight)
			{
				other = numSymbolWidth;
			}
			else
			{
				other = numSymbolHeight;
			}
			adjustDependingEditField(sender as NumericEditor, other);
			// Stores both sizes and the length in the data once the paired editor has been set.
			UpdateDialogData(true);
		}
		/// <summary>
		/// Keeps the symbol aspect ratio. When the height changes, width = height * ar; otherwise
		/// height = width / ar. Example: ar 2 and height 3 give width 6.
		/// </summary>
		private void adjustDependingEditField(NumericEditor current, NumericEditor other)
		{
			Line2DProperties l = this.Data as Line2DProperties;
			if (l != null)
			{
				double ar = l.GetSymbolAspectRatio();
				// The flag stops this assignment from starting the adjustment again for the first
				// editor.
				this.updatingDialogData = true;
				other.Value = (current == numSymbolHeight ? (current.Value * ar) : (current.Value / ar));
				this.updatingDialogData = false;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Creates and lays out the controls and applies the localized resources to each one. It
		/// also wires up the button clicks, the ValueChanged events of the symbol size editors and
		/// the PathChanged event of the symbol picker. The BeginInit and EndInit calls wrap this
		/// setup so that the controls that support them finish initializing only after every
		/// property has been assigned.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Line2DPropertyPage));
			this.grpDimensions = new System.Windows.Forms.GroupBox();
			this.numLength = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblLength = new System.Windows.Forms.Label();
			this.grpLineProps = new System.Windows.Forms.GroupBox();
			this.lblLineNameValue = new System.Windows.Forms.Label();
			this.lblLineName = new System.Windows.Forms.Label();
			this.chkUseSymbol = new System.Windows.Forms.CheckBox();
			this.btnEditLine = new System.Windows.Forms.Button();
			this.btnNewLineType = new System.Windows.Forms.Button();
			this.btnDeleteLine = new System.Windows.Forms.Button();
			this.cboUserPenStyle = new Brivelin.CyGUI.Drawing.UserPenStyleComboBox();
			this.cboPenWidth = new Brivelin.CyGUI.Controls.PenWidthComboBox();
			this.colColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
			this.lblPenWidth = new System.Windows.Forms.Label();
			this.lblPenstyle = new System.Windows.Forms.Label();
			this.lblColor = new System.Windows.Forms.Label();
			this.grpSymbol = new System.Windows.Forms.GroupBox();
			this.lblPreview = new System.Windows.Forms.Label();
			this.grpSymbolDisplayOptions = new System.Windows.Forms.GroupBox();
			this.chkCustomLineColor = new System.Windows.Forms.CheckBox();
			this.chkUseSymbolLineWidth = new System.Windows.Forms.CheckBox();
			this.penWidthComboBox1 = new Brivelin.CyGUI.Controls.PenWidthComboBox();
			this.chkSymbolAsHatchure = new System.Windows.Forms.CheckBox();
			this.colSymbolFillColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
			this.colSymbolLineColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
			this.lblSymbolFillColor = new System.Windows.Forms.Label();
			this.grpSymbolDimensions = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.numSymbolHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numSymbolWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label2 = new System.Windows.Forms.Label();
			this.view2DControl = new Brivelin.CyCore.V2D.View2DControl();
			this.pickSymbol = new Brivelin.CyGUI.Controls.FilePicker();
			this.label4 = new System.Windows.Forms.Label();
			this.pathLabel1 = new Brivelin.CyGUI.Controls.PathLabel();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numLength)).BeginInit();
			this.grpLineProps.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cboUserPenStyle)).BeginInit();
			this.grpSymbol.SuspendLayout();
			this.grpSymbolDisplayOptions.SuspendLayout();
			this.grpSymbolDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSymbolHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSymbolWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.view2DControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.numLength);
			this.grpDimensions.Controls.Add(this.lblLength);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			this.grpDimensions.TabStop = false;
			// 
			// numLength
			// 
			this.numLength.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numLength, "numLength");
			this.numLength.Name = "numLength";
			this.numLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.DistanceOrLength;
			// 
			// lblLength
			// 
			resources.ApplyResources(this.lblLength, "lblLength");
			this.lblLength.Name = "lblLength";
			// 
			// grpLineProps
			// 
			this.grpLineProps.Controls.Add(this.lblLineNameValue);
			this.grpLineProps.Controls.Add(this.lblLineName);
			this.grpLineProps.Controls.Add(this.chkUseSymbol);
			this.grpLineProps.Controls.Add(this.btnEditLine);
			this.grpLineProps.Controls.Add(this.btnNewLineType);
			this.grpLineProps.Controls.Add(this.btnDeleteLine);
			this.grpLineProps.Controls.Add(this.cboUserPenStyle);
			this.grpLineProps.Controls.Add(this.cboPenWidth);
			this.grpLineProps.Controls.Add(this.colColor);
			this.grpLineProps.Controls.Add(this.lblPenWidth);
			this.grpLineProps.Controls.Add(this.lblPenstyle);
			this.grpLineProps.Controls.Add(this.lblColor);
			resources.ApplyResources(this.grpLineProps, "grpLineProps");
			this.grpLineProps.Name = "grpLineProps";
			this.grpLineProps.TabStop = false;
			// 
			// lblLineNameValue
			// 
			resources.ApplyResources(this.lblLineNameValue, "lblLineNameValue");
			this.lblLineNameValue.Name = "lblLineNameValue";
			// 
			// lblLineName
			// 
			resources.ApplyResources(this.lblLineName, "lblLineName");
			this.lblLineName.Name = "lblLineName";
			// 
			// chkUseSymbol
			// 
			resources.ApplyResources(this.chkUseSymbol, "chkUseSymbol");
			this.chkUseSymbol.Name = "chkUseSymbol";
			this.chkUseSymbol.UseVisualStyleBackColor = true;
			// 
			// btnEditLine
			// 
			resources.ApplyResources(this.btnEditLine, "btnEditLine");
			this.btnEditLine.Name = "btnEditLine";
			this.btnEditLine.UseVisualStyleBackColor = true;
			this.btnEditLine.Click += new System.EventHandler(this.btnEditLine_Click);
			// 
			// btnNewLineType
			// 
			resources.ApplyResources(this.btnNewLineType, "btnNewLineType");
			this.btnNewLineType.Name = "btnNewLineType";
			this.btnNewLineType.UseVisualStyleBackColor = true;
			this.btnNewLineType.Click += new System.EventHandler(this.btnNewLineType_Click);
			// 
			// btnDeleteLine
			// 
			resources.ApplyResources(this.btnDeleteLine, "btnDeleteLine");
			this.btnDeleteLine.Name = "btnDeleteLine";
			this.btnDeleteLine.UseVisualStyleBackColor = true;
			this.btnDeleteLine.Click += new System.EventHandler(this.btnDeleteLine_Click);
			// 
			// cboUserPenStyle
			// 
			this.cboUserPenStyle.AllowFixedLength = true;
			this.cboUserPenStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cboUserPenStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUserPenStyle.FormattingEnabled = true;
			resources.ApplyResources(this.cboUserPenStyle, "cboUserPenStyle");
			this.cboUserPenStyle.Name = "cboUserPenStyle";
			// 
			// cboPenWidth
			// 
			this.cboPenWidth.FormattingEnabled = true;
			resources.ApplyResources(this.cboPenWidth, "cboPenWidth");
			this.cboPenWidth.Name = "cboPenWidth";
			this.cboPenWidth.PenWidth = 0.01F;
			// 
			// colColor
			// 
			this.colColor.Color = System.Drawing.Color.White;
			resources.ApplyResources(this.colColor, "colColor");
			this.colColor.Name = "colColor";
			// 
			// lblPenWidth
			// 
			resources.ApplyResources(this.lblPenWidth, "lblPenWidth");
			this.lblPenWidth.Name = "lblPenWidth";
			// 
			// lblPenstyle
			// 
			resources.ApplyResources(this.lblPenstyle, "lblPenstyle");
			this.lblPenstyle.Name = "lblPenstyle";
			// 
			// lblColor
			// 
			resources.ApplyResources(this.lblColor, "lblColor");
			this.lblColor.Name = "lblColor";
			// 
			// grpSymbol
			// 
			this.grpSymbol.Controls.Add(this.lblPreview);
			this.grpSymbol.Controls.Add(this.grpSymbolDisplayOptions);
			this.grpSymbol.Controls.Add(this.grpSymbolDimensions);
			this.grpSymbol.Controls.Add(this.view2DControl);
			this.grpSymbol.Controls.Add(this.pickSymbol);
			this.grpSymbol.Controls.Add(this.label4);
			this.grpSymbol.Controls.Add(this.pathLabel1);
			resources.ApplyResources(this.grpSymbol, "grpSymbol");
			this.grpSymbol.Name = "grpSymbol";
			this.grpSymbol.TabStop = false;
			// 
			// lblPreview
			// 
			resources.ApplyResources(this.lblPreview, "lblPreview");
			this.lblPreview.Name = "lblPreview";
			// 
			// grpSymbolDisplayOptions
			// 
			this.grpSymbolDisplayOptions.Controls.Add(this.chkCustomLineColor);
			this.grpSymbolDisplayOptions.Controls.Add(this.chkUseSymbolLineWidth);
			this.grpSymbolDisplayOptions.Controls.Add(this.penWidthComboBox1);
			this.grpSymbolDisplayOptions.Controls.Add(this.chkSymbolAsHatchure);
			this.grpSymbolDisplayOptions.Controls.Add(this.colSymbolFillColor);
			this.grpSymbolDisplayOptions.Controls.Add(this.colSymbolLineColor);
			this.grpSymbolDisplayOptions.Controls.Add(this.lblSymbolFillColor);
			resources.ApplyResources(this.grpSymbolDisplayOptions, "grpSymbolDisplayOptions");
			this.grpSymbolDisplayOptions.Name = "grpSymbolDisplayOptions";
			this.grpSymbolDisplayOptions.TabStop = false;
			// 
			// chkCustomLineColor
			// 
			resources.ApplyResources(this.chkCustomLineColor, "chkCustomLineColor");
			this.chkCustomLineColor.Name = "chkCustomLineColor";
			this.chkCustomLineColor.UseVisualStyleBackColor = true;
			// 
			// chkUseSymbolLineWidth
			// 
			resources.ApplyResources(this.chkUseSymbolLineWidth, "chkUseSymbolLineWidth");
			this.chkUseSymbolLineWidth.Name = "chkUseSymbolLineWidth";
			this.chkUseSymbolLineWidth.UseVisualStyleBackColor = true;
			// 
			// penWidthComboBox1
			// 
			this.penWidthComboBox1.FormattingEnabled = true;
			resources.ApplyResources(this.penWidthComboBox1, "penWidthComboBox1");
			this.penWidthComboBox1.Name = "penWidthComboBox1";
			this.penWidthComboBox1.PenWidth = 0.01F;
			// 
			// chkSymbolAsHatchure
			// 
			resources.ApplyResources(this.chkSymbolAsHatchure, "chkSymbolAsHatchure");
			this.chkSymbolAsHatchure.Name = "chkSymbolAsHatchure";
			this.chkSymbolAsHatchure.UseVisualStyleBackColor = true;
			// 
			// colSymbolFillColor
			// 
			this.colSymbolFillColor.Color = System.Drawing.Color.White;
			resources.ApplyResources(this.colSymbolFillColor, "colSymbolFillColor");
			this.colSymbolFillColor.Name = "colSymbolFillColor";
			// 
			// colSymbolLineColor
			// 
			this.colSymbolLineColor.Color = System.Drawing.Color.White;
			resources.ApplyResources(this.colSymbolLineColor, "colSymbolLineColor");
			this.colSymbolLineColor.Name = "colSymbolLineColor";
			// 
			// lblSymbolFillColor
			// 
			resources.ApplyResources(this.lblSymbolFillColor, "lblSymbolFillColor");
			this.lblSymbolFillColor.Name = "lblSymbolFillColor";
			// 
			// grpSymbolDimensions
			// 
			this.grpSymbolDimensions.Controls.Add(this.label1);
			this.grpSymbolDimensions.Controls.Add(this.numSymbolHeight);
			this.grpSymbolDimensions.Controls.Add(this.numSymbolWidth);
			this.grpSymbolDimensions.Controls.Add(this.label2);
			resources.ApplyResources(this.grpSymbolDimensions, "grpSymbolDimensions");
			this.grpSymbolDimensions.Name = "grpSymbolDimensions";
			this.grpSymbolDimensions.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// numSymbolHeight
			// 
			this.numSymbolHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numSymbolHeight, "numSymbolHeight");
			this.numSymbolHeight.MaxValue = 10000D;
			this.numSymbolHeight.MinValue = 0.001D;
			this.numSymbolHeight.Name = "numSymbolHeight";
			this.numSymbolHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.DistanceOrLength;
			this.numSymbolHeight.ValueChanged += new System.EventHandler(this.numSymbol_ValueChanged);
			// 
			// numSymbolWidth
			// 
			this.numSymbolWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numSymbolWidth, "numSymbolWidth");
			this.numSymbolWidth.MaxValue = 10000D;
			this.numSymbolWidth.MinValue = 0.001D;
			this.numSymbolWidth.Name = "numSymbolWidth";
			this.numSymbolWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.DistanceOrLength;
			this.numSymbolWidth.ValueChanged += new System.EventHandler(this.numSymbol_ValueChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// view2DControl
			// 
			this.view2DControl.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.view2DControl, "view2DControl");
			this.view2DControl.Name = "view2DControl";
			// 
			// pickSymbol
			// 
			this.pickSymbol.FileType = Brivelin.CyUtil.IO.CyFileType.Template;
			resources.ApplyResources(this.pickSymbol, "pickSymbol");
			this.pickSymbol.Name = "pickSymbol";
			this.pickSymbol.Path = "\\*";
			this.pickSymbol.PathChanged += new System.EventHandler(this.pickSymbol_PathChanged);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// pathLabel1
			// 
			resources.ApplyResources(this.pathLabel1, "pathLabel1");
			this.pathLabel1.Name = "pathLabel1";
			// 
			// Line2DPropertyPage
			// 
			this.Controls.Add(this.grpSymbol);
			this.Controls.Add(this.grpLineProps);
			this.Controls.Add(this.grpDimensions);
			this.Name = "Line2DPropertyPage";
			resources.ApplyResources(this, "$this");
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numLength)).EndInit();
			this.grpLineProps.ResumeLayout(false);
			this.grpLineProps.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cboUserPenStyle)).EndInit();
			this.grpSymbol.ResumeLayout(false);
			this.grpSymbol.PerformLayout();
			this.grpSymbolDisplayOptions.ResumeLayout(false);
			this.grpSymbolDisplayOptions.PerformLayout();
			this.grpSymbolDimensions.ResumeLayout(false);
			this.grpSymbolDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSymbolHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSymbolWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.view2DControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
