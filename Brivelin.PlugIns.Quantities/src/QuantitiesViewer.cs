/*
 * Shows a tree of checkable model items beside a tree of quantity options, and keeps a
 * BQuantitiesVisualizer object in the document's foil in step with both. When either tree's
 * selection changes, ModelChanged looks up the visualizer, or creates one. It copies the checked
 * items and visible flags into the visualizer's properties, and then reinserts it into the view
 * managers. When nothing is checked or no option is visible, ModelChanged removes the visualizer
 * instead. The Document setter loads both trees from the stored visualizer's properties, or from
 * the defaults. ShowDetails writes the formulas and results for the checked stories into a modal
 * text dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Quantities;
using Brivelin.CyUtil;
using Brivelin.CyAEC.Collections;
using Brivelin.CySolid;
using Brivelin.CyAEC.Model;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Quantities
{
    /// <summary>
    /// AEC 模型的工程量统计的查看控件。
    /// A control that shows the quantities of the AEC model.
    /// </summary>
    [ToolboxItem(true)]
    public class QuantitiesViewer : UserControl
    {
        #region QuantitiesViewer: Constructors and Destructors

        /// <summary>
        /// 初始化工程量统计器。
        /// Initializes a quantities viewer.
        /// </summary>
        public QuantitiesViewer()
        {
            InitializeComponent();
        }

        #endregion

        #region QuantitiesViewer: Properties

        /// <summary>
        /// 获得或设置此控件使用的文档对象。
        /// Gets or sets the document object this control use.
        /// </summary>
        /// <returns>
        /// 文档对象。
        /// The document.
        /// </returns>
        [Browsable(false)]
        public Document Document
        {
            get
            {
                return m_document;
            }
            set
            {
                // Only assigning a different document reloads the trees, and this includes
                // assigning null.
                if (m_document != value)
                {
                    m_document = value;
                    // The model tree gets the new document before its CheckedItems are assigned
                    // below.
                    m_aecModelTree.Document = m_document;

                    if (m_document != null)
                    {
                        // GetQuantitiesVisualizer returns null for an embedded document, so an
                        // embedded document always falls through to the defaults.
                        BQuantitiesVisualizer visualizer = GetQuantitiesVisualizer();
                        if (visualizer != null && visualizer.VisualizerProps != null)
                        {
                            m_aecModelTree.CheckedItems = visualizer.VisualizerProps.CheckedModelNodes;
                            m_visibilityTree.Visibilities = visualizer.VisualizerProps.Visibilities;
                        }
                        else
                        {
                            m_aecModelTree.CheckedItems = null;
                            // The visibility tree's setter stores value.Copy(), so later check-box
                            // edits change that copy rather than the shared default list.
                            m_visibilityTree.Visibilities = Quantities.DefaultVisualizerProperties.Visibilities;
                        }
                    }
                    else
                    {
                        // A null list makes the tree clear its nodes and return at once; the
                        // tree's stored list and the model tree's checked items are not reset
                        // here.
                        m_visibilityTree.Visibilities = null;
                    }
                }
            }
        }

        #endregion

        #region QuantitiesViewer: Public Methods

        /// <summary>
        /// 该方法在 AEC 模型改变时调用。
        /// This event occurs when the AEC model changed.
        /// </summary>
        public void OnAECModelChanged()
        {
            // This only rebuilds the model tree; quantities are recomputed later, when a check-box
            // change reaches ModelChanged.
            m_aecModelTree.UpdateTree();
        }

        /// <summary>
        /// 弹出工程量的计算明细对话框。
        /// This method pops up the details dialog of the quantities.
        /// </summary>
        public void ShowDetails()
        {
            // Builds the report in this order: for each visible option, a heading; then, for each
            // foil among the checked story objects, the matching elements with their formulas and
            // results.
            DetailsForm detailsForm = new DetailsForm();

            BQuantitiesVisualizer visualizer = GetQuantitiesVisualizer();
            if (visualizer != null)
            {
                QuantitiesVisualizerProperties props = visualizer.VisualizerProps;
                if (props != null)
                {
                    StringBuilder sb = new StringBuilder();
                    // Only entries that are BFoil are walked below; any other object in this list
                    // is skipped.
                    BaseObjectCollList baseObjectList = props.GetCheckedStoryObjects();

                    foreach (QuantitiesVisibility visibility in props.Visibilities)
                    {
                        if (visibility.Visible)
                        {
                            sb.AppendLine(string.Empty);
                            sb.AppendLine(visibility.SubTypeName);
                            // The heading is underlined with one '=' per character, so a
                            // nine-character SubTypeName gets nine '='.
                            for (int i = 0; i < visibility.SubTypeName.Length; i++)
                            {
                                sb.Append("=");
                            }
                            sb.Append(Environment.NewLine);
                            sb.AppendLine(string.Empty);

                            foreach (IBaseObject baseObj in baseObjectList)
                            {
                                BFoil foil = baseObj as BFoil;
                                if (foil != null)
                                {
                                    // True means the foil's header line has not been written yet;
                                    // it is cleared after the first matching child.
                                    bool groupNameShown = true;
                                    // An unnamed foil with no document counts as empty; each
                                    // matching child then writes its own DialogTitle header
                                    // instead of one shared foil header.
                                    bool bEmptyFoil = string.IsNullOrEmpty(foil.Name) && foil.Document == null;
                                    foreach (IBaseObject childBaseObj in foil.BaseObjectList)
                                    {
                                        Type type = childBaseObj.GetType();
                                        // An element matches on its exact type or on any subclass
                                        // of the option's BaseObjectType.
                                        if (type == visibility.BaseObjectType || type.IsSubclassOf(visibility.BaseObjectType))
                                        {
                                            if (groupNameShown || bEmptyFoil)
                                            {
                                                if (bEmptyFoil)
                                                {
                                                    sb.AppendLine(((BaseObject)childBaseObj).DialogTitle + ":");
                                                    sb.AppendLine(string.Empty);
                                                }
                                                else
                                                {
                                                    sb.AppendLine(foil.NameExtended + ":");
                                                    sb.AppendLine(string.Empty);
                                                }
                                                groupNameShown = false;
                                            }

                                            BRoom room = childBaseObj as BRoom;
                                            // In a named foil, rooms also get their own title line
                                            // under the foil header.
                                            if (!bEmptyFoil && room != null)
                                            {
                                                sb.AppendLine(room.DialogTitle + ":");
                                            }

                                            bool bShown = false;
                                            switch (visibility.QuantitiesType)
                                            {
                                                case QuantitiesType.Area:
                                                    IAreaProvider areaProvider = childBaseObj as IAreaProvider;
                                                    // Inside the switch, continue moves the foreach on
                                                    // to the next child, so the blank line added for
                                                    // !bShown is skipped as well.
                                                    if (areaProvider == null)
                                                        continue;
                                                    AreaResult areaInfo = areaProvider.GetAreaResult(visibility.Params);
                                                    if (areaInfo != null)
                                                    {
                                                        sb.AppendLine(areaInfo.Formula);
                                                        sb.AppendLine("= " + FormatArea(areaInfo.Area));
                                                        sb.AppendLine(string.Empty);
                                                        bShown = true;
                                                    }
                                                    break;

                                                case QuantitiesType.Length:
                                                    ILengthProvider lengthProvider = childBaseObj as ILengthProvider;
                                                    if (lengthProvider == null)
                                                        continue;
                                                    LengthResult lengthInfo = lengthProvider.GetLengthResult(visibility.Params);
                                                    if (lengthInfo != null)
                                                    {
                                                        sb.AppendLine(lengthInfo.Formula);
                                                        // Each polygon length is written on its own line,
                                                        // the first prefixed "=   " and each later one "  +
                                                        // "; for example, two polygons give "=   <first>"
                                                        // then "  + <second>", and no total line follows.
                                                        for (int i = 0; i < lengthInfo.Polygons.Count; i++)
                                                        {
                                                            if (i == 0)
                                                            {
                                                                sb.AppendLine("=   " + FormatLength(lengthInfo.Polygons[i].Length));
                                                            }
                                                            else
                                                            {
                                                                sb.AppendLine("  + " + FormatLength(lengthInfo.Polygons[i].Length));
                                                            }
                                                        }
                                                        sb.AppendLine(string.Empty);
                                                        bShown = true;
                                                    }
                                                    break;

                                                case QuantitiesType.Volume:
                                                    IVolumeProvider volumeProvider = childBaseObj as IVolumeProvider;
                                                    if (volumeProvider == null)
                                                        continue;
                                                    VolumeResult volumeInfo = volumeProvider.GetVolumeResult(visibility.Params);
                                                    // The volume is computed from the result's Solid, so
                                                    // a result without a Solid is treated like no
                                                    // result.
                                                    if (volumeInfo != null && volumeInfo.Solid != null)
                                                    {
                                                        sb.AppendLine(volumeInfo.Formula);
                                                        sb.AppendLine("= " + FormatVolume(volumeInfo.Solid.Volume()));
                                                        sb.AppendLine(string.Empty);
                                                        bShown = true;
                                                    }
                                                    break;
                                            }

                                            // If the provider returned null, only a blank
                                            // separator line is written.
                                            if (!bShown)
                                            {
                                                sb.AppendLine(string.Empty);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // If a visualizer exists but has no properties, no text is assigned and the
                    // dialog opens with whatever text the form already holds.
                    detailsForm.detailsTextBox.Text = sb.ToString();
                }
            }
            else
            {
                detailsForm.detailsTextBox.Text = "算量数据缺失";
            }

            // The dialog is modal and owned by the application's MDI window.
            detailsForm.ShowDialog(Application.MDIWindow);
        }

        #endregion

        #region QuantitiesViewer: Protected Methods

        /// <summary>
        /// Both tree events route to ModelChanged, so checking a model item and toggling an option
        /// run the same update.
        /// </summary>
        void m_aecModelTree_CheckedItemsChanged(object sender, EventArgs e)
        {
            ModelChanged();
        }

        private void m_visibilityTree_VisibilitiesChanged(object sender, EventArgs e)
        {
            ModelChanged();
        }

        /// <summary>
        /// Edits the visualizer's own properties when one exists; otherwise it edits the shared
        /// defaults, which AddQuantitiesVisualizer uses for any visualizer created later.
        /// </summary>
        private void bn_btnSettings_Click(object sender, EventArgs e)
        {
            BQuantitiesVisualizer visualizer = GetQuantitiesVisualizer();
            if (visualizer != null)
            {
                visualizer.ShowDialog(Application.MDIWindow);
            }
            else
            {
                Quantities.DefaultVisualizerProperties.ShowDialog(Application.MDIWindow);
            }
        }

        private void bn_btnDetails_Click(object sender, EventArgs e)
        {
            ShowDetails();
        }

        #endregion

        #region QuantitiesViewer: Private Methods

        /// <summary>
        /// Returns null when there is no document or the document has no foil; otherwise it creates
        /// a visualizer from the default properties and inserts it with an undo text taken from
        /// resources.
        /// </summary>
        private BQuantitiesVisualizer AddQuantitiesVisualizer()
        {
            if (m_document == null)
                return null;

            if (m_document.FoilInternal == null)
                return null;

            BQuantitiesVisualizer visualizer = new BQuantitiesVisualizer(m_document, Quantities.DefaultVisualizerProperties);
            m_document.InsertInternally(visualizer, ResourceHelper.GetString("strVisualizerUndoText"));

            return visualizer;
        }

        /// <summary>
        /// Returns the first BQuantitiesVisualizer in the foil's object list, or null when the
        /// document is missing, is embedded or has no foil. If the found visualizer has no
        /// VisualizerProps, a new QuantitiesVisualizerProperties is added to its Properties before
        /// it is returned.
        /// </summary>
        private BQuantitiesVisualizer GetQuantitiesVisualizer()
        {
            if (m_document == null || m_document.IsEmbedded)
                return null;

            BFoil foil = m_document.FoilInternal;

            if (foil == null)
            {
                return null;
            }

            foreach (IBaseObject baseObj in foil.BaseObjectList)
            {
                if (baseObj is BQuantitiesVisualizer)
                {
                    BQuantitiesVisualizer qv = (BQuantitiesVisualizer)baseObj;
                    if (qv.VisualizerProps == null)
                    {
                        qv.Properties.Add(new QuantitiesVisualizerProperties());
                    }
                    return baseObj as BQuantitiesVisualizer;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes the visualizer found by GetQuantitiesVisualizer, using UndoMode.NonCancel.
        /// </summary>
        private void RemoveQuantitiesVisualizer()
        {
            if (m_document == null)
                return;

            BQuantitiesVisualizer visualizer = GetQuantitiesVisualizer();
            if (visualizer != null)
            {
                m_document.Remove(visualizer, Document.UndoMode.NonCancel);
            }
        }

        /// <summary>
        /// Both branches disable the view managers for the whole update. They re-enable them in
        /// finally only when DisableAllViewMans returned true, so an exception inside the update
        /// still re-enables them.
        /// </summary>
        private void ModelChanged()
        {
            // 若存在选择的构件项目并且统计选项已经指定，则重新计算工程量。
            if (m_aecModelTree.CheckedItems.Count > 0 && m_visibilityTree.Visibilities.AnyItemVisible())
            {
                // A visualizer is created only when there is something to show;
                // AddQuantitiesVisualizer may still return null, and then nothing is updated.
                BQuantitiesVisualizer visualizer = GetQuantitiesVisualizer();

                if (visualizer == null)
                {
                    visualizer = AddQuantitiesVisualizer();
                }

                if (visualizer != null && m_document != null)
                {
                    bool bViewManEnableSwitch = m_document.DisableAllViewMans(ViewManEnableToggleFlags.ALL);
                    try
                    {
                        // The visualizer is taken out of the view managers while its properties
                        // change and inserted again afterwards.
                        m_document.ViewManRemove(visualizer, false);
                        // Clear followed by AddRange replaces the stored checked nodes instead of
                        // merging them. CopyVisibleFlagsFrom carries over only the visible flags
                        // from the tree's list.
                        visualizer.VisualizerProps.CheckedModelNodes.Clear();
                        visualizer.VisualizerProps.CheckedModelNodes.AddRange(m_aecModelTree.CheckedItems);
                        visualizer.VisualizerProps.Visibilities.CopyVisibleFlagsFrom(m_visibilityTree.Visibilities);
                        m_document.ViewManInsert(visualizer, false);
                        // Element transparency and hiding are applied after the visualizer is
                        // reinserted, and only when AutoAdjustElements is set.
                        if (visualizer.VisualizerProps.AutoAdjustElements)
                            AdjustElements(visualizer.VisualizerProps);
                    }
                    finally
                    {
                        if (bViewManEnableSwitch)
                        {
                            m_document.EnableAllViewMans(true);
                        }
                    }
                }
            }
            else
            {
                bool bViewManEnableSwitch = m_document.DisableAllViewMans(ViewManEnableToggleFlags.ALL);
                try
                {
                    BQuantitiesVisualizer visualizer = GetQuantitiesVisualizer();
                    if (visualizer != null)
                    {
                        // Element display is reset before the visualizer is removed, because
                        // AdjustElements reads the checked stories from the visualizer's
                        // properties.
                        if (visualizer.VisualizerProps.AutoAdjustElements)
                            AdjustElements(visualizer.VisualizerProps, true);
                        RemoveQuantitiesVisualizer();
                    }
                }
                finally
                {
                    if (bViewManEnableSwitch)
                    {
                        m_document.EnableAllViewMans(true);
                    }
                }
            }
        }

        /// <summary>
        /// For every child of every checked story foil: an element whose type is in the invisible
        /// list is removed from the view managers. A construction element is removed, has its
        /// transparency set according to the transparent list, and is inserted again. With remove
        /// set, both lists are empty, so nothing is hidden and every construction element is
        /// reinserted with transparency off.
        /// </summary>
        private void AdjustElements(QuantitiesVisualizerProperties props, bool remove = false)
        {
            BaseObjectCollList baseObjectList = props.GetCheckedStoryObjects();

            // Contains receives the element's runtime type, so an element matches only when that
            // type is in the list.
            TypeList applyTypeList = remove ? new TypeList() : props.GetTransparentObjectTypes();
            TypeList ignoreTypeList = remove ? new TypeList() : props.GetInvisibleObjectTypes();

            foreach (IBaseObject baseObj in baseObjectList)
            {
                BFoil foil = baseObj as BFoil;
                if (foil != null)
                {
                    foreach (IBaseObject childBaseObj in foil.BaseObjectList)
                    {
                        Type type = childBaseObj.GetType();
                        if (ignoreTypeList.Contains(type))
                        {
                            m_document.ViewManRemove(childBaseObj as BaseObject, false);
                        }
                        else
                        {
                            BConstructionalElement element = childBaseObj as BConstructionalElement;
                            if (element != null)
                            {
                                // Removing the element before changing TransparentVisualization
                                // and inserting it afterwards makes the view managers take up the
                                // new flag.
                                m_document.ViewManRemove(childBaseObj as BaseObject, false);
                                if (applyTypeList.Contains(type))
                                {
                                    element.TransparentVisualization = true;
                                }
                                else
                                {
                                    element.TransparentVisualization = false;
                                }
                                m_document.ViewManInsert(childBaseObj as BaseObject, false);
                            }
                        }
                    }
                }
            }
        }

        string FormatLength(double len)
        {
            return FormatValue(UnitType.LENGTH, len);
        }

        string FormatArea(double area)
        {
            return FormatValue(UnitType.AREA, area);
        }

        string FormatVolume(double vol)
        {
            return FormatValue(UnitType.VOLUME, vol);
        }

        /// <summary>
        /// Uses the unit configured in the application settings for this unit type. Without one, it
        /// formats with two decimals and a fixed label; for example, an area of 12.3456 gives
        /// "12.35 m²", with the current culture's decimal separator.
        /// </summary>
        static string FormatValue(UnitType unitType, double val)
        {
            // The Units table is indexed by the UnitType's integer value.
            Brivelin.CyUtil.Unit unit = Application.Settings.Unit.Units[(int)unitType];
            if (unit != null)
            {
                return unit.FormatValue(val, true);
            }
            else
            {
                return string.Format(CultureInfo.CurrentCulture, "{0:##0.00} {1}", val, UnitTypeLabel(unitType));
            }
        }

        /// <summary>
        /// LENGTH and any unlisted unit type get "m".
        /// </summary>
        static string UnitTypeLabel(UnitType unitType)
        {
            switch (unitType)
            {
                case UnitType.AREA:
                    return "m²";
                case UnitType.VOLUME:
                    return "m³";
                case UnitType.LENGTH:
                default:
                    return "m";
            }
        }
        #endregion

        #region QuantitiesViewer: Components

        /// <summary>
        /// Layout and texts come from resources. The check boxes on both trees and the three event
        /// subscriptions connect the UI to ModelChanged and ShowDetails.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuantitiesViewer));
            this.m_aecModelTree = new Brivelin.CyAEC.Model.AECModelTree();
            this.m_lblScope = new System.Windows.Forms.Label();
            this.m_btnSettings = new System.Windows.Forms.Button();
            this.m_lblChoice = new System.Windows.Forms.Label();
            this.m_visibilityTree = new Brivelin.PlugIns.Quantities.QuantitiesVisibilityTree();
            this.m_btnDetails = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_aecModelTree
            // 
            resources.ApplyResources(this.m_aecModelTree, "aecModelTree");
            this.m_aecModelTree.CheckBoxes = true;
            this.m_aecModelTree.Name = "aecModelTree";
            this.m_aecModelTree.CheckedItemsChanged += new System.EventHandler(this.m_aecModelTree_CheckedItemsChanged);
            // 
            // m_lblScope
            // 
            resources.ApplyResources(this.m_lblScope, "lblScope");
            this.m_lblScope.Name = "lblScope";
            // 
            // m_btnSettings
            // 
            resources.ApplyResources(this.m_btnSettings, "btnSettings");
            this.m_btnSettings.Name = "btnSettings";
            this.m_btnSettings.UseVisualStyleBackColor = true;
            this.m_btnSettings.Click += new System.EventHandler(this.bn_btnSettings_Click);
            // 
            // m_lblChoice
            // 
            resources.ApplyResources(this.m_lblChoice, "lblChoice");
            this.m_lblChoice.Name = "lblChoice";
            // 
            // m_visibilityTree
            // 
            resources.ApplyResources(this.m_visibilityTree, "quantitiesVisibilityTree");
            this.m_visibilityTree.CheckBoxes = true;
            this.m_visibilityTree.Name = "quantitiesVisibilityTree";
            this.m_visibilityTree.VisibilitiesChanged += new System.EventHandler(this.m_visibilityTree_VisibilitiesChanged);
            // 
            // m_btnDetails
            // 
            resources.ApplyResources(this.m_btnDetails, "btnDetails");
            this.m_btnDetails.Name = "btnDetails";
            this.m_btnDetails.UseVisualStyleBackColor = true;
            this.m_btnDetails.Click += new System.EventHandler(this.bn_btnDetails_Click);
            // 
            // QuantitiesViewer
            // 
            this.Controls.Add(this.m_btnDetails);
            this.Controls.Add(this.m_visibilityTree);
            this.Controls.Add(this.m_lblChoice);
            this.Controls.Add(this.m_btnSettings);
            this.Controls.Add(this.m_lblScope);
            this.Controls.Add(this.m_aecModelTree);
            this.Name = "QuantitiesViewer";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region QuantitiesViewer: Private Fields

        AECModelTree m_aecModelTree;
        Label m_lblScope;
        Button m_btnSettings;
        Label m_lblChoice;
        QuantitiesVisibilityTree m_visibilityTree;
        /// <summary>
        /// The document the trees and the visualizer belong to; it is null when no document is set.
        /// </summary>
        Document m_document;

        #endregion

        private Button m_btnDetails;
    }
}
