/*
 * Routes a left or right click on a toolbar or ribbon entry to the plug-in handler registered for
 * it in m_categories, which maps Guids to category data holding tools, their children
 * (SubOrHowTools) and grandchildren. The clicked tool's key is first turned into a Guid, with any
 * ribbon tab key prefix stripped. A right click picks a search by where the tool sits (ribbon,
 * What drop-down, What bar, How bar), calls the entry's own right-click handler or
 * InvokeDefaultRightClickHandler, and then stops. A left click on a category swaps which What bar
 * tools are visible; a left click on a tool or child first shows its children on the How bar, then
 * fires the handlers of checked children and finally its own handler. Bar changes sit between
 * BeginUpdateAndDisableToolClickEvent and EndUpdateAndReenableToolClickEvent, and the End call in
 * finally gets the state returned by Begin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyCatalog;
using Brivelin.CyCore;
using Brivelin.CyCore.Registry;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.SortedQueue;
using Brivelin.DalbeNia;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using CyVisuCmds;

namespace Brivelin.ZenlaFen
{
    /// <summary>
    /// 応用アプリケーションWinFormクラス
    /// </summary>
    public partial class MDIParent : Form, IMDIParent
    {
#region ツール

        /// <summary>
        /// ツールクリック呼出し（右クリック・左クリック）
        /// </summary>
        /// <param name="tool">ツール</param>
        /// <param name="mouseButtons">マウスボタン</param>
        private void CategoryToolClick(ToolBase tool, MouseButtons mouseButtons)
        {
            // Clicks are ignored while m_isLoading is set, so tool events raised while the bars
            // are being built never reach plug-in handlers.
            if (tool == null || this.m_isLoading)
            {
                return;
            }

            ToolBase togTool = tool;
            // Owner is an UltraToolbar only for tools placed straight on a toolbar; tools inside
            // menus or ribbon groups give null here, which keeps the What/How toolbar branches
            // below from matching them.
            var owningToolbar = togTool.Owner as UltraToolbar;
            IView vw = this.ActiveMdiChild as IView;

            // リボン １タブ、２グループ、３ツール　のガイドとカテゴリー右メニューのタグを特定する
            Guid toolId = Guid.Empty;
            // blRibbon records that the key began with some ribbon tab's key; the right-click
            // ribbon branch is taken only when this is set and the ribbon is visible.
            bool blRibbon = false;
            try
            {
                if (this.utmMDIParentManagerBasis.Ribbon.Visible)
                {
                    // The first tab whose key is a prefix of the tool key wins. For example, a
                    // tool key of "TabA" followed by a Guid string loses its first four
                    // characters, and the remainder is parsed as the tool id.
                    for (int i = 0; i < this.utmMDIParentManagerBasis.Ribbon.Tabs.Count; i++)
                    {
                        RibbonTab tab = this.utmMDIParentManagerBasis.Ribbon.Tabs[i];
                        if (!togTool.Key.StartsWith(tab.Key))
                        {
                            continue;
                        }
                        blRibbon = true;
                        // A failed parse leaves toolId as Guid.Empty, so the whole key is then
                        // tried as a Guid below.
                        Guid.TryParse(togTool.Key.Remove(0, tab.Key.Length), out toolId);
                        break;
                    }
                }

                if (toolId == Guid.Empty)
                {
                    // The Guid constructor throws FormatException for keys that are not Guid
                    // strings, so tools with plain text keys end up in the silent return below and
                    // never reach any handler.
                    toolId = new Guid(togTool.Key);
                }
            }
            catch (FormatException)
            {
                return;
            }
            catch (System.Exception ex)
            {
                // Any other failure while reading the key is shown to the user, and the click is
                // dropped.
                MessageBox.Show(ex.Message);
                return;
            }

            // These hold the match at each depth of the category tree: category, tool, child
            // (SubOrHowTools of the tool) and grandchild (SubOrHowTools of the child).
            CategoryToolsData ctData = null;
            ToolsData tosData = null;
            ToolsData subTosData = null;
            ToolsData subOrHowTosData = null;

            // Every right-click path ends in a return, so a right click never reaches the
            // left-click handling further down.
            if (mouseButtons == MouseButtons.Right)
            {
                // ===========================================================
                // 実行すべき操作は以下の通り
                // 1、カテゴリー右クリックで、クリックハンドル（必ずカテゴリーデータの右クリックチェック
                // 2、リボンバー、通常ツールバー
                // 2.1 ツール右クリックで、クリックハンドル　（ツールデータの右クリック鳴らないチェック）
                // 2.2 ツール右クリックで、ツールデータにチルド(SubOrHowTools)
                // 2.3 ツール右クリックで、ツールデータチルドとチルド場合、なんかエラー（How）
                // 2.4 ツール右クリックで、ツールデータチルドとチルドある場合、選択されたチルド
                // ========================================================================

                // 右メニューのトルーを判定する
                ctData = m_categories[toolId] as CategoryToolsData;
                // A right click on a category calls only its custom right-click handler; unlike
                // tools, categories have no default right-click handling.
                if (ctData != null)
                {
                    if (ctData.CategoryToolRightClickHandler != null)
                    {
                        this.InvokeToolClickHandler(ctData.CategoryToolRightClickHandler, vw, Guid.Empty, ctData, null);
                    }

                    return;
                }
                else
                {
                    // 通常ツールバーやリボンバーのトルーを判定する
                    if (this.utmMDIParentManagerBasis.Ribbon.Visible && blRibbon)
                    {
                        // スツクした値を分類する
                        if (togTool.OwningMenu != null)
                        {
                            // 36 is the length of a Guid in its default hyphenated text form, so
                            // this keeps the last 36 characters of the owning menu key, the tool
                            // id that follows a tab prefix. When the parse fails, TryParse sets
                            // toolId to Guid.Empty and the search below then matches nothing.
                            Guid.TryParse(togTool.OwningMenu.Key.Remove(0, togTool.OwningMenu.Key.Length - 36), out toolId);
                        }

                        // リボンモード,toolIDはMenuTool.IDによる
                        foreach (DictionaryEntry item in this.m_categories)
                        {
                            // The first category whose tool set holds toolId supplies both ctData
                            // and tosData; the loop stops there.
                            ctData = item.Value as CategoryToolsData;
                            if (ctData != null && ctData.CategoryTools != null)
                            {
                                tosData = ctData.CategoryTools[toolId];
                                if (tosData != null)
                                {
                                    break;
                                }
                            }
                        }

                        // 右メニュー選択したツール(toolID)は特定した。
                        PopupMenuTool ptTool = togTool as PopupMenuTool;
                        // First try the clicked entry as a child of the found tool, matching the
                        // last 36 characters of the clicked key against each child's ToolID.
                        if (tosData != null && tosData.SubOrHowTools != null)
                        {
                            foreach (ToolsData csData in tosData.SubOrHowTools)
                            {
                                Guid.TryParse(tool.Key.Remove(0, tool.Key.Length - 36), out Guid thisToolId);
                                if (csData.ToolID == thisToolId)
                                {
                                    if (csData.ToolRightClickHandler != null)
                                    {
                                        // A custom child handler found this way gets the category
                                        // but no tool data, unlike the nested popup and tool cases
                                        // below, which pass the matched data.
                                        this.InvokeToolClickHandler(csData.ToolRightClickHandler, vw, Guid.Empty, ctData, null);
                                    }
                                    else
                                    {
                                        this.InvokeDefaultRightClickHandler(csData, ctData);
                                    }

                                    return;
                                }
                            }
                        }

                        // Next, when the clicked entry is a popup menu, its nested popup menus are
                        // checked in order; the first whose key ends in the Guid of a child of the
                        // found tool decides which child handles the click.
                        if (ptTool != null && tosData != null)
                        {
                            foreach (ToolBase pItem in ptTool.Tools)
                            {
                                PopupMenuTool pTool = pItem as PopupMenuTool;
                                if (pTool != null && Guid.TryParse(pTool.Key.Substring(pTool.Key.Length - 36), out Guid pToolID))
                                {
                                    subTosData = tosData.SubOrHowTools != null ? tosData.SubOrHowTools[pToolID] : null;
                                    if (subTosData != null)
                                    {
                                        if (subTosData.ToolRightClickHandler != null)
                                        {
                                            this.InvokeToolClickHandler(subTosData.ToolRightClickHandler, vw, Guid.Empty, ctData, subTosData);
                                        }
                                        else
                                        {
                                            this.InvokeDefaultRightClickHandler(subTosData, ctData);
                                        }

                                        return;
                                    }
                                }
                            }
                        }

                        // With no child match, the right click goes to the tool itself.
                        if (tosData != null)
                        {
                            if (tosData.ToolRightClickHandler != null)
                            {
                                this.InvokeToolClickHandler(tosData.ToolRightClickHandler, vw, Guid.Empty, ctData, tosData);
                            }
                            else
                            {
                                this.InvokeDefaultRightClickHandler(tosData, ctData);
                            }
                        }

                        // A ribbon right click stops here even when no tool was matched.
                        return;
                    }
                    else if (togTool.OwningMenu != null && togTool.OwningMenu.OwningToolbar != null && togTool.OwningMenu.OwningToolbar.Key == "What")
                    {
                        // An entry of a What bar drop-down: one of the sub-tools of the drop-down's tool.
                        bool isToolMenu = Guid.TryParse(togTool.OwningMenu.Key, out Guid menuId);
                        foreach (DictionaryEntry item in this.m_categories)
                        {
                            ctData = item.Value as CategoryToolsData;
                            tosData = isToolMenu && ctData != null && ctData.CategoryTools != null ? ctData.CategoryTools[menuId] : null;
                            subTosData = tosData != null && tosData.SubOrHowTools != null ? tosData.SubOrHowTools[toolId] : null;
                            if (subTosData != null && subTosData.ToolRightClickHandler != null)
                                this.InvokeToolClickHandler(subTosData.ToolRightClickHandler, vw, Guid.Empty, ctData, subTosData);
                            else if (subTosData != null)
                                this.InvokeDefaultRightClickHandler(subTosData, ctData);
                            // The first category holding both the parent tool and that child
                            // handles the click; other categories are not consulted.
                            if (subTosData != null)
                                return;
                        }
                    }
                    else if (owningToolbar != null && owningToolbar.Key == "What")
                    {
                        // 通常ツールバー　Ｗｈａｔ
                        foreach (DictionaryEntry item in this.m_categories)
                        {
                            ctData = item.Value as CategoryToolsData;
                            if (ctData != null && ctData.CategoryTools != null)
                            {
                                tosData = ctData.CategoryTools[toolId];
                                if (tosData != null)
                                {
                                    // Plain and Repeat tools take the right click themselves; for
                                    // a StateButtonGroup it goes to the child matching the checked
                                    // button; other tool types leave the search to go on with
                                    // later categories.
                                    if (tosData.ToolType == ToolsData.TypeOfTool.Plain || tosData.ToolType == ToolsData.TypeOfTool.Repeat)
                                    {
                                        if (tosData.ToolRightClickHandler != null)
                                        {
                                            this.InvokeToolClickHandler(tosData.ToolRightClickHandler, vw, Guid.Empty, ctData, tosData);
                                        }
                                        else
                                        {
                                            this.InvokeDefaultRightClickHandler(tosData, ctData);
                                        }

                                        return;
                                    }
                                    else if (tosData.ToolType == ToolsData.TypeOfTool.StateButtonGroup)
                                    {
                                        PopupMenuTool ppTool = togTool as PopupMenuTool;
                                        // A state button group is expected to be a popup menu;
                                        // anything else ends the right click with nothing called.
                                        if (ppTool == null)
                                        {
                                            return;
                                        }

                                        foreach (ToolBase sbtItem in ppTool.Tools)
                                        {
                                            StateButtonTool sbtTool = sbtItem as StateButtonTool;
                                            if (sbtTool != null && sbtTool.Checked)
                                            {
                                                Guid checkedId;
                                                try
                                                {
                                                    // State button keys must be Guid strings; a key that
                                                    // is not is logged as an error and the right click
                                                    // is dropped.
                                                    checkedId = new Guid(sbtTool.Key);
                                                }
                                                catch (Exception ex)
                                                {
                                                    Logging.Log(this, "CategoryToolClick", ex.Message, LoggingType.Error);
                                                    return;
                                                }

                                                // Checked buttons whose id is not a child of the
                                                // group are passed over, so the first checked button
                                                // that maps to a child wins.
                                                subTosData = tosData.SubOrHowTools != null ? tosData.SubOrHowTools[checkedId] : null;
                                                if (subTosData != null)
                                                {
                                                    if (subTosData.ToolRightClickHandler != null)
                                                    {
                                                        this.InvokeToolClickHandler(subTosData.ToolRightClickHandler, vw, Guid.Empty, ctData, subTosData);
                                                    }
                                                    else
                                                    {
                                                        this.InvokeDefaultRightClickHandler(subTosData, ctData);
                                                    }

                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (owningToolbar != null && owningToolbar.Key == "How")
                    {
                        // 通常ツールバー　ハウ
                        foreach (DictionaryEntry item in this.m_categories)
                        {
                            // The How bar holds children and grandchildren, so every tool of every
                            // category is scanned two levels deep for toolId, stopping at the
                            // first match.
                            ctData = item.Value as CategoryToolsData;
                            if (ctData != null && ctData.CategoryTools != null)
                            {
                                foreach (ToolsData tData in ctData.CategoryTools)
                                {
                                    if (tData != null && tData.SubOrHowTools != null)
                                    {
                                        foreach (ToolsData csData in tData.SubOrHowTools)
                                        {
                                            if (csData != null)
                                            {
                                                if (csData.ToolID == toolId)
                                                {
                                                    if (csData.ToolRightClickHandler != null)
                                                    {
                                                        // A child match passes its parent tool's id and the
                                                        // child's own data to the handler.
                                                        this.InvokeToolClickHandler(csData.ToolRightClickHandler, vw, tData.ToolID, ctData, csData);
                                                    }
                                                    else
                                                    {
                                                        this.InvokeDefaultRightClickHandler(csData, ctData);
                                                    }

                                                    return;
                                                }
                                                else if (csData.SubOrHowTools != null)
                                                {
                                                    foreach (ToolsData ccsData in csData.SubOrHowTools)
                                                    {
                                                        if (ccsData != null && ccsData.ToolID == toolId)
                                                        {
                                                            if (ccsData.ToolRightClickHandler != null)
                                                            {
                                                                // A grandchild match passes the id and data of its
                                                                // parent child, not of the grandchild itself, while
                                                                // the default handler below gets the grandchild.
                                                                this.InvokeToolClickHandler(ccsData.ToolRightClickHandler, vw, csData.ToolID, ctData, csData);
                                                            }
                                                            else
                                                            {
                                                                this.InvokeDefaultRightClickHandler(ccsData, ctData);
                                                            }

                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Right clicks on tools that match none of the branches above end here without
                    // any call.
                    return;
                }
            }

            // カテゴリーツールの処理
            ctData = m_categories[toolId] as CategoryToolsData;
            // A left click on a category replaces the set of What bar tools shown with the
            // category's own tools, then runs the category's handler.
            if (ctData != null)
            {
                bool state = true;
                try
                {
                    // 再帰関数を防ぐ
                    state = this.BeginUpdateAndDisableToolClickEvent();

                    // 前画面を表示消去する
                    foreach (var item in this.m_shownWhatTools)
                    {
                        // m_shownWhatTools holds the tools shown for the previous category; hiding
                        // them before clearing the list means only the new category's tools stay
                        // visible.
                        ToolBase tItem = item as ToolBase;
                        if (tItem != null)
                        {
                            // Visibility is set on the instance on this bar, while Enabled is set
                            // on the shared properties below.
                            tItem.InstanceProps.Visible = DefaultableBoolean.False;
                        }
                    }

                    this.m_shownWhatTools.Clear();

                    // 新規に表示する
                    foreach (ToolsData td in ctData.CategoryTools)
                    {
                        // Tools are looked up by the Guid's default string form, so keys in _whatBar
                        // must be written in that same form. Ids with no matching tool are
                        // skipped.
                        ToolBase whatBarTool = this._whatBar.Tools[td.ToolID.ToString()];
                        if (whatBarTool != null)
                        {
                            whatBarTool.InstanceProps.Visible = DefaultableBoolean.True;
                            whatBarTool.SharedProps.Enabled = true;
                            this.m_shownWhatTools.Add(whatBarTool);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A failure while swapping tools is only logged; the End call in finally still
                    // runs and the category handler below is still invoked.
                    Logging.Log(this, ex);
                }
                finally
                {
                    this.EndUpdateAndReenableToolClickEvent(state);
                }

                // The category handler runs after the End call in finally, so it runs outside the
                // update block with the new What bar tools already in place.
                if (ctData.CategoryToolClickHandler != null)
                {
                    // プラグインを実行する
                    this.InvokeToolClickHandler(ctData.CategoryToolClickHandler, vw, Guid.Empty, ctData, null);
                }

                // 選択前トルーは消去する
                this.SetSelectionMode(false);

                return;
            }
            else
            {
                // 通常のツールクリック呼出し

                // 通常トルー內容をチェックを呼び出す
                foreach (DictionaryEntry item in m_categories)
                {
                    ctData = item.Value as CategoryToolsData;
                    if (ctData != null && ctData.CategoryTools != null)
                    {
                        tosData = ctData.CategoryTools[toolId];
                        if (tosData != null)
                        {
                            // A top-level match leaves subTosData null, which sends the click to
                            // the plain tool branch below.
                            break;
                        }
                        else
                        {
                            foreach (ToolsData td in ctData.CategoryTools)
                            {
                                if (td.SubOrHowTools != null)
                                {
                                    subTosData = td.SubOrHowTools[toolId];
                                    if (subTosData != null)
                                    {
                                        tosData = td;
                                        break;
                                    }
                                    else
                                    {
                                        foreach (ToolsData ttd in td.SubOrHowTools)
                                        {
                                            if (ttd.SubOrHowTools != null)
                                            {
                                                subOrHowTosData = ttd.SubOrHowTools[toolId];
                                                // When a grandchild is found, all three variables
                                                // are set together, so tosData is non-null in the
                                                // grandchild branch below.
                                                if (subOrHowTosData != null)
                                                {
                                                    tosData = td;
                                                    subTosData = ttd;
                                                    break;
                                                }
                                            }
                                        }

                                        // All three being set means a grandchild was found, so the
                                        // scan of this category's tools stops.
                                        if (tosData != null && subTosData != null && subOrHowTosData != null)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }

                            // A non-null subTosData means a child or grandchild matched in this
                            // category, so later categories are not searched.
                            if (subTosData != null)
                            {
                                break;
                            }
                        }
                    }
                }

                // プラグイン実行します
                if (subOrHowTosData != null)
                {
                    if (subOrHowTosData.ToolClickHandler != null)
                    {
                        Guid aaaToolId = Guid.Empty;
                        if (tosData != null)
                        {
                            // Without the ribbon, the parent tool is a popup on the What bar, and
                            // the key of its checked state button, a Guid string, is the id passed
                            // on.
                            if (!this.utmMDIParentManagerBasis.Ribbon.Visible)
                            {
                                // スタックツールは特別な処理が必要
                                PopupMenuTool ppTool = this._whatBar.Tools[tosData.ToolID.ToString()] as PopupMenuTool;
                                if (ppTool != null)
                                {
                                    foreach (ToolBase sbtItem in ppTool.Tools)
                                    {
                                        StateButtonTool sbtTool = sbtItem as StateButtonTool;
                                        if (sbtTool != null && sbtTool.Checked)
                                        {
                                            aaaToolId = new Guid(sbtTool.Key);
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // On the ribbon, the id is read from the owning popup key after
                                // stripping the matching tab key prefix, as done for the clicked
                                // key at the top.
                                PopupMenuTool ppTool = tool.Owner as PopupMenuTool;
                                if (ppTool != null)
                                {
                                    foreach (RibbonTab aTab in this.utmMDIParentManagerBasis.Ribbon.Tabs)
                                    {
                                        if (ppTool.Key.StartsWith(aTab.Key))
                                        {
                                            Guid.TryParse(ppTool.Key.Remove(0, aTab.Key.Length), out aaaToolId);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // When the entry has no popup owner, the id comes from the
                                    // Quick Access Toolbar's "ToolStackMenu": its first tool's Tag
                                    // must be a two-entry string list whose second entry parses as
                                    // a Guid, or the id stays Guid.Empty.
                                    ppTool = (PopupMenuTool)this.utmMDIParentManagerBasis.Ribbon.QuickAccessToolbar.Tools["ToolStackMenu"];
                                    if (ppTool.Tools.Count > 0)
                                    {
                                        List<string> list = ppTool.Tools[0].SharedProps.Tag as List<string>;
                                        if (list != null && list.Count == 2)
                                        {
                                            Guid.TryParse(list[1], out aaaToolId);
                                        }
                                    }
                                }
                            }
                        }
                        else if (subTosData != null)
                        {
                            aaaToolId = subTosData.ToolID;
                        }

                        // The handler gets the middle-level child as its tool data, not the
                        // grandchild.
                        this.InvokeToolClickHandler(subOrHowTosData.ToolClickHandler, vw, aaaToolId, ctData, subTosData);
                    }
                }
                else if (subTosData != null)
                {
                    // A child with children of its own shows them on the How bar first, then fires
                    // the handler of each checked one.
                    if (subTosData.SubOrHowTools != null)
                    {
                        bool state = true;
                        try
                        {
                            state = this.BeginUpdateAndDisableToolClickEvent();
                            this.CELSIUSToolsThatAreVisibleBasedOnTheUserLevel();
                            foreach (ToolsData td in subTosData.SubOrHowTools)
                            {
                                if (td != null && !td.IsHiddenByDefault)
                                {
                                    ToolBase howBarTool = this._howBar.Tools[td.ToolID.ToString()];
                                    if (howBarTool != null)
                                    {
                                        howBarTool.InstanceProps.Visible = DefaultableBoolean.True;
                                        // This method adds to m_shownHowTools without clearing it;
                                        // only children not marked IsHiddenByDefault and present
                                        // on the How bar are added.
                                        howBarTool.SharedProps.Enabled = true;
                                        // m_shownHowTools collects the children shown, which parallels how m_shownWhatTools
                                        // holds the category tools.
                                        this.m_shownHowTools.Add(howBarTool);
                                    }
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Logging.Log(this, ex);
                        }
                        finally
                        {
                            this.EndUpdateAndReenableToolClickEvent(state);
                        }

                        // Handlers run in a second pass, after the End call in finally, so they
                        // run outside the update block once the How bar shows the children.
                        foreach (ToolsData td in subTosData.SubOrHowTools)
                        {
                            if (td != null && !td.IsHiddenByDefault)
                            {
                                // Only children that are checked state buttons on the How bar and
                                // have a handler are fired, in SubOrHowTools order.
                                StateButtonTool sbtTool = this._howBar.Tools[td.ToolID.ToString()] as StateButtonTool;
                                if (sbtTool != null && sbtTool.Checked && td.ToolClickHandler != null)
                                {
                                    Guid thisToolId = Guid.Empty;
                                    if (tosData != null)
                                    {
                                        // The id passed on is the key of the checked state button
                                        // in the parent tool's What bar popup, or Guid.Empty if
                                        // none is checked.
                                        PopupMenuTool ppTool = this._whatBar.Tools[tosData.ToolID.ToString()] as PopupMenuTool;
                                        if (ppTool != null)
                                        {
                                            foreach (ToolBase sbtTempItem in ppTool.Tools)
                                            {
                                                StateButtonTool sbtTempTool = sbtTempItem as StateButtonTool;
                                                if (sbtTempTool != null && sbtTempTool.Checked)
                                                {
                                                    thisToolId = new Guid(sbtTempTool.Key);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if (subTosData != null)
                                    {
                                        thisToolId = subTosData.ToolID;
                                    }

                                    this.InvokeToolClickHandler(td.ToolClickHandler, vw, thisToolId, ctData, subTosData);
                                }
                            }
                        }
                    }

                    // The child's own handler runs after its checked children's handlers and gets
                    // the parent tool's id.
                    if (subTosData.ToolClickHandler != null)
                    {
                        Guid thisSubToolId = tosData != null ? tosData.ToolID : Guid.Empty;

                        // 自分はプラグイン持つ場合
                        this.InvokeToolClickHandler(subTosData.ToolClickHandler, vw, thisSubToolId, ctData, subTosData);
                    }
                }
                else if (tosData != null)
                {
                    if (subTosData == null && tosData.ToolType == ToolsData.TypeOfTool.StateButtonGroup)
                    {
                        // Applies only when the clicked tool is the group itself, whose key equals
                        // the Guid's default text form; for example, a ribbon key with a tab
                        // prefix does not match, and the click skips this block.
                        if (tosData.ToolID.ToString() == tool.Key && tosData.SubOrHowTools != null)
                        {
                            Guid checkedToolID;
                            // If no button is checked, checkedToolID stays Guid.Empty and the
                            // child lookup below uses that value.
                            checkedToolID = default(Guid);
                            PopupMenuTool pTool = tool as PopupMenuTool;
                            if (pTool != null)
                            {
                                foreach (ToolBase sbtItem in pTool.Tools)
                                {
                                    StateButtonTool sbtTool = sbtItem as StateButtonTool;
                                    if (sbtTool != null && sbtTool.Checked)
                                    {
                                        try
                                        {
                                            // The break is inside the try, so a checked button
                                            // with a bad key is logged and the next checked button
                                            // is tried.
                                            checkedToolID = new Guid(sbtTool.Key);
                                            break;
                                        }
                                        catch (Exception ex)
                                        {
                                            Logging.Log(this, ex);
                                        }
                                    }
                                }
                            }

                            // The test above makes SubOrHowTools non-null here; the checked
                            // button's id picks the child that acts for the group.
                            subTosData = tosData.SubOrHowTools[checkedToolID];
                            if (subTosData != null && subTosData.SubOrHowTools != null)
                            {
                                bool state = true;
                                try
                                {
                                    state = this.BeginUpdateAndDisableToolClickEvent();
                                    this.CELSIUSToolsThatAreVisibleBasedOnTheUserLevel();
                                    // Same display step as for a clicked child: children of the
                                    // chosen child not hidden by default are shown on the How bar
                                    // and recorded in m_shownHowTools.
                                    foreach (ToolsData td in subTosData.SubOrHowTools)
                                    {
                                        if (td != null && !td.IsHiddenByDefault)
                                        {
                                            ToolBase howBarTool = this._howBar.Tools[td.ToolID.ToString()];
                                            if (howBarTool != null)
                                            {
                                                howBarTool.InstanceProps.Visible = DefaultableBoolean.True;
                                                howBarTool.SharedProps.Enabled = true;
                                                this.m_shownHowTools.Add(howBarTool);
                                            }
                                        }
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    Logging.Log(this, ex);
                                }
                                finally
                                {
                                    this.EndUpdateAndReenableToolClickEvent(state);
                                }

                                foreach (ToolsData td in subTosData.SubOrHowTools)
                                {
                                    if (td != null && !td.IsHiddenByDefault)
                                    {
                                        // Each child handler is wrapped on its own, so one that
                                        // throws is logged and the remaining checked children
                                        // still run.
                                        try
                                        {
                                            StateButtonTool sbtTool = this._howBar.Tools[td.ToolID.ToString()] as StateButtonTool;
                                            if (sbtTool != null && sbtTool.Checked && td.ToolClickHandler != null)
                                            {
                                                Guid thisToolId = Guid.Empty;
                                                if (tosData != null)
                                                {
                                                    PopupMenuTool ppTool = this._whatBar.Tools[tosData.ToolID.ToString()] as PopupMenuTool;
                                                    if (ppTool != null)
                                                    {
                                                        foreach (ToolBase sbtTempItem in ppTool.Tools)
                                                        {
                                                            StateButtonTool sbtTempTool = sbtTempItem as StateButtonTool;
                                                            if (sbtTempTool != null && sbtTempTool.Checked)
                                                            {
                                                                thisToolId = new Guid(sbtTempTool.Key);
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (subTosData != null)
                                                {
                                                    thisToolId = subTosData.ToolID;
                                                }

                                                this.InvokeToolClickHandler(td.ToolClickHandler, vw, thisToolId, ctData, subTosData);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Logging.Log(this, "CategoryToolClick", ex.Message, LoggingType.Error);
                                        }
                                    }
                                }
                            }
                        }

                        // Once the group resolves to a child, that child's handler runs with the
                        // group's id and the method returns, so the generic children display and
                        // the group's own handler below are skipped.
                        if (subTosData != null)
                        {
                            if (subTosData.ToolClickHandler != null)
                            {
                                Guid thisToolId = tosData != null ? tosData.ToolID : Guid.Empty;
                                this.InvokeToolClickHandler(subTosData.ToolClickHandler, vw, thisToolId, ctData, subTosData);
                            }

                            return;
                        }
                    }

                    // A tool with children shows them on the How bar, then fires the handlers that
                    // apply.
                    if (tosData.SubOrHowTools != null)
                    {
                        // 自分はチルド持つ場合
                        bool state = true;
                        try
                        {
                            state = this.BeginUpdateAndDisableToolClickEvent();
                            this.CELSIUSToolsThatAreVisibleBasedOnTheUserLevel();
                            foreach (ToolsData td in tosData.SubOrHowTools)
                            {
                                if (td != null && !td.IsHiddenByDefault)
                                {
                                    // Check that the key exists first, so children with no tool in
                                    // _howBar are skipped.
                                    if (this._howBar.Tools.Exists(td.ToolID.ToString()))
                                    {
                                        ToolBase howBarTool = this._howBar.Tools[td.ToolID.ToString()];
                                        if (howBarTool != null)
                                        {
                                            howBarTool.InstanceProps.Visible = DefaultableBoolean.True;
                                            howBarTool.SharedProps.Enabled = true;
                                            this.m_shownHowTools.Add(howBarTool);
                                        }
                                    }
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Logging.Log(this, ex);
                        }
                        finally
                        {
                            this.EndUpdateAndReenableToolClickEvent(state);
                        }

                        // Handlers run after the End call in finally, outside the update block,
                        // and get the child itself as tool data rather than the parent, as in the
                        // child branch above.
                        foreach (ToolsData td in tosData.SubOrHowTools)
                        {
                            if (td != null && !td.IsHiddenByDefault)
                            {
                                if (this._howBar.Tools.Exists(td.ToolID.ToString()))
                                {
                                    try
                                    {
                                        StateButtonTool sbtTool = this._howBar.Tools[td.ToolID.ToString()] as StateButtonTool;
                                        if (sbtTool != null)
                                        {
                                            // Children shown as state buttons fire only when
                                            // checked; children of other tool types fire whenever
                                            // they have a handler.
                                            if (sbtTool.Checked && td.ToolClickHandler != null)
                                            {
                                                var thisToolId = new Guid();
                                                if (tosData != null)
                                                {
                                                    // Round-tripping through the string gives back the
                                                    // same Guid, so the id passed is the parent tool's
                                                    // ToolID.
                                                    thisToolId = new Guid(tosData.ToolID.ToString());
                                                }

                                                // プラグイン
                                                this.InvokeToolClickHandler(td.ToolClickHandler, vw, thisToolId, ctData, td);
                                            }
                                        }
                                        else
                                        {
                                            ToolBase plainTool = this._howBar.Tools[td.ToolID.ToString()];
                                            if (td.ToolClickHandler != null)
                                            {
                                                var thisToolId = new Guid();
                                                if (tosData != null)
                                                {
                                                    thisToolId = new Guid(tosData.ToolID.ToString());
                                                }

                                                // プラグイン
                                                this.InvokeToolClickHandler(td.ToolClickHandler, vw, thisToolId, ctData, td);
                                            }
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        Logging.Log(this, ex);
                                    }
                                }
                            }
                        }
                    }

                    // The tool's own handler runs last, after any children's handlers, and gets
                    // Guid.Empty as its id.
                    if (tosData.ToolClickHandler != null)
                    {
                        // 自分はプラグイン持つ場合
                        this.InvokeToolClickHandler(tosData.ToolClickHandler, vw, Guid.Empty, ctData, tosData);
                    }
                }
            }
        }

#endregion
    }
}
