/*
 * Clicks each preferences sidebar button in turn and checks that only its page panel is visible.
 * The arrays pair by index, so button1 pairs with panelPageExchangeRate.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BrineTra.Tests
{
    public class PreferencesControlPagesTests
    {
        [Fact]
        public void EachSidebarButtonShowsItsPageOnly()
        {
            // Keeps WinForms from installing its synchronization context on the test thread.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            string[] buttons = { "btnGeneral", "btnBackgrounds", "btnLower3rd", "btnLogo", "btnDatabase", "btnNetwork", "btnHotkeys", "button1" };
            string[] pages = { "panelPageGeneral", "panelPageBackgrounds", "panelPageLower3rd", "panelPageLogo", "panelPageDatabase", "panelPageNetwork", "panelPageHotkeys", "panelPageExchangeRate" };

            using (var prefs = new PreferencesControl())
            {
                prefs.Show();
                for (int i = 0; i < buttons.Length; i++)
                {
                    ((Button)prefs.Controls.Find(buttons[i], true).Single()).PerformClick();
                    Application.DoEvents();
                    // Find(...).Single() throws if a page name is not unique. The array comparison
                    // requires exactly the paired page, and no other, to be visible.
                    Assert.Equal(new[] { pages[i] }, pages.Where(p => prefs.Controls.Find(p, true).Single().Visible).ToArray());
                }
                prefs.Close();
            }
        }
    }
}
