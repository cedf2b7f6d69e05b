/*
 * Checks that the flat-roof warning form shows the given message and caption, and that ticking its
 * checkbox turns CallAgain from true to false.
 */
using System.Windows.Forms;
using FenviVan.MelvaTix.Elements.FlatRoof;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class FlatRoofWarningTests
    {
        [Fact]
        public void DontAskAgainBoxTurnsOffCallAgain()
        {
            using (FlatRoofWarning1055 warning = new FlatRoofWarning1055("message", "caption"))
            {
                Assert.Equal("caption", warning.Text);
                Assert.Equal("message", warning.Controls["lbMessage"].Text);
                Assert.True(warning.CallAgain);

                ((CheckBox)warning.Controls["chkDontCallAgain"]).Checked = true;

                // No close or confirm is needed; the flag follows the box at once.
                Assert.False(warning.CallAgain);
            }
        }
    }
}
