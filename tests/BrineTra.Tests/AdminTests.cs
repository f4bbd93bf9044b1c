/*
 * Drives the Admin dialog from a launched main window and checks that its applied texts, PX mode
 * and UDP ports reach the main window's fields and survive into a newly launched window. Each
 * dialog is handled inside WithDialogs while the click that opens it waits in the dialog's modal
 * loop. The UDP setup dialog is handled in a second WithDialogs nested inside the Admin one. A
 * second Admin pass clears the texts and PX mode again before the window is disposed.
 */
using System.Windows.Forms;
using Xunit;
using static BrineTra.Tests.LaunchedWindow;

namespace BrineTra.Tests
{
    public class AdminTests
    {
        [Fact]
        public void AdminValuesAndTheItemViewUdpSetupReachTheWindow()
        {
            using (var w = new LaunchedWindow())
            {
                MDIParent1 m = w.Mdi;
                // Read before the dialog opens, so the later check shows that Apply Settings left
                // this flag as it was.
                bool saveLayout = m.SaveLayoutWithoutAsking;
                WithDialogs<Admin>(() => Click(m, "ButtonAdmin"), a =>
                {
                    Find<TextBox>(a, "TextBoxLL1").Text = "Call 555-0100";
                    Find<TextBox>(a, "TextBoxLL2").Text = "Order online";
                    Click(a, "ButtonApplyStatic");
                    Find<CheckBox>(a, "CheckBoxPXMode").Checked = true;
                    Click(a, "ButtonApplySettings");
                    Find<TextBox>(a, "TextBoxLocalUDPItemInput").Text = "14132";
                    Find<TextBox>(a, "TextBoxLocalUDPBidding").Text = "14137";
                    // This runs while the Admin callback is still active. The Click returns only
                    // once the UDP setup dialog is closed, so its values exist before Apply Remote
                    // is clicked.
                    WithDialogs<WelteVan.UDPSetupForm>(() => Click(a, "ButtonItemViewSettings"), u =>
                    {
                        Find<CheckBox>(u, "checkBoxBroadcast").Checked = false;
                        Find<TextBox>(u, "textBoxUDP_Port_Remote").Text = "14134";
                        Click(u, "buttonOK");
                    });
                    Click(a, "ButtonApplyRemote");
                    a.Close();
                });
                Assert.Equal("Call 555-0100", m.Text_LL1_Active);
                Assert.Equal("Order online", m.Text_LL2_Active);
                Assert.True(m.PXModeTest);
                Assert.Equal(saveLayout, m.SaveLayoutWithoutAsking);
                Assert.Equal(14132, m.udp_Params_Item_Input.Local_UDP_Port);
                Assert.Equal(14137, m.udp_Params_Bid.Local_UDP_Port);
                Assert.Equal(14134, m.udp_Params_Item_View.Remote_UDP_Port);
                Assert.False(m.udp_Params_Item_View.IP_Broadcast_Enable);

                // The values outlive the window: the next one reads them from the configuration.
                using (var next = new LaunchedWindow())
                    Assert.Equal("Call 555-0100", next.Mdi.Text_LL1);
                WithDialogs<Admin>(() => Click(m, "ButtonAdmin"), a =>
                {
                    Find<TextBox>(a, "TextBoxLL1").Text = "";
                    Find<TextBox>(a, "TextBoxLL2").Text = "";
                    Click(a, "ButtonApplyStatic");
                    Find<CheckBox>(a, "CheckBoxPXMode").Checked = false;
                    Click(a, "ButtonApplySettings");
                    a.Close();
                });
            }
        }
    }
}
