/*
 * Checks that each preferences page's settings reach the running window. General and Hotkeys take
 * effect through their Apply buttons. The other pages take effect through SAVE ALL, which also
 * writes the session file. A second test checks that SAVE ALL and General Apply both leave a 9:16
 * session vertical. Answering handles the message boxes the clicks raise and returns their texts,
 * which the SAVE ALL checks read.
 */
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static BrineTra.Tests.LaunchedWindow;

namespace BrineTra.Tests
{
    public class PreferencesJobsTests
    {
        [Fact]
        public void EveryPageTakesEffectThroughItsApplyOrSaveAll()
        {
            using (var w = new LaunchedWindow())
            {
                MDIParent1 m = w.Mdi;
                NDIBehavior n = m.ndiBehaviorInstance;
                PreferencesControl p = w.Preferences("btnGeneral");
                var font = Find<ComboBox>(p, "ComboBoxGeneralFont");
                // Picks the last font in the list, so the check compares against a known choice.
                font.SelectedIndex = font.Items.Count - 1;
                Find<ComboBox>(p, "ComboBoxGeneralFormat").SelectedItem = "4:3";
                p.textBoxQRStatic.Text = "http://127.0.0.1/qr";
                Answering(() => Click(p, "ButtonGeneralApply"));
                Assert.Equal(font.SelectedItem.ToString(), NDIBehavior.fontFamily.Name);
                Assert.Equal("4:3", m.CurrentPreviewFormatText);
                Assert.Equal("http://127.0.0.1/qr", n.QRUrlStatic);

                Click(p, "btnHotkeys");
                Find<TextBox>(p, "TextBoxF4Name").Text = "PRICE";
                Answering(() => Click(p, "ButtonHotkeysApply"));
                Assert.Equal("PRICE", m.GetHotkeyButtonText("Buttonf4"));

                // The other pages' controls take effect with SAVE ALL (a size at once).
                string image = Path.Combine(Path.GetTempPath(), "t5bar.png");
                using (var bmp = new Bitmap(40, 10)) bmp.Save(image);
                var size = Find<ComboBox>(p, "CDSize");
                size.SelectedIndex = size.Items.Count - 1;
                // The description font size takes effect as soon as it is picked, before SAVE ALL.
                Assert.Equal(float.Parse(size.Text), n.DescFontSize);
                // The item image path is read from this label's text, pointing it at a 40x10 PNG.
                Find<Label>(p, "labelItemPath").Text = image;
                Find<Panel>(p, "panelDescc").BackColor = Color.Red;
                p.textBoxPhoneNumber.Text = "555-0100";
                Find<CheckBox>(p, "checkBoxSingleL3").Checked = true;
                p.MainLogoPath.Text = Path.GetTempPath();
                Find<TextBox>(p, "textBoxRemoteUDPItemView").Text = "13154";
                // With "GBP, no cents", an entered 12.50 is shown as £13.
                Find<ComboBox>(p, "ComboBoxCurrency").Text = "GBP, no cents";
                Assert.Contains("saved successfully", Answering(() => Click(p, "btnSaveAll")).Single());

                Assert.Equal(40, n.INImage.Width);
                // The red panel colour is stored as the hex string #FF0000.
                Assert.Equal("#FF0000", FontColors.FontColorDesc);
                Assert.Equal("555-0100", m.Text_LL1_Active);
                Assert.True(n.SingleL3Combined);
                Assert.Equal(Path.GetTempPath(), n.MainLogoPath);
                Assert.Equal(13154, m.udp_Params_Item_View.Remote_UDP_Port);
                m.TextBoxPrice.Text = "12.50";
                m.ButtonTakeItem.PerformClick();
                Assert.Equal("£13", m.IVal_Main.Price);
                // SAVE ALL also writes the phone number into the session file.
                Assert.Contains("555-0100", File.ReadAllText(m.GetSessionFilePath()));
                // Clears the phone number and stores the configuration, so later windows don't
                // start with the test's value.
                m.SetPhoneNumberForOutput("");
                m.UpdateConfiguration();
            }
        }

        [Fact]
        public void SaveAllAndGeneralApplyKeepAVerticalSession()
        {
            using (var w = new LaunchedWindow())
            {
                MDIParent1 m = w.Mdi;
                // Puts the window into its vertical state directly, before any preferences action.
                m.ApplyVerticalFormatState();
                PreferencesControl p = w.Preferences("btnGeneral");
                Assert.Contains("saved successfully", Answering(() => Click(p, "btnSaveAll")).Single());
                Assert.Equal("9:16", m.CurrentPreviewFormatText);
                // The session file records the format as "SessionFormat": "9:16".
                Assert.Contains("\"SessionFormat\": \"9:16\"", File.ReadAllText(m.GetSessionFilePath()));
                Answering(() => Click(p, "ButtonGeneralApply"));
                Assert.Equal("9:16", m.CurrentPreviewFormatText);
                Assert.True(m.ndiBehaviorInstance.PreviewVertical9x16);
            }
        }
    }
}
