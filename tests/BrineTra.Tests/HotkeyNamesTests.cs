/*
 * Renames two hotkeys in the ButtonManager dialog and checks both the main window's buttons and
 * the saved JSON file. It then resets the names from the Preferences hotkeys page. The finally
 * block deletes the settings file in the application folder, so later runs start from the default
 * names.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BrineTra.Tests.LaunchedWindow;

namespace BrineTra.Tests
{
    public class HotkeyNamesTests
    {
        [Fact]
        public void ButtonManagerNamesTheKeysAndPreferencesResetsThem()
        {
            string file = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "button_settings.json");
            using (var w = new LaunchedWindow())
            {
                MDIParent1 m = w.Mdi;
                try
                {
                    WithDialogs<ButtonManager>(() => Click(m, "ButtonHotkeyNames"), b =>
                    {
                        Find<TextBox>(b, "txtF5").Text = "CRAWL";
                        Find<TextBox>(b, "txtCF2").Text = "CLOCK";
                        b.Controls.OfType<Button>().Single(c => c.Text == "SAVE CHANGES").PerformClick();
                    });
                    Assert.Equal("CRAWL", m.GetHotkeyButtonText("Buttonf5"));
                    Assert.Equal("CLOCK", m.GetHotkeyButtonText("ButtonCF2"));
                    // A key that was not renamed keeps its default label.
                    Assert.Equal("F6", m.GetHotkeyButtonText("Buttonf6"));
                    // The pair is matched as exact text, so the file must hold it with no spaces
                    // around the colon.
                    Assert.Contains("\"F5\":\"CRAWL\"", File.ReadAllText(file));

                    PreferencesControl p = w.Preferences("btnHotkeys");
                    Assert.Equal("CRAWL", Find<TextBox>(p, "TextBoxF5Name").Text);
                    Answering(() => Click(p, "ButtonHotkeysReset"));
                    Assert.Equal("F5", m.GetHotkeyButtonText("Buttonf5"));
                    Assert.Equal("CTRL F2", m.GetHotkeyButtonText("ButtonCF2"));
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }
    }
}
