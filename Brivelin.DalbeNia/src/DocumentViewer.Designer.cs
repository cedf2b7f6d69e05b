namespace Brivelin.DalbeNia
{
    partial class DocumentViewer
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Select");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Actions");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Project");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CloseDocument");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewBuilding");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Building");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewStoryAbove");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewStoryBelow");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewApartment");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BuildingMoveUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BuildingMoveDown");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BuildingSortAscending");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BuildingSortDescending");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Default");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Insert");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar5 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Story");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFoil");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar6 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Foil");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FoilMoveUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FoilMoveDown");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FoilSortAscending");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FoilSortDescending");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar7 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Category");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CategoryMoveUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool79 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CategoryMoveDown");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar8 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("View");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewMoveUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool82 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewMoveDown");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar9 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Apartment");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool85 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApartmentMoveUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool86 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApartmentMoveDown");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewBuilding");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewStoryAbove");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewStoryBelow");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewApartment");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Insert");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraContextBuilding = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextBuilding");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewStoryAbove");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewStoryBelow");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewApartment");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraContextStory = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextStory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFoil");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraContextProject = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextProject");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22_5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CloseDocument");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewBuilding");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17_5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFoil");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraContextApartment = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextApartment");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17_6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32_5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22_6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraContextViews = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextViews");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32_6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraContextFoil = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextFoil");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17_7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24_5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32_7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22_7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraContextView = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17_8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32_8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CloseView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17_9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CloseDocument");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CloseView");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FoilMoveUp");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FoilMoveDown");
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BuildingMoveUp");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BuildingMoveDown");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BuildingSortAscending");
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BuildingSortDescending");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FoilSortAscending");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FoilSortDescending");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraContextViewCategory = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextViewCategory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32_9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool74_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CategoryMoveUp");
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CategoryMoveDown");
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewMoveUp");
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool82_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewMoveDown");
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool85_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApartmentMoveUp");
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool86_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApartmentMoveDown");
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraContextApartments = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextApartments");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32_10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentViewer));
            Infragistics.Win.UltraWinTree.Override treeview_Override = new Infragistics.Win.UltraWinTree.Override();
            this._documentToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._documentTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.catalogToolbarsDockAreaLeft = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.catalogToolbarsDockAreaRight = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.catalogToolbarsDockAreaTop = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.catalogToolbarsDockAreaBottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this._documentToolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._documentTree)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraToolbarsManager1
            // 
            this._documentToolbarsManager.DesignerFlags = 1;
            this._documentToolbarsManager.DockWithinContainer = this;
            this._documentToolbarsManager.ImageSizeLarge = new System.Drawing.Size(24, 24);
            this._documentToolbarsManager.LockToolbars = true;
            this._documentToolbarsManager.MdiMergeable = false;
            optionSet1.AllowAllUp = false;
            this._documentToolbarsManager.OptionSets.Add(optionSet1);
            this._documentToolbarsManager.ShowFullMenusDelay = 0;
            this._documentToolbarsManager.ShowShortcutsInToolTips = true;
            this._documentToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.IsStockToolbar = false;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool15});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
            ultraToolbar1.Visible = false;
            ultraToolbar2.DockedColumn = 1;
            ultraToolbar2.DockedRow = 0;
            ultraToolbar2.IsStockToolbar = false;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool43,
            buttonTool16});
            ultraToolbar2.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbar2, "ultraToolbar2");
            ultraToolbar2.Visible = false;
            ultraToolbar3.DockedColumn = 0;
            ultraToolbar3.DockedRow = 0;
            ultraToolbar3.IsStockToolbar = false;
            ultraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool58,
            buttonTool59,
            buttonTool71,
            buttonTool70});
            ultraToolbar3.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbar3, "ultraToolbar3");
            ultraToolbar3.Visible = false;
            ultraToolbar4.DockedColumn = 0;
            ultraToolbar4.DockedRow = 3;
            ultraToolbar4.IsStockToolbar = false;
            ultraToolbar4.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17,
            buttonTool32,
            buttonTool22,
            buttonTool24,
            buttonTool21,
            buttonTool22_1,
            buttonTool23});
            ultraToolbar4.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbar4, "ultraToolbar4");
            ultraToolbar4.Visible = false;
            ultraToolbar5.DockedColumn = 0;
            ultraToolbar5.DockedRow = 0;
            ultraToolbar5.IsStockToolbar = false;
            ultraToolbar5.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool26});
            ultraToolbar5.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar5.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar5.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar5.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar5.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar5.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar5.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbar5, "ultraToolbar5");
            ultraToolbar5.Visible = false;
            ultraToolbar6.DockedColumn = 1;
            ultraToolbar6.DockedRow = 2;
            ultraToolbar6.IsStockToolbar = false;
            ultraToolbar6.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool59_1,
            buttonTool63,
            buttonTool66,
            buttonTool67});
            ultraToolbar6.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar6.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar6.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar6.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar6.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar6.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar6.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbar6, "ultraToolbar6");
            ultraToolbar6.Visible = false;
            ultraToolbar7.DockedColumn = 0;
            ultraToolbar7.DockedRow = 2;
            ultraToolbar7.IsStockToolbar = false;
            ultraToolbar7.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool74,
            buttonTool79});
            ultraToolbar7.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar7.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar7.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar7.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar7.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar7.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar7.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbar7, "ultraToolbar7");
            ultraToolbar7.Visible = false;
            ultraToolbar8.DockedColumn = 0;
            ultraToolbar8.DockedRow = 0;
            ultraToolbar8.IsStockToolbar = false;
            ultraToolbar8.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool81,
            buttonTool82});
            ultraToolbar8.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar8.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar8.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar8.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar8.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar8.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar8.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbar8, "ultraToolbar8");
            ultraToolbar8.Visible = false;
            ultraToolbar9.DockedColumn = 0;
            ultraToolbar9.DockedRow = 0;
            ultraToolbar9.IsStockToolbar = false;
            ultraToolbar9.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool85,
            buttonTool86});
            ultraToolbar9.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar9.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar9.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar9.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar9.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar9.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar9.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbar9, "ultraToolbar9");
            ultraToolbar9.Visible = false;
            this._documentToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2,
            ultraToolbar3,
            ultraToolbar4,
            ultraToolbar5,
            ultraToolbar6,
            ultraToolbar7,
            ultraToolbar8,
            ultraToolbar9});
            appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
            buttonTool15_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance1;
            appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
            buttonTool15_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            resources.ApplyResources(buttonTool15_1.SharedPropsInternal, "buttonTool15.SharedPropsInternal");
            buttonTool15_1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F5;
            buttonTool15_1.ForceApplyResources = "SharedPropsInternal";
            appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
            buttonTool16_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            buttonTool16_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            appearance12.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            buttonTool16_1.SharedPropsInternal.AppearancesSmall.AppearanceOnToolbar = appearance12;
            resources.ApplyResources(buttonTool16_1.SharedPropsInternal, "buttonTool16.SharedPropsInternal");
            buttonTool16_1.ForceApplyResources = "SharedPropsInternal";
            appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
            buttonTool17_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance6;
            appearance7.Image = ((object)(resources.GetObject("appearance7.Image")));
            buttonTool17_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            resources.ApplyResources(buttonTool17_1.SharedPropsInternal, "buttonTool17.SharedPropsInternal");
            buttonTool17_1.SharedPropsInternal.Visible = false;
            buttonTool17_1.ForceApplyResources = "SharedPropsInternal";
            appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
            buttonTool18_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance8;
            appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
            buttonTool18_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            resources.ApplyResources(buttonTool18_1.SharedPropsInternal, "buttonTool18.SharedPropsInternal");
            buttonTool18_1.SharedPropsInternal.Visible = false;
            buttonTool18_1.ForceApplyResources = "SharedPropsInternal";
            appearance10.Image = ((object)(resources.GetObject("appearance10.Image")));
            buttonTool19_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance10;
            appearance11.Image = ((object)(resources.GetObject("appearance11.Image")));
            buttonTool19_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            resources.ApplyResources(buttonTool19_1.SharedPropsInternal, "buttonTool19.SharedPropsInternal");
            buttonTool19_1.SharedPropsInternal.Visible = false;
            buttonTool19_1.ForceApplyResources = "SharedPropsInternal";
            appearance13.Image = ((object)(resources.GetObject("appearance12.Image")));
            buttonTool20_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
            appearance14.Image = ((object)(resources.GetObject("appearance13.Image")));
            buttonTool20_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            resources.ApplyResources(buttonTool20_1.SharedPropsInternal, "buttonTool20.SharedPropsInternal");
            buttonTool20_1.SharedPropsInternal.Visible = false;
            buttonTool20_1.ForceApplyResources = "SharedPropsInternal";
            appearance15.Image = ((object)(resources.GetObject("appearance14.Image")));
            buttonTool21_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance15;
            appearance16.Image = ((object)(resources.GetObject("appearance15.Image")));
            buttonTool21_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            resources.ApplyResources(buttonTool21_1.SharedPropsInternal, "buttonTool21.SharedPropsInternal");
            buttonTool21_1.SharedPropsInternal.Visible = false;
            buttonTool21_1.ForceApplyResources = "SharedPropsInternal";
            appearance17.Image = ((object)(resources.GetObject("appearance16.Image")));
            buttonTool23_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
            appearance18.Image = ((object)(resources.GetObject("appearance17.Image")));
            buttonTool23_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            resources.ApplyResources(buttonTool23_1.SharedPropsInternal, "buttonTool22.SharedPropsInternal");
            buttonTool23_1.SharedPropsInternal.Visible = false;
            buttonTool23_1.ForceApplyResources = "SharedPropsInternal";
            appearance19.Image = ((object)(resources.GetObject("appearance18.Image")));
            buttonTool22_2.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
            appearance20.Image = ((object)(resources.GetObject("appearance19.Image")));
            buttonTool22_2.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            resources.ApplyResources(buttonTool22_2.SharedPropsInternal, "buttonTool23.SharedPropsInternal");
            buttonTool22_2.SharedPropsInternal.Visible = false;
            buttonTool22_2.ForceApplyResources = "SharedPropsInternal";
            appearance21.Image = ((object)(resources.GetObject("appearance20.Image")));
            buttonTool24_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = ((object)(resources.GetObject("appearance21.Image")));
            buttonTool24_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            resources.ApplyResources(buttonTool24_1.SharedPropsInternal, "buttonTool24.SharedPropsInternal");
            buttonTool24_1.SharedPropsInternal.Visible = false;
            buttonTool24_1.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(ultraContextBuilding.SharedPropsInternal, "popupMenuTool1.SharedPropsInternal");
            buttonTool18_2.InstanceProps.IsFirstInGroup = true;
            ultraContextBuilding.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17_2,
            buttonTool24_2,
            buttonTool32_1,
            buttonTool22_3,
            buttonTool18_2,
            buttonTool19_2,
            buttonTool20_2});
            ultraContextBuilding.ForceApplyResources = "SharedPropsInternal";
            appearance23.Image = ((object)(resources.GetObject("appearance22.Image")));
            buttonTool32_2.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
            appearance24.Image = ((object)(resources.GetObject("appearance23.Image")));
            buttonTool32_2.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            resources.ApplyResources(buttonTool32_2.SharedPropsInternal, "buttonTool32.SharedPropsInternal");
            buttonTool32_2.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(ultraContextStory.SharedPropsInternal, "popupMenuTool2.SharedPropsInternal");
            buttonTool26_1.InstanceProps.IsFirstInGroup = true;
            ultraContextStory.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17_3,
            buttonTool24_3,
            buttonTool32_3,
            buttonTool22_4,
            buttonTool26_1});
            ultraContextStory.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(ultraContextProject.SharedPropsInternal, "popupMenuTool3.SharedPropsInternal");
            buttonTool16_2.InstanceProps.IsFirstInGroup = true;
            ultraContextProject.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17_4,
            buttonTool32_4,
            buttonTool22_5,
            buttonTool43_1,
            buttonTool16_2});
            ultraContextProject.ForceApplyResources = "SharedPropsInternal";
            appearance25.Image = ((object)(resources.GetObject("appearance24.Image")));
            buttonTool17_5.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            appearance26.Image = ((object)(resources.GetObject("appearance25.Image")));
            buttonTool17_5.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            resources.ApplyResources(buttonTool17_5.SharedPropsInternal, "buttonTool43.SharedPropsInternal");
            buttonTool17_5.SharedPropsInternal.Visible = false;
            buttonTool17_5.ForceApplyResources = "SharedPropsInternal";
            appearance27.Image = ((object)(resources.GetObject("appearance26.Image")));
            buttonTool26_2.SharedPropsInternal.AppearancesLarge.Appearance = appearance27;
            appearance28.Image = ((object)(resources.GetObject("appearance27.Image")));
            buttonTool26_2.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            resources.ApplyResources(buttonTool26_2.SharedPropsInternal, "buttonTool44.SharedPropsInternal");
            buttonTool26_2.SharedPropsInternal.Visible = false;
            buttonTool26_2.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(ultraContextApartment.SharedPropsInternal, "popupMenuTool4.SharedPropsInternal");
            ultraContextApartment.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17_6,
            buttonTool24_4,
            buttonTool32_5,
            buttonTool22_6});
            ultraContextApartment.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(ultraContextViews.SharedPropsInternal, "popupMenuTool5.SharedPropsInternal");
            ultraContextViews.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool32_6});
            ultraContextViews.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(ultraContextFoil.SharedPropsInternal, "popupMenuTool6.SharedPropsInternal");
            ultraContextFoil.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17_7,
            buttonTool24_5,
            buttonTool32_7,
            buttonTool22_7});
            ultraContextFoil.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(ultraContextView.SharedPropsInternal, "popupMenuTool7.SharedPropsInternal");
            ultraContextView.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17_8,
            buttonTool32_8,
            buttonTool43_2});
            ultraContextView.ForceApplyResources = "SharedPropsInternal";
            appearance29.Image = ((object)(resources.GetObject("appearance28.Image")));
            buttonTool17_9.SharedPropsInternal.AppearancesLarge.Appearance = appearance29;
            appearance30.Image = ((object)(resources.GetObject("appearance29.Image")));
            buttonTool17_9.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            resources.ApplyResources(buttonTool17_9.SharedPropsInternal, "buttonTool56.SharedPropsInternal");
            buttonTool17_9.ForceApplyResources = "SharedPropsInternal";
            appearance31.Image = ((object)(resources.GetObject("appearance30.Image")));
            buttonTool56.SharedPropsInternal.AppearancesLarge.Appearance = appearance31;
            appearance32.Image = ((object)(resources.GetObject("appearance31.Image")));
            buttonTool56.SharedPropsInternal.AppearancesSmall.Appearance = appearance32;
            resources.ApplyResources(buttonTool56.SharedPropsInternal, "buttonTool57.SharedPropsInternal");
            buttonTool56.ForceApplyResources = "SharedPropsInternal";
            appearance33.Image = ((object)(resources.GetObject("appearance32.Image")));
            buttonTool57.SharedPropsInternal.AppearancesLarge.Appearance = appearance33;
            appearance34.Image = ((object)(resources.GetObject("appearance33.Image")));
            buttonTool57.SharedPropsInternal.AppearancesSmall.Appearance = appearance34;
            resources.ApplyResources(buttonTool57.SharedPropsInternal, "buttonTool58.SharedPropsInternal");
            buttonTool57.SharedPropsInternal.Visible = false;
            buttonTool57.ForceApplyResources = "SharedPropsInternal";
            appearance35.Image = ((object)(resources.GetObject("appearance34.Image")));
            buttonTool58_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance35;
            appearance36.Image = ((object)(resources.GetObject("appearance35.Image")));
            buttonTool58_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance36;
            resources.ApplyResources(buttonTool58_1.SharedPropsInternal, "buttonTool59.SharedPropsInternal");
            buttonTool58_1.SharedPropsInternal.Visible = false;
            buttonTool58_1.ForceApplyResources = "SharedPropsInternal";
            appearance37.Image = ((object)(resources.GetObject("appearance36.Image")));
            buttonTool59_2.SharedPropsInternal.AppearancesLarge.Appearance = appearance37;
            appearance38.Image = ((object)(resources.GetObject("appearance37.Image")));
            buttonTool59_2.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
            resources.ApplyResources(buttonTool59_2.SharedPropsInternal, "buttonTool62.SharedPropsInternal");
            buttonTool59_2.SharedPropsInternal.Visible = false;
            buttonTool59_2.ForceApplyResources = "SharedPropsInternal";
            appearance39.Image = ((object)(resources.GetObject("appearance38.Image")));
            buttonTool62.SharedPropsInternal.AppearancesLarge.Appearance = appearance39;
            appearance40.Image = ((object)(resources.GetObject("appearance39.Image")));
            buttonTool62.SharedPropsInternal.AppearancesSmall.Appearance = appearance40;
            resources.ApplyResources(buttonTool62.SharedPropsInternal, "buttonTool63.SharedPropsInternal");
            buttonTool62.SharedPropsInternal.Visible = false;
            buttonTool62.ForceApplyResources = "SharedPropsInternal";
            appearance41.Image = ((object)(resources.GetObject("appearance40.Image")));
            buttonTool63_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance41;
            appearance42.Image = ((object)(resources.GetObject("appearance41.Image")));
            buttonTool63_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance42;
            resources.ApplyResources(buttonTool63_1.SharedPropsInternal, "buttonTool66.SharedPropsInternal");
            buttonTool63_1.SharedPropsInternal.Visible = false;
            buttonTool63_1.ForceApplyResources = "SharedPropsInternal";
            appearance43.Image = ((object)(resources.GetObject("appearance42.Image")));
            buttonTool66_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance43;
            appearance44.Image = ((object)(resources.GetObject("appearance43.Image")));
            buttonTool66_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance44;
            resources.ApplyResources(buttonTool66_1.SharedPropsInternal, "buttonTool67.SharedPropsInternal");
            buttonTool66_1.SharedPropsInternal.Visible = false;
            buttonTool66_1.ForceApplyResources = "SharedPropsInternal";
            appearance45.Image = ((object)(resources.GetObject("appearance44.Image")));
            buttonTool67_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance45;
            appearance46.Image = ((object)(resources.GetObject("appearance45.Image")));
            buttonTool67_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance46;
            resources.ApplyResources(buttonTool67_1.SharedPropsInternal, "buttonTool70.SharedPropsInternal");
            buttonTool67_1.SharedPropsInternal.Visible = false;
            buttonTool67_1.ForceApplyResources = "SharedPropsInternal";
            appearance47.Image = ((object)(resources.GetObject("appearance46.Image")));
            buttonTool70_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance47;
            appearance48.Image = ((object)(resources.GetObject("appearance47.Image")));
            buttonTool70_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance48;
            resources.ApplyResources(buttonTool70_1.SharedPropsInternal, "buttonTool71.SharedPropsInternal");
            buttonTool70_1.SharedPropsInternal.Visible = false;
            buttonTool70_1.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(ultraContextViewCategory.SharedPropsInternal, "popupMenuTool8.SharedPropsInternal");
            ultraContextViewCategory.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool32_9,
            buttonTool56_1});
            ultraContextViewCategory.ForceApplyResources = "SharedPropsInternal";
            appearance49.Image = ((object)(resources.GetObject("appearance48.Image")));
            buttonTool74_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance49;
            appearance50.Image = ((object)(resources.GetObject("appearance49.Image")));
            buttonTool74_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance50;
            resources.ApplyResources(buttonTool74_1.SharedPropsInternal, "buttonTool74.SharedPropsInternal");
            buttonTool74_1.ForceApplyResources = "SharedPropsInternal";
            appearance51.Image = ((object)(resources.GetObject("appearance50.Image")));
            buttonTool70_2.SharedPropsInternal.AppearancesLarge.Appearance = appearance51;
            appearance52.Image = ((object)(resources.GetObject("appearance51.Image")));
            buttonTool70_2.SharedPropsInternal.AppearancesSmall.Appearance = appearance52;
            resources.ApplyResources(buttonTool70_2.SharedPropsInternal, "buttonTool79.SharedPropsInternal");
            buttonTool70_2.ForceApplyResources = "SharedPropsInternal";
            appearance53.Image = ((object)(resources.GetObject("appearance52.Image")));
            buttonTool81_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance53;
            appearance54.Image = ((object)(resources.GetObject("appearance53.Image")));
            buttonTool81_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance54;
            resources.ApplyResources(buttonTool81_1.SharedPropsInternal, "buttonTool81.SharedPropsInternal");
            buttonTool81_1.ForceApplyResources = "SharedPropsInternal";
            appearance55.Image = ((object)(resources.GetObject("appearance54.Image")));
            buttonTool82_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance55;
            appearance56.Image = ((object)(resources.GetObject("appearance55.Image")));
            buttonTool82_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance56;
            resources.ApplyResources(buttonTool82_1.SharedPropsInternal, "buttonTool82.SharedPropsInternal");
            buttonTool82_1.ForceApplyResources = "SharedPropsInternal";
            appearance57.Image = ((object)(resources.GetObject("appearance56.Image")));
            buttonTool85_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance57;
            appearance58.Image = ((object)(resources.GetObject("appearance57.Image")));
            buttonTool85_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance58;
            resources.ApplyResources(buttonTool85_1.SharedPropsInternal, "buttonTool85.SharedPropsInternal");
            buttonTool85_1.ForceApplyResources = "SharedPropsInternal";
            appearance59.Image = ((object)(resources.GetObject("appearance58.Image")));
            buttonTool86_1.SharedPropsInternal.AppearancesLarge.Appearance = appearance59;
            appearance60.Image = ((object)(resources.GetObject("appearance59.Image")));
            buttonTool86_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance60;
            resources.ApplyResources(buttonTool86_1.SharedPropsInternal, "buttonTool86.SharedPropsInternal");
            buttonTool86_1.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(ultraContextApartments.SharedPropsInternal, "popupMenuTool9.SharedPropsInternal");
            ultraContextApartments.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool32_10});
            ultraContextApartments.ForceApplyResources = "SharedPropsInternal";
            this._documentToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool15_1,
            buttonTool16_1,
            buttonTool17_1,
            buttonTool18_1,
            buttonTool19_1,
            buttonTool20_1,
            buttonTool21_1,
            buttonTool23_1,
            buttonTool22_2,
            buttonTool24_1,
            ultraContextBuilding,
            buttonTool32_2,
            ultraContextStory,
            ultraContextProject,
            buttonTool17_5,
            buttonTool26_2,
            ultraContextApartment,
            ultraContextViews,
            ultraContextFoil,
            ultraContextView,
            buttonTool17_9,
            buttonTool56,
            buttonTool57,
            buttonTool58_1,
            buttonTool59_2,
            buttonTool62,
            buttonTool63_1,
            buttonTool66_1,
            buttonTool67_1,
            buttonTool70_1,
            ultraContextViewCategory,
            buttonTool74_1,
            buttonTool70_2,
            buttonTool81_1,
            buttonTool82_1,
            buttonTool85_1,
            buttonTool86_1,
            ultraContextApartments});
            this._documentToolbarsManager.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this._documentToolbarsManager.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this._documentToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnDocToolbarTool);
            // 
            // treeView
            // 
            resources.ApplyResources(this._documentTree, "treeView");
            this._documentTree.Name = "treeView";
            treeview_Override.NodeDoubleClickAction = Infragistics.Win.UltraWinTree.NodeDoubleClickAction.ToggleExpansion;
            this._documentTree.Override = treeview_Override;
            this._documentTree.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.DocTree_BeforeCheck);
            this._documentTree.AfterCollapse += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.DocTree_BeforeCollapse);
            this._documentTree.AfterExpand += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.DocTree_BeforeExpand);
            this._documentTree.AfterLabelEdit += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.DocTree_AfterLabelEdit);
            this._documentTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.DocTree_AfterSelect);
            this._documentTree.Click += new System.EventHandler(this.OnClick);
            this._documentTree.DoubleClick += new System.EventHandler(this.DocTree_DoubleClick);
            this._documentTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.docContents_MouseUp);
            // 
            // catalogToolbarsDockAreaLeft
            // 
            this.catalogToolbarsDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.catalogToolbarsDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
            this.catalogToolbarsDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this.catalogToolbarsDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.catalogToolbarsDockAreaLeft, "catalogToolbarsDockAreaLeft");
            this.catalogToolbarsDockAreaLeft.Name = "catalogToolbarsDockAreaLeft";
            this.catalogToolbarsDockAreaLeft.ToolbarsManager = this._documentToolbarsManager;
            // 
            // catalogToolbarsDockAreaRight
            // 
            this.catalogToolbarsDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.catalogToolbarsDockAreaRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
            this.catalogToolbarsDockAreaRight.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this.catalogToolbarsDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.catalogToolbarsDockAreaRight, "catalogToolbarsDockAreaRight");
            this.catalogToolbarsDockAreaRight.Name = "catalogToolbarsDockAreaRight";
            this.catalogToolbarsDockAreaRight.ToolbarsManager = this._documentToolbarsManager;
            // 
            // catalogToolbarsDockAreaTop
            // 
            this.catalogToolbarsDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.catalogToolbarsDockAreaTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
            this.catalogToolbarsDockAreaTop.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this.catalogToolbarsDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.catalogToolbarsDockAreaTop, "catalogToolbarsDockAreaTop");
            this.catalogToolbarsDockAreaTop.Name = "catalogToolbarsDockAreaTop";
            this.catalogToolbarsDockAreaTop.ToolbarsManager = this._documentToolbarsManager;
            // 
            // catalogToolbarsDockAreaBottom
            // 
            this.catalogToolbarsDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.catalogToolbarsDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
            this.catalogToolbarsDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this.catalogToolbarsDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.catalogToolbarsDockAreaBottom, "catalogToolbarsDockAreaBottom");
            this.catalogToolbarsDockAreaBottom.Name = "catalogToolbarsDockAreaBottom";
            this.catalogToolbarsDockAreaBottom.ToolbarsManager = this._documentToolbarsManager;
            // 
            // DocumentViewer
            // 
            this.AllowDrop = true;
            this.Controls.Add(this._documentTree);
            this.Controls.Add(this.catalogToolbarsDockAreaLeft);
            this.Controls.Add(this.catalogToolbarsDockAreaRight);
            this.Controls.Add(this.catalogToolbarsDockAreaBottom);
            this.Controls.Add(this.catalogToolbarsDockAreaTop);
            this.Name = "DocumentViewer";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this._documentToolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._documentTree)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
