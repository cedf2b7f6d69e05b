/*
 * Shows a solar plant's mounting parts as counts or rail lengths next to editable unit prices,
 * with the total cost. The caller builds the dialog and then calls SetValues with the plant, its
 * mounting profile, the parts-list settings and the fixed-price flag; SetValues stores them and
 * fills the editors through UpdateView. Changing any price editor goes through PriceChanged to
 * UpdatePrices, which writes every price back, rebuilds the parts list with PartsListCreator and
 * shows the new sum. The shared updating flag keeps UpdateView and UpdatePrices from re-entering
 * each other while one of them is writing to the editors. The defaults button reloads the stored
 * parts-list defaults and redraws the dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyUtil;
using Brivelin.PlugIns.SolarPlants.PartsList;

namespace Brivelin.PlugIns.SolarPlants.Plants {

	/// <summary>
	/// 太陽光パネル配置での各部品数や金額を表示するダイアログ
	/// </summary>
	public class PlantCalculationDialog : CyDialog {

		/// <summary>
		/// ソーラープラント
		/// </summary>
		private BaseSolarPlantProperties plant;

		/// <summary>
		/// 更新中
		/// </summary>
		private bool updating;

		/// <summary>
		/// マウンタ設定
		/// </summary>
		private RoofMountingProfileSystemProperties mountingProfile;

		/// <summary>
		/// 部品リスト設定
		/// </summary>
		private SolarPlantPartsListProperties partsListProperties;

		/// <summary>
		/// モジュールの設定を変更するか
		/// </summary>
		private bool isFixedPrice;

		/// <summary>
		/// コンテナ
		/// </summary>
		private IContainer components;

		/// <summary>
		/// グループボックス
		/// </summary>
		private GroupBox _grpCalculation;

		/// <summary>
		/// 初期値にもどすボタン
		/// </summary>
		private Button _btnDefault;

		/// <summary>
		/// 合計 
		/// </summary>
		private Label _lblSum;

		/// <summary>
		/// 合計 
		/// </summary>
		private NumericEditor _numSum;

		/// <summary>
		/// 横結合金具
		/// </summary>
		private NumericEditor _numCrossClampsCount;

		/// <summary>
		/// 横結合金具
		/// </summary>
		private Label _lblCrossClamps;

		/// <summary>
		/// 横結合金具
		/// </summary>
		private NumericEditor _numCrossClampsPrice;

		/// <summary>
		/// 中間金具
		/// </summary>
		private NumericEditor _numMidClampsCount;

		/// <summary>
		/// 中間金具
		/// </summary>
		private Label _lblMidClamps;

		/// <summary>
		/// 中間金具
		/// </summary>
		private NumericEditor _numMidClampsPrice;

		/// <summary>
		/// 端金具
		/// </summary>
		private NumericEditor _numEndClampsCount;

		/// <summary>
		/// 端金具
		/// </summary>
		private Label _lblEndClamps;

		/// <summary>
		/// 端金具
		/// </summary>
		private NumericEditor _numEndClampsPrice;

		/// <summary>
		/// 単価
		/// </summary>
		private Label _lblCostPerUnit;

		/// <summary>
		/// 屋根フック
		/// </summary>
		private NumericEditor _numRoofHooksCount;

		/// <summary>
		/// PVモジュール
		/// </summary>
		private NumericEditor _numModulesCount;

		/// <summary>
		/// 上レール
		/// </summary>
		private NumericEditor _numUpperProfilesRm;

		/// <summary>
		/// 下レール
		/// </summary>
		private NumericEditor _numLowerProfilesRm;

		/// <summary>
		/// 横結合金具
		/// </summary>
		private Label _label10;

		/// <summary>
		/// 中間金具
		/// </summary>
		private Label _label9;

		/// <summary>
		/// 端金具
		/// </summary>
		private Label _label8;

		/// <summary>
		/// 屋根フック
		/// </summary>
		private Label _label7;

		/// <summary>
		/// モジュール
		/// </summary>
		private Label _lblModuleCost;

		/// <summary>
		/// Each of these four price editors is set up in InitializeComponent with a 100000 maximum
		/// and PriceChanged as its ValueChanged handler. UpdatePrices reads only the price editors,
		/// so the count and length editors only display values.
		/// </summary>
		private NumericEditor _numRoofHookPrice;

		private NumericEditor _numModulePrice;

		private NumericEditor _numUpperProfilePrice;

		private NumericEditor _numLowerProfilePrice;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PlantCalculationDialog() {
			// The dialog holds no data until SetValues is called. UpdateView has no null check, so
			// calling it before SetValues would dereference null fields.
			InitializeComponent();
		}

		/// <summary>
		/// 値をセットするメソッド
		/// </summary>
		/// <param name="item"></param>
		/// <param name="mountingProfile"></param>
		/// <param name="properties"></param>
		/// <param name="isFixedPrice"></param>
		internal void SetValues(BaseSolarPlantProperties item, RoofMountingProfileSystemProperties mountingProfile, SolarPlantPartsListProperties properties, bool isFixedPrice) {
			// All four fields are assigned before UpdateView runs because it reads every one of
			// them. UpdatePrices later writes prices into these same objects.
			plant = item;
			this.mountingProfile = mountingProfile;
			partsListProperties = properties;
			this.isFixedPrice = isFixedPrice;
			UpdateView();
		}

		/// <summary>
		/// 画面を更新するメソッド
		/// </summary>
		internal void UpdateView() {
			// Setting editor values below raises ValueChanged and so PriceChanged; this flag stops
			// that from re-entering while the view is filled.
			if (updating) {
				// Returning here means a call made while UpdatePrices is running does nothing, not
				// even a refresh afterwards.
				return;
			}
			updating = true;
			// The main rail follows the profile direction. The upper rail shows a length only when
			// the cross direction is the other one, otherwise 0. For example, horizontal profiles
			// with vertical cross profiles show TotalProfileLengthH as lower and
			// TotalProfileLengthV as upper.
			if (mountingProfile.ProfileDirection == MountingDirection.Horizontal) {
				_numLowerProfilesRm.Value = plant.MountingResult.TotalProfileLengthH;
				_numUpperProfilesRm.Value = mountingProfile.CrossProfileDirection == MountingDirection.Vertical ? plant.MountingResult.TotalProfileLengthV : 0;
			} else {
				_numLowerProfilesRm.Value = plant.MountingResult.TotalProfileLengthV;
				_numUpperProfilesRm.Value = mountingProfile.CrossProfileDirection == MountingDirection.Horizontal ? plant.MountingResult.TotalProfileLengthH : 0;
			}
			_numModulesCount.Value = plant.GetNumberOfModules();
			// The counts come from the sizes of the mounting result's position lists. For example,
			// 12 anchor positions show as 12 roof hooks.
			_numRoofHooksCount.Value = plant.MountingResult.AnchorPositions.Count;
			_numEndClampsCount.Value = plant.MountingResult.EndClampPositions.Count;
			_numMidClampsCount.Value = plant.MountingResult.MidClampPositions.Count;
			_numCrossClampsCount.Value = plant.MountingResult.RailClampPositions.Count;
			// Prices always come from the parts-list settings, never from the module's own price,
			// so the module editor shows ModulePrice even when the module holds another price.
			_numModulePrice.Value = partsListProperties.ModulePrice;
			_numRoofHookPrice.Value = partsListProperties.AnchorPrice;
			// The lower rail price maps to ProfileRmPrice and the upper rail price to
			// UpperProfileRmPrice. UpdatePrices uses the same pairing, so changing one side alone
			// would swap the rails.
			_numLowerProfilePrice.Value = partsListProperties.ProfileRmPrice;
			_numUpperProfilePrice.Value = partsListProperties.UpperProfileRmPrice;
			_numMidClampsPrice.Value = partsListProperties.MidClampPrice;
			_numEndClampsPrice.Value = partsListProperties.EndClampPrice;
			_numCrossClampsPrice.Value = partsListProperties.CrossClampPrice;
			// The parts list is rebuilt from the current prices before its sum is read, so the
			// total matches what is shown.
			PartsListCreator.GenerateList(plant, mountingProfile, partsListProperties);
			// The sum editor is capped at 100000 by its MaxValue.
			_numSum.Value = (double) partsListProperties.PartsList.Sum;
			// Clearing the flag lets later user edits reach UpdatePrices again.
			updating = false;
		}

		/// <summary>
		/// 価格を見直すメソッド
		/// </summary>
		public void UpdatePrices() {
			// The null check covers price events that fire before SetValues has supplied the data,
			// such as during InitializeComponent.
			if (updating || mountingProfile == null) {
				return;
			}
			// Setting updating here keeps UpdateView from running while prices are being written
			// back.
			updating = true;
			// Every price is written back on each call, not just the one that changed, so the
			// parts-list settings always match all the editors together.
			partsListProperties.AnchorPrice = _numRoofHookPrice.Value;
			partsListProperties.CrossClampPrice = _numCrossClampsPrice.Value;
			partsListProperties.EndClampPrice = _numEndClampsPrice.Value;
			partsListProperties.MidClampPrice = _numMidClampsPrice.Value;
			partsListProperties.ModulePrice = _numModulePrice.Value;
			// Uses the same lower/upper pairing as UpdateView.
			partsListProperties.ProfileRmPrice = _numLowerProfilePrice.Value;
			partsListProperties.UpperProfileRmPrice = _numUpperProfilePrice.Value;
			// A fixed price leaves the module's own price alone and changes only the parts-list
			// price; Module may be null, so it is checked.
			if (!isFixedPrice && mountingProfile.SystemSettings.Module != null) {
				mountingProfile.SystemSettings.Module.Price = _numModulePrice.Value;
			}
			// The same rebuild-then-read order as UpdateView, so the shown total uses the prices
			// just entered.
			PartsListCreator.GenerateList(plant, mountingProfile, partsListProperties);
			_numSum.Value = (double) partsListProperties.PartsList.Sum;
			// UpdatePrices only changes the sum editor, which has no ValueChanged handler, so no
			// further update runs after the flag is cleared.
			updating = false;
		}

		/// <summary>
		/// 初期値に戻すボタンを押したときの処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DefaultButtonClick(object sender, EventArgs e) {
			// These args are built only to carry the config category into ReadDefaults.
			CyDialogDefaultsEventArgs args = new CyDialogDefaultsEventArgs();
			// The second index argument is passed as true when looking up the custom category
			// built for these parts-list properties.
			args.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(Brivelin.CyUtil.Configuration.CyConfigCategoryType.Custom, partsListProperties), true];
			// The stored defaults are read back here and the editors and total are refreshed.
			partsListProperties.ReadDefaults(args);
			// UpdateView holds the updating flag while it writes the reset prices, so they are not
			// passed through UpdatePrices and the module's own price stays as it was.
			UpdateView();
		}

		/// <summary>
		/// 価格変わった時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PriceChanged(object sender, EventArgs e) {
			// All price editors share this handler, so any price edit rebuilds the whole parts
			// list.
			UpdatePrices();
		}

		/// <summary>
		/// メモリの開放
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) {
			// The designer container is disposed only when disposing, since during finalization
			// other managed objects may already be gone.
			if (disposing && components != null) {
				// This disposes the components the designer container holds.
				components.Dispose();
			}
			// The base dispose runs last, after the container has been released.
			base.Dispose(disposing);
		}

		/// <summary>
		/// イニシャライザー
		/// </summary>
		private void InitializeComponent() {
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(PlantCalculationDialog));
			this._grpCalculation = new System.Windows.Forms.GroupBox();
			this._btnDefault = new System.Windows.Forms.Button();
			this._lblSum = new System.Windows.Forms.Label();
			this._numSum = new CyGUI.Controls.NumericEditor();
			this._numCrossClampsCount = new CyGUI.Controls.NumericEditor();
			this._lblCrossClamps = new System.Windows.Forms.Label();
			this._numCrossClampsPrice = new CyGUI.Controls.NumericEditor();
			this._numMidClampsCount = new CyGUI.Controls.NumericEditor();
			this._lblMidClamps = new System.Windows.Forms.Label();
			this._numMidClampsPrice = new CyGUI.Controls.NumericEditor();
			this._numEndClampsCount = new CyGUI.Controls.NumericEditor();
			this._lblEndClamps = new System.Windows.Forms.Label();
			this._numEndClampsPrice = new CyGUI.Controls.NumericEditor();
			this._lblCostPerUnit = new System.Windows.Forms.Label();
			this._numRoofHooksCount = new CyGUI.Controls.NumericEditor();
			this._numModulesCount = new CyGUI.Controls.NumericEditor();
			this._numUpperProfilesRm = new CyGUI.Controls.NumericEditor();
			this._numLowerProfilesRm = new CyGUI.Controls.NumericEditor();
			this._label10 = new System.Windows.Forms.Label();
			this._label9 = new System.Windows.Forms.Label();
			this._label8 = new System.Windows.Forms.Label();
			this._label7 = new System.Windows.Forms.Label();
			this._lblModuleCost = new System.Windows.Forms.Label();
			this._numRoofHookPrice = new CyGUI.Controls.NumericEditor();
			this._numModulePrice = new CyGUI.Controls.NumericEditor();
			this._numUpperProfilePrice = new CyGUI.Controls.NumericEditor();
			this._numLowerProfilePrice = new CyGUI.Controls.NumericEditor();
			this._grpCalculation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._numSum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numCrossClampsCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numCrossClampsPrice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numMidClampsCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numMidClampsPrice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numEndClampsCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numEndClampsPrice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numRoofHooksCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numModulesCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numUpperProfilesRm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numLowerProfilesRm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numRoofHookPrice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numModulePrice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numUpperProfilePrice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numLowerProfilePrice)).BeginInit();
			this.SuspendLayout();
			// 
			// _grpCalculation
			// 
			this._grpCalculation.Controls.Add(this._btnDefault);
			this._grpCalculation.Controls.Add(this._lblSum);
			this._grpCalculation.Controls.Add(this._numSum);
			this._grpCalculation.Controls.Add(this._numCrossClampsCount);
			this._grpCalculation.Controls.Add(this._lblCrossClamps);
			this._grpCalculation.Controls.Add(this._numCrossClampsPrice);
			this._grpCalculation.Controls.Add(this._numMidClampsCount);
			this._grpCalculation.Controls.Add(this._lblMidClamps);
			this._grpCalculation.Controls.Add(this._numMidClampsPrice);
			this._grpCalculation.Controls.Add(this._numEndClampsCount);
			this._grpCalculation.Controls.Add(this._lblEndClamps);
			this._grpCalculation.Controls.Add(this._numEndClampsPrice);
			this._grpCalculation.Controls.Add(this._lblCostPerUnit);
			this._grpCalculation.Controls.Add(this._numRoofHooksCount);
			this._grpCalculation.Controls.Add(this._numModulesCount);
			this._grpCalculation.Controls.Add(this._numUpperProfilesRm);
			this._grpCalculation.Controls.Add(this._numLowerProfilesRm);
			this._grpCalculation.Controls.Add(this._label10);
			this._grpCalculation.Controls.Add(this._label9);
			this._grpCalculation.Controls.Add(this._label8);
			this._grpCalculation.Controls.Add(this._label7);
			this._grpCalculation.Controls.Add(this._lblModuleCost);
			this._grpCalculation.Controls.Add(this._numRoofHookPrice);
			this._grpCalculation.Controls.Add(this._numModulePrice);
			this._grpCalculation.Controls.Add(this._numUpperProfilePrice);
			this._grpCalculation.Controls.Add(this._numLowerProfilePrice);
			resources.ApplyResources(this._grpCalculation, "grpCalculation");
			this._grpCalculation.Name = "grpCalculation";
			this._grpCalculation.TabStop = false;
			// 
			// _btnDefault
			// 
			resources.ApplyResources(this._btnDefault, "btnDefault");
			this._btnDefault.Name = "btnDefault";
			this._btnDefault.UseVisualStyleBackColor = true;
			this._btnDefault.Click += new System.EventHandler(this.DefaultButtonClick);
			// 
			// _lblSum
			// 
			resources.ApplyResources(this._lblSum, "lblSum");
			this._lblSum.Name = "lblSum";
			// 
			// _numSum
			// 
			this._numSum.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numSum, "numSum");
			this._numSum.MaxValue = 100000D;
			this._numSum.Name = "numSum";
			this._numSum.ValueType = CyGUI.Controls.NumericValueType.Price;
			// 
			// _numCrossClampsCount
			// 
			this._numCrossClampsCount.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numCrossClampsCount, "numCrossClampsCount");
			this._numCrossClampsCount.Name = "numCrossClampsCount";
			// 
			// _lblCrossClamps
			// 
			resources.ApplyResources(this._lblCrossClamps, "lblCrossClamps");
			this._lblCrossClamps.Name = "lblCrossClamps";
			// 
			// _numCrossClampsPrice
			// 
			this._numCrossClampsPrice.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numCrossClampsPrice, "numCrossClampsPrice");
			this._numCrossClampsPrice.MaxValue = 100000D;
			this._numCrossClampsPrice.Name = "numCrossClampsPrice";
			this._numCrossClampsPrice.ValueType = CyGUI.Controls.NumericValueType.Price;
			this._numCrossClampsPrice.ValueChanged += new System.EventHandler(this.PriceChanged);
			// 
			// _numMidClampsCount
			// 
			this._numMidClampsCount.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numMidClampsCount, "numMidClampsCount");
			this._numMidClampsCount.Name = "numMidClampsCount";
			// 
			// _lblMidClamps
			// 
			resources.ApplyResources(this._lblMidClamps, "lblMidClamps");
			this._lblMidClamps.Name = "lblMidClamps";
			// 
			// _numMidClampsPrice
			// 
			this._numMidClampsPrice.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numMidClampsPrice, "numMidClampsPrice");
			this._numMidClampsPrice.MaxValue = 100000D;
			this._numMidClampsPrice.Name = "numMidClampsPrice";
			this._numMidClampsPrice.ValueType = CyGUI.Controls.NumericValueType.Price;
			this._numMidClampsPrice.ValueChanged += new System.EventHandler(this.PriceChanged);
			// 
			// _numEndClampsCount
			// 
			this._numEndClampsCount.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numEndClampsCount, "numEndClampsCount");
			this._numEndClampsCount.Name = "numEndClampsCount";
			// 
			// _lblEndClamps
			// 
			resources.ApplyResources(this._lblEndClamps, "lblEndClamps");
			this._lblEndClamps.Name = "lblEndClamps";
			// 
			// _numEndClampsPrice
			// 
			this._numEndClampsPrice.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numEndClampsPrice, "numEndClampsPrice");
			this._numEndClampsPrice.MaxValue = 100000D;
			this._numEndClampsPrice.Name = "numEndClampsPrice";
			this._numEndClampsPrice.ValueType = CyGUI.Controls.NumericValueType.Price;
			this._numEndClampsPrice.ValueChanged += new System.EventHandler(this.PriceChanged);
			// 
			// _lblCostPerUnit
			// 
			resources.ApplyResources(this._lblCostPerUnit, "lblCostPerUnit");
			this._lblCostPerUnit.Name = "lblCostPerUnit";
			// 
			// _numRoofHooksCount
			// 
			this._numRoofHooksCount.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numRoofHooksCount, "numRoofHooksCount");
			this._numRoofHooksCount.Name = "numRoofHooksCount";
			// 
			// _numModulesCount
			// 
			this._numModulesCount.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numModulesCount, "numModulesCount");
			this._numModulesCount.Name = "numModulesCount";
			// 
			// _numUpperProfilesRm
			// 
			this._numUpperProfilesRm.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numUpperProfilesRm, "numUpperProfilesRm");
			this._numUpperProfilesRm.Name = "numUpperProfilesRm";
			// 
			// _numLowerProfilesRm
			// 
			this._numLowerProfilesRm.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numLowerProfilesRm, "numLowerProfilesRm");
			this._numLowerProfilesRm.Name = "numLowerProfilesRm";
			// 
			// _label10
			// 
			resources.ApplyResources(this._label10, "label10");
			this._label10.Name = "label10";
			// 
			// _label9
			// 
			resources.ApplyResources(this._label9, "label9");
			this._label9.Name = "label9";
			// 
			// _label8
			// 
			resources.ApplyResources(this._label8, "label8");
			this._label8.Name = "label8";
			// 
			// _label7
			// 
			resources.ApplyResources(this._label7, "label7");
			this._label7.Name = "label7";
			// 
			// _lblModuleCost
			// 
			resources.ApplyResources(this._lblModuleCost, "lblModuleCost");
			this._lblModuleCost.Name = "lblModuleCost";
			// 
			// _numRoofHookPrice
			// 
			this._numRoofHookPrice.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numRoofHookPrice, "numRoofHookPrice");
			this._numRoofHookPrice.MaxValue = 100000D;
			this._numRoofHookPrice.Name = "numRoofHookPrice";
			this._numRoofHookPrice.ValueType = CyGUI.Controls.NumericValueType.Price;
			this._numRoofHookPrice.ValueChanged += new System.EventHandler(this.PriceChanged);
			// 
			// _numModulePrice
			// 
			this._numModulePrice.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numModulePrice, "numModulePrice");
			this._numModulePrice.MaxValue = 100000D;
			this._numModulePrice.Name = "numModulePrice";
			this._numModulePrice.ValueType = CyGUI.Controls.NumericValueType.Price;
			this._numModulePrice.ValueChanged += new System.EventHandler(this.PriceChanged);
			// 
			// _numUpperProfilePrice
			// 
			this._numUpperProfilePrice.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numUpperProfilePrice, "numUpperProfilePrice");
			this._numUpperProfilePrice.MaxValue = 100000D;
			this._numUpperProfilePrice.Name = "numUpperProfilePrice";
			this._numUpperProfilePrice.ValueType = CyGUI.Controls.NumericValueType.Price;
			this._numUpperProfilePrice.ValueChanged += new System.EventHandler(this.PriceChanged);
			// 
			// _numLowerProfilePrice
			// 
			this._numLowerProfilePrice.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._numLowerProfilePrice, "numLowerProfilePrice");
			this._numLowerProfilePrice.MaxValue = 100000D;
			this._numLowerProfilePrice.Name = "numLowerProfilePrice";
			this._numLowerProfilePrice.ValueType = CyGUI.Controls.NumericValueType.Price;
			this._numLowerProfilePrice.ValueChanged += new System.EventHandler(this.PriceChanged);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._grpCalculation);
			this.Name = "PlantCalculationDialog";
			this.Controls.SetChildIndex(this._grpCalculation, 0);
			this._grpCalculation.ResumeLayout(false);
			this._grpCalculation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._numSum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numCrossClampsCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numCrossClampsPrice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numMidClampsCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numMidClampsPrice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numEndClampsCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numEndClampsPrice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numRoofHooksCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numModulesCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numUpperProfilesRm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numLowerProfilesRm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numRoofHookPrice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numModulePrice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numUpperProfilePrice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numLowerProfilePrice)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
