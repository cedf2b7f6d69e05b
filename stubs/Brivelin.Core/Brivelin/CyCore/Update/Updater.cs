// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyUtil.Update;

namespace Brivelin.CyCore.Update
{
    /// <summary>Searches for updates, add-ons, plug-ins and news through the UpdateManager and shows what it found.</summary>
    public static class Updater
    {
        public static void SearchAndShowUpdates()
        {
            SearchAndShow(UpdateKind.Update, "Updates");
        }

        public static void SearchAndShowAddOns()
        {
            SearchAndShow(UpdateKind.AddOn, "Add-ons");
        }

        public static void SearchAndShowPlugIns()
        {
            SearchAndShow(UpdateKind.PlugIn, "Plug-ins");
        }

        /// <summary>Shows the updates found by the check at start, if there are newer versions.</summary>
        public static void ShowUpdatesOnStartup()
        {
            List<UpdateItem> newer = UpdateManager.Items.Where(i => i.Kind == UpdateKind.Update && i.IsNewer).ToList();
            if (newer.Count > 0)
                ShowItems("Updates", newer);
        }

        /// <summary>Shows every entry of the list last read with its installed and offered version.</summary>
        public static void ShowUpdateStatus()
        {
            string lastCheck = UpdateManager.LastCheck == DateTime.MinValue ? "never" : UpdateManager.LastCheck.ToString("g");
            ShowItems("Update status (last check: " + lastCheck + ")", UpdateManager.Items);
        }

        /// <summary>Reads and shows the news; only the unread ones when onlyNew is set. Marks them read.</summary>
        public static void ShowNews(bool onlyNew)
        {
            if (!UpdateManager.CheckForNews(false))
            {
                ShowError();
                return;
            }
            DateTime lastNewsDate = UpdateManager.Options.LastNewsDate;
            List<NewsItem> news = UpdateManager.News.Where(n => !onlyNew || n.Date > lastNewsDate).ToList();
            using (var dialog = new UpdateDialog("News", "Date", "Title", "Text"))
            {
                foreach (NewsItem item in news)
                    dialog.AddRow(item.Date.ToShortDateString(), item.Title, item.Text);
                dialog.ShowDialog();
            }
            if (news.Count > 0 && news[0].Date > lastNewsDate)
            {
                UpdateManager.Options.LastNewsDate = news[0].Date;
                UpdateManager.Options.Save();
            }
        }

        private static void SearchAndShow(UpdateKind kind, string title)
        {
            if (!UpdateManager.CheckForUpdates(false))
            {
                ShowError();
                return;
            }
            ShowItems(title, UpdateManager.Items.Where(i => i.Kind == kind).ToList());
        }

        private static void ShowItems(string title, IEnumerable<UpdateItem> items)
        {
            using (var dialog = new UpdateDialog(title, "Name", "Installed", "Available", "Status"))
            {
                foreach (UpdateItem item in items)
                {
                    string status = !item.IsNewer ? "Up to date" : item.InstalledVersion == null ? "Available" : "Newer version available";
                    dialog.AddRow(item.Text, item.InstalledVersion == null ? "-" : item.InstalledVersion.ToString(), item.Version.ToString(), status);
                }
                dialog.ShowDialog();
            }
        }

        private static void ShowError()
        {
            MessageBox.Show("The update list could not be read: " + UpdateManager.LastError, "Update", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>The list of what a search found.</summary>
        private class UpdateDialog : Form
        {
            private readonly ListView _list = new ListView();

            public UpdateDialog(string title, params string[] columns)
            {
                Text = title;
                Size = new Size(560, 320);
                StartPosition = FormStartPosition.CenterParent;
                _list.Dock = DockStyle.Fill;
                _list.View = View.Details;
                foreach (string column in columns)
                    _list.Columns.Add(column, 130);
                var close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                Controls.Add(_list);
                Controls.Add(close);
                AcceptButton = close;
            }

            public void AddRow(params string[] cells)
            {
                _list.Items.Add(new ListViewItem(cells));
            }
        }
    }
}
