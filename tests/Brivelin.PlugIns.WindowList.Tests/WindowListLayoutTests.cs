/*
 * Opens the window list's report data page from its menu entry in a new document. While the dialog
 * is up, the answer callback collects every WindowListReportDataPage, each page's "userOptions"
 * controls and the layout faults that Dialogs.LayoutFaults reports, then cancels the dialog. The
 * document is closed before any assertion, because a failing assertion would otherwise skip the
 * close.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.WindowList.Tests
{
    public partial class WindowListTests
    {
        /// <summary>The window list's entry opens its report data page: every control inside its parent, none over another, the items' options among them.</summary>
        [Fact]
        public void TheReportDataPageFromItsEntryShowsEachControlInPlace()
        {
            Document document = m_program.NewDocument();
            var faults = new List<string>();
            var pages = new List<Control>();
            var options = new List<Control>();
            Dialogs.Answer(() => WindowListItem().PerformClick(), dialog =>
            {
                pages.AddRange(All(dialog).OfType<Export.WindowListReportDataPage>());
                // Find with true searches every nested level of each page, so
                // Assert.Single(options) below needs exactly one "userOptions" control across all
                // pages.
                options.AddRange(pages.SelectMany(page => page.Controls.Find("userOptions", true)));
                faults.AddRange(Dialogs.LayoutFaults(dialog));
                // Cancel closes the dialog, so Answer returns and the asserts run on what was
                // collected while the dialog was shown.
                return DialogResult.Cancel;
            });

            Application.DocManager.CloseDocument(document);
            Assert.Single(pages);
            Assert.Single(options);
            Assert.Empty(faults);
        }
    }
}
