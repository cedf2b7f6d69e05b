// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>Description of a plug-in tool: its id, caption, image, kind and click handlers.</summary>
    public class ToolsData
    {
        /// <summary>Kind of tool button; the parts spell several kinds two ways, which are one value here.</summary>
        public enum TypeOfTool
        {
            Button,
            ButtonTool = Button,
            SimpleButton = Button,
            Normal = Button,
            Plain = Button,
            PUSH = Button,
            clickDontSave = Button,
            StateButton,
            StateTool = StateButton,
            State = StateButton,
            ToggledTool = StateButton,
            boolCheck = StateButton,
            Tool = StateButton,
            TOOL = StateButton,
            Element = StateButton,
            TOOL_TOGGLE = StateButton,
            // 004's sub and how tools: one chosen among its siblings (a popup only when it has sub tools).
            SUB_TOOL = StateButton,
            StateButtonGroup,
            PopupMenu,
            Popup = PopupMenu,
            SubMenu = PopupMenu,
            SubOrHow = PopupMenu,
            SUB = PopupMenu,
            // 004's roof insert and dormers: a popup of the sub tools, the chosen one checked.
            PUSH_BUTTON = PopupMenu,
            // A check button on a toolbar is a state button.
            PopUpCheckButton = StateButton,
            // A tool whose sub tools are chosen from its menu (025, 016).
            PopupSelection = PopupMenu,
            CategoryTool = PopupMenu,
            // 013's tools that run their function when clicked (evaluation, grid origin, modules on/off): a state
            // button on the bars; a ribbon tool of this kind is a popup of its how-tools, as the ribbon makes any non-button.
            HowToFunction = StateButton,
            // A tool chosen among others that opens its dialog (025's primitives and their how-tools).
            DialogBased = StateButton,
            // A tool that opens its modal dialog once per click (009's terrain volume).
            ElementPlusModal = Button,
            // A button that acts once per click (016's ceiling on/off).
            ActionTool = Button,
            Container,
            Repeat,
        }

        /// <summary>How a tool button shows itself.</summary>
        public enum ToolStyle
        {
            ImageAndText,
            STYLE_IMAGE_ONLY,
            TextOnly,
            Label = TextOnly,
            Image = STYLE_IMAGE_ONLY,

            Default = ImageAndText,
        }

        public ToolsData()
        {
        }

        public ToolsData(Guid toolID)
        {
            ToolID = toolID;
        }

        public Guid ToolID { get; set; }

        /// <summary>The object types (and sub types) whose objects this tool creates.</summary>
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Type, int>> AttachedBaseObjectTypes { get; }
            = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Type, int>>();

        /// <summary>Attaches the tool to the objects of a type and sub type it creates.</summary>
        public void AttachToBaseObjectType(Type objectType, int subType)
        {
            AttachedBaseObjectTypes.Add(new System.Collections.Generic.KeyValuePair<Type, int>(objectType, subType));
        }
        public string ToolName { get; set; }
        public string ToolTipText { get; set; }
        public int ToolImageIndex { get; set; }
        public TypeOfTool ToolType { get; set; }
        private TypeOfTool? m_ribbonToolType;

        /// <summary>Kind of the tool's ribbon button: the tool's own kind unless set.</summary>
        public TypeOfTool RibbonToolType
        {
            get { return m_ribbonToolType ?? ToolType; }
            set { m_ribbonToolType = value; }
        }
        public ToolsDataList SubOrHowTools { get; set; }
        public ToolClickEventHandler ToolClickHandler { get; set; }
        public ToolRightClickEventHandler ToolRightClickHandler { get; set; }
        public bool FirstInGroup { get; set; }
        public bool IsHiddenByDefault { get; set; }
        public bool IgnoreRibbonOnAddingTool { get; set; }
        public string RibbonGroup { get; set; }
        public object Tag { get; set; }
        public ToolStyle DisplayStyle { get; set; } = ToolStyle.STYLE_IMAGE_ONLY;

        /// <summary>For a container tool: the control it shows.</summary>
        public System.Windows.Forms.Control ContainerControl { get; set; }

        /// <summary>Takes over the caption, tip, image and handlers of a changed description of the same tool.</summary>
        public void UpdateToolsData(ToolsData source)
        {
            if (source == null || source.ToolID != ToolID)
            {
                return;
            }
            ToolName = source.ToolName;
            ToolTipText = source.ToolTipText;
            ToolImageIndex = source.ToolImageIndex;
            ToolClickHandler = source.ToolClickHandler;
            ToolRightClickHandler = source.ToolRightClickHandler;
        }

        /// <summary>Run by a right click on a tool that has no right-click handler of its own: shows the template properties of the
        /// object type (and sub type) the tool is attached to, which the elements it places are built from; nothing without one.</summary>
        public void DefaultRightClickHandler()
        {
            if (AttachedBaseObjectTypes.Count == 0 && BaseObjectType == null)
                return;
            System.Collections.Generic.KeyValuePair<Type, int> attached = AttachedBaseObjectTypes.Count > 0 ? AttachedBaseObjectTypes[0]
                : new System.Collections.Generic.KeyValuePair<Type, int>(BaseObjectType, 0);
            Collections.BasePropertiesCollList templates = Application.BaseProps.FindBasePropertiesList(attached.Key, attached.Value);
            if (templates.Count > 0)
                PropertiesDialog.ShowPages(Application.MDIForm, templates, ToolName, false);
        }

        /// <summary>The object type the tool builds; the host shows the tool with that type.</summary>
        public Type BaseObjectType { get; private set; }

        public void AttachToBaseObjectType(Type objectType)
        {
            BaseObjectType = objectType;
        }

        /// <summary>Shows the objects of the tool's type in the view again where the view hides them.</summary>
        public void EnsureObjectVisibility(IView view)
        {
            if (BaseObjectType != null)
                Tools.Tool.EnsureVisibiliy(view, BaseObjectType);
        }
    }
}
