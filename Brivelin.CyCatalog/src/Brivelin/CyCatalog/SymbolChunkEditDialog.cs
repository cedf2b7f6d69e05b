/*
 * Lets the user edit the chunks of one symbol file, which is read into memory when the dialog
 * starts. Each chunk data page becomes an item in the chunk type combo, and the page reads its
 * chunk if one exists. The two combos share state through the items: selecting a page loads its
 * stored operation into the operation combo, and a user change there writes back to the selected
 * item. On OK, Add operations on chunks that already exist are confirmed first, then each page's
 * chunk is written or removed and the file is saved to the same path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Win.Misc;

using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.V2D;

using Brivelin.CyCatalog.ChunkData;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.CyUtil;
using Brivelin.CyUtil.Collections;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCatalog
{
    /// <summary>
    /// Provides a dialog box to edit a single symbol chunk
    /// </summary>
    public partial class SymbolChunkEditDialog : CyDialog
    {
        /// <summary>
        /// Path used both to read the chunks at init and as the target of the write on OK, so
        /// confirmed edits overwrite the source file; it is empty when the parameterless
        /// constructor is used.
        /// </summary>
        private readonly string fSymbolFileName;

        /// <summary>
        /// In-memory file whose Chunks list is edited; null until OnInitDialog, and the chunk
        /// helpers return early while it is null.
        /// </summary>
        private BrivelinFile fBrivelinObject = null;

        /// <summary>
        /// Occurs during initialization when the dialog adds the data pages.
        /// </summary>
        [Category("Common")]
        [Description("Occurs during initialization when the dialog adds the data pages.")]
        public static event EventHandler AddingChunkDataPages;

        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolChunkEditDialog" /> class.
        /// </summary>
        public SymbolChunkEditDialog()
            : this(string.Empty)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolChunkEditDialog" /> class.
        /// </summary>
        /// <param name="path">The path to the symbol.</param>
        public SymbolChunkEditDialog(string path)
            : base(DialogCreateFlags.HelpButton | DialogCreateFlags.StatusBar)
        {
            this.InitializeComponent();
            this.Icon = VersionResources.AppIcon;
            this.fSymbolFileName = path;
            this.cboOperation.Items.Clear();
            // One entry per enum value, in the order Enum.GetValues returns them, so a combo index
            // is later cast straight to ChunkDataOperationType and back; that holds only while the
            // enum values run 0, 1, 2 and so on in that order.
            foreach (object value in Enum.GetValues(typeof(ChunkDataOperationType)))
            {
                // Display text comes from a resource key built from the value's name, for example
                // Remove looks up strChunkOperationRemove.
                this.cboOperation.Items.Add(ResourceHelper.GetString(
                    string.Format(
                    "strChunkOperation{0}",
                    (ChunkDataOperationType)value)));
            }
            // Only a starting value; ResolveChunkDataPage overwrites it with the selected item's
            // stored operation.
            this.cboOperation.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Overrides
        protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
        {
            // The file must be read before any page is added, because AddChunkDataPage looks up
            // existing chunks in this object.
            this.fBrivelinObject = new BrivelinFile();
            this.fBrivelinObject.Read(this.fSymbolFileName);
            this.lblPathValue.Text = this.fSymbolFileName;
            this.ToolTips.SetToolTip(this.lblPathValue, this.lblPathValue.Text);
            // Runs before the pages are added, so any duplicates the user agrees to drop are gone
            // before a page reads its chunk.
            this.RemoveDuplicateChunks();
            this.cboChunkType.Items.Clear();
            this.AddChunkDataPage(new InfoChunkPage());
            this.AddChunkDataPage(new PDFChunkPage(this));
            // Handlers can call AddChunkDataPage here to add more pages; the sender is this dialog
            // and the event args are null.
            if (AddingChunkDataPages != null)
            {
                AddingChunkDataPages(this, null);
            }
            // Width and height are tracked separately, so the result can pair the widest page with
            // the tallest one.
            Size maxPageSize = new Size();
            foreach (ChunkDataComboBoxItem item in this.cboChunkType.Items)
            {
                // Every page, including pages added by handlers, is initialized before its size is
                // measured.
                item.Page.Initialize();
                if (maxPageSize.Height < item.Page.Size.Height)
                {
                    maxPageSize.Height = item.Page.Size.Height;
                }
                if (maxPageSize.Width < item.Page.Size.Width)
                {
                    maxPageSize.Width = item.Page.Size.Width;
                }
            }

            // Setting the index raises SelectedIndexChanged, which shows the first page through
            // ResolveChunkDataPage; the two built-in pages make sure index 0 exists. The height
            // below then grows by the tallest page's height minus the panel's height.
            this.cboChunkType.SelectedIndex = 0;
            // adjust the size of the dialog based on the max. size of the individual pages: 
            this.Height = this.Height + (maxPageSize.Height - this.chunkEditPanel.Height);
            // Assumes an 8 pixel margin on each side of the panel and keeps the rest of the form's
            // width as it was. Example: form 500 and panel 400 give 84, and a widest page of 450
            // makes the form 8+450+8+84 = 550.
            int textBoxWidthDifference = this.Width - 8 - this.chunkEditPanel.Width - 8;
            this.Width = 8 + maxPageSize.Width + 8 + textBoxWidthDifference;
        }

        protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
        {
            // Only OK applies changes; any other result leaves both the in-memory object and the
            // file on disk untouched.
            if (e.Result != DialogResult.OK)
                return;

            // The first pass only collects the effective operation for each item, so a Cancel in
            // any confirmation stops the dialog before a single chunk changes.
            List<ChunkDataOperationType> operations = new List<ChunkDataOperationType>();
            foreach (ChunkDataComboBoxItem item in this.cboChunkType.Items)
            {
                ChunkDataOperationType operation = item.Operation;
                // A question is asked only for Add on a chunk that existed at load time; Yes keeps
                // plain Add, which appends another chunk with the same ID.
                if (operation == ChunkDataOperationType.Add && item.Existing)
                {
                    // the chunk does exist already so the you need to confirm the action:
                    DialogResult confirmResult = MessageBox.Show(
                        this,
                        string.Format(ResourceHelper.GetString("msgConfirmChunkAdd"), Environment.NewLine),
                        string.Format(ResourceHelper.GetString("msgConfirmChunkAddTitle"), item.Text),
                        MessageBoxButtons.YesNoCancel);
                    if (confirmResult == DialogResult.Cancel)
                    {
                        // Cancel keeps the dialog open; nothing has been applied to the in-memory
                        // object yet.
                        e.Cancel = true;
                        return;
                    }
                    else if (confirmResult == DialogResult.No)
                    {
                        // user answered 'No' to the question 'do you want to replace the chunk'
                        // so the operation will be 'Add or Replace' instead of just 'Add' 
                        operation = ChunkDataOperationType.AddReplace;
                    }
                }
                // The item's own Operation is left unchanged, so after a Cancel the user's
                // original choices are still shown.
                operations.Add(operation);
            }

            int itemIndex = 0;
            foreach (ChunkDataComboBoxItem item in this.cboChunkType.Items)
            {
                // itemIndex walks the list in step with the items, which relies on the item order
                // being the same in both loops.
                ChunkDataOperationType operation = operations[itemIndex++];
                FileChunk newChunk = null;

                // first get all user defined data from all Chunk Data Pages (but only if the operation is not 'None' or 'Remove')
                switch (operation)
                {
                    // No chunk is built for None or Remove. For the other operations the page's
                    // WriteChunk result is used, and a null result makes WriteChunkToObject return
                    // false without writing anything.
                    case ChunkDataOperationType.None:
                    case ChunkDataOperationType.Remove:
                        break;
                    default:
                        newChunk = item.Page.WriteChunk();
                        break;
                }

                //and then just execute the requested action
                switch (operation)
                {
                    // None matches no case and leaves the chunk as it is. Add appends, AddReplace
                    // overwrites the first chunk with the same ID or appends if there is none, and
                    // Replace only overwrites and does nothing when no such chunk exists.
                    case ChunkDataOperationType.Add:
                        this.WriteChunkToObject(newChunk, true, false);
                        break;
                    case ChunkDataOperationType.AddReplace:
                        this.WriteChunkToObject(newChunk, true, true);
                        break;
                    case ChunkDataOperationType.Remove:
                        this.RemoveChunkFromObject(item.Page.ChunkID);
                        break;
                    case ChunkDataOperationType.Replace:
                        this.WriteChunkToObject(newChunk, false, true);
                        break;
                }
            }
            
            BrivelinFile brivelinFile = new BrivelinFile();
            brivelinFile.Read(this.fSymbolFileName);
            // Saves the edited in-memory object over the original path.
            this.fBrivelinObject.Write(SymbolFileName);
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Swaps the shown page for the newly selected one, shows whether its chunk existed at
        /// load, and loads the item's stored operation into the operation combo.
        /// </summary>
        private void ResolveChunkDataPage(object sender, EventArgs e)
        {
            this.chunkEditPanel.Controls.Clear();
            this.chunkEditPanel.Controls.Add(this.ActiveChunkDataPage);
            if (this.ActiveChunkDataPageItem.Existing)
            {
                this.lblStatus.Text = ResourceHelper.GetString("strChunkExisting");
            }
            else
            {
                this.lblStatus.Text = ResourceHelper.GetString("strChunkNotExisting");
            }
            // The flag makes cboOperation_SelectedIndexChanged ignore this change made in code, so
            // only user selections update an item's operation.
            this.updatingDialogData = true;
            // The cast relies on the operation combo's index matching the enum value, as set up in
            // the constructor.
            this.cboOperation.SelectedIndex = (int)this.ActiveChunkDataPageItem.Operation;
            this.updatingDialogData = false;
        }

        private void cboOperation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.updatingDialogData)
                return;
            ChunkDataComboBoxItem ActiveChunkDataPageItem = this.ActiveChunkDataPageItem;
            // Null when no chunk type is selected; the choice is then dropped.
            if (ActiveChunkDataPageItem != null)
            {
                ActiveChunkDataPageItem.Operation = (ChunkDataOperationType)this.cboOperation.SelectedIndex;
            }
        }
        #endregion

        /// <summary>
        /// Returns the new item's index in the chunk type combo. The page reads the first chunk
        /// whose ID matches its ChunkID. If none matches, or the file has not been read yet, the
        /// page starts empty and its item is marked as not existing.
        /// </summary>
        public int AddChunkDataPage(ChunkDataPage dataPage)
        {
            if (dataPage == null)
                throw new BaseArgumentNullException("dataPage");

            bool existing = false;
            FileChunk chunkToRead = this.GetChunkFromObject(dataPage.ChunkID);
            if (chunkToRead != null)
            {
                existing = true;
                dataPage.ReadChunk(chunkToRead);
            }
            
            // Info pages also set up their graphics, whether or not a chunk was found.
            if (dataPage is InfoChunkPage)
            {
                (dataPage as InfoChunkPage).InitGraphics2D();
            }

            ChunkDataComboBoxItem newPageItem = new ChunkDataComboBoxItem(dataPage, existing);
            return this.cboChunkType.Items.Add(newPageItem);
        }

        /// <summary>
        /// Gets the view 2D control.
        /// </summary>
        /// <value>The view 2D control.</value>
        public View2DControl View2dControl
        {
            get
            {
                return this.view2dControl;
            }
        }

        /// <summary>
        /// Gets the file name/path of the symbol.
        /// </summary>
        /// <value>The file name/path.</value>
        public string SymbolFileName
        {
            get
            {
                return this.fSymbolFileName;
            }
        }

        #region Private Helpers
        private ChunkDataComboBoxItem ActiveChunkDataPageItem
        {
            get
            {
                // Returns null for SelectedIndex -1, meaning no selection, or for any index
                // outside the items.
                int index = this.cboChunkType.SelectedIndex;
                if (index < 0 || index >= this.cboChunkType.Items.Count)
                    return null;
                else
                    return (ChunkDataComboBoxItem)this.cboChunkType.Items[index];
            }
        }

        private ChunkDataPage ActiveChunkDataPage
        {
            get
            {
                ChunkDataComboBoxItem activeItem = this.ActiveChunkDataPageItem;
                if (activeItem != null)
                {
                    return activeItem.Page;
                }
                else
                {
                    return null;
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        private FileChunk GetChunkFromObject(FourCC chunkID)
        {
            // Returns the first chunk with the ID, so if duplicates are still in the file, the
            // later copies are never read.
            if (this.fBrivelinObject == null)
                return null;

            foreach (FileChunk fileChunk in this.fBrivelinObject.Chunks)
            {
                if (fileChunk.ChunkID == chunkID)
                {
                    return fileChunk;
                }
            }
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        private bool RemoveChunkFromObject(FourCC chunkID)
        {
            // Removes only the first matching chunk, and the break leaves the loop right after the
            // removal. Returns true even if nothing matched. Returns false for a missing object, a
            // null list, a null ID or a logged exception.
            if (this.fBrivelinObject == null || this.fBrivelinObject.Chunks == null || chunkID == (FourCC)null)
                return false;
            try
            {
                foreach (FileChunk fileChunk in this.fBrivelinObject.Chunks)
                {
                    if (fileChunk.ChunkID == chunkID)
                    {
                        this.fBrivelinObject.Chunks.Remove(fileChunk);
                        break;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, "RemoveChunkFromObject", ex.ToString(), LoggingType.Error);
            }
            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        private bool WriteChunkToObject(FileChunk chunk, bool add, bool replace)
        {
            // A null chunk, for example from a page whose WriteChunk returned null, gives false
            // and changes nothing.
            if (this.fBrivelinObject == null || this.fBrivelinObject.Chunks == null || chunk == null)
                return false;
            try
            {
                bool foundExistingChunk = false;
                if (replace)
                {
                    foreach (FileChunk fileChunk in this.fBrivelinObject.Chunks)
                    {
                        if (fileChunk.ChunkID == chunk.ChunkID)
                        {
                            // Only the data is copied into the existing chunk object, so that
                            // chunk keeps its place in the list.
                            fileChunk.ChunkData = chunk.ChunkData;
                            foundExistingChunk = true;
                            break;
                        }
                    }
                }
                if (add)
                {
                    // Appends when no replace was asked for, or when one was asked for but no
                    // chunk with the ID existed.
                    if ((replace == true && foundExistingChunk == false) || replace == false)
                    {
                        this.fBrivelinObject.Chunks.Add(chunk);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, "WriteChunkToObject", ex.ToString(), LoggingType.Error);
            }
            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        private void RemoveDuplicateChunks()
        {
            if (this.fBrivelinObject == null || this.fBrivelinObject.Chunks == null)
                return;
            try
            {
                // verifiedChunks records the IDs already reported, so each duplicated ID is asked
                // about once. Removals are collected and applied after the loops, because the list
                // can't change while it is being enumerated.
                BaseList<FourCC> verifiedChunks = new BaseList<FourCC>(this.fBrivelinObject.Chunks.Count);
                FileChunkList removedChunks = new FileChunkList();
                foreach (FileChunk chunk in this.fBrivelinObject.Chunks)
                {
                    if (verifiedChunks.Contains(chunk.ChunkID) == false)
                    {
                        int iCounter = 0;
                        foreach (FileChunk compareChunk in this.fBrivelinObject.Chunks)
                        {
                            if (chunk.ChunkID == compareChunk.ChunkID)
                            {
                                iCounter++;
                            }
                        }
                        if (iCounter > 1)
                        {
                            verifiedChunks.Add(chunk.ChunkID);
                            // One question per duplicated ID; for example, three chunks with the
                            // same ID put the count 3 in the message.
                            DialogResult ask = MessageBox.Show(
                                string.Format(ResourceHelper.GetString("msgDuplicateChunks"), iCounter, chunk.ChunkID),
                                this.Text,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button1);
                            if (ask == DialogResult.Yes)
                            {
                                // On Yes the first chunk with the ID is kept and the second and
                                // later ones are queued for removal; on No all copies stay.
                                iCounter = 0;
                                foreach (FileChunk compareChunk in this.fBrivelinObject.Chunks)
                                {
                                    if (chunk.ChunkID == compareChunk.ChunkID)
                                    {
                                        iCounter++;
                                        if (iCounter > 1)
                                        {
                                            removedChunks.Add(compareChunk);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                foreach (FileChunk chunk in removedChunks)
                {
                    this.fBrivelinObject.Chunks.Remove(chunk);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged instead of thrown, so the dialog still opens.
                Logging.Log(this, "Chunks", ex.ToString(), LoggingType.Error);
            }
        }

        #endregion

        private void Symbol_Load(object sender, EventArgs e)
        {
            // Get all V2DObjects from the current file and add then to the symbol panel
            IGraphics2DLoader loader = IOManager.IORegistry[CyFileType.Graphics2D].FindLoaderByExtension(this.fSymbolFileName) as IGraphics2DLoader;
            // The preview is filled only when the loader found for the file's extension is a
            // SymbolLoader; otherwise the view stays empty.
            if (loader != null)
            {
                SymbolLoader symbolLoader = loader as SymbolLoader;
                if (symbolLoader != null)
                {
                    PersistentSymbol symbol = symbolLoader.LoadSymbol(this.fSymbolFileName);
                    this.view2dControl.Add(symbol.V2DObjects, true);
                }
            }
        }
    }
}
