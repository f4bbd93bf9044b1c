/*
 * Serves one fixed rates reply from a local HttpListener. It checks that fetching from Preferences
 * fills both rates and their offset versions, and that a price taken with conversion on shows the
 * converted amount. The listener task answers a single request and records its path and query. The
 * fetch finishes later, so the click is pumped until the second rate box is filled.
 */
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using static BrineTra.Tests.LaunchedWindow;

namespace BrineTra.Tests
{
    public class ExchangeRateTests
    {
        [Fact]
        public void FetchedRatesSetTheOffsetRatesAndTheConvertedPrice()
        {
            using (var server = new HttpListener())
            using (var w = new LaunchedWindow())
            {
                // The test config points TVGINDI_ExchangeRateEndpoint here.
                server.Prefixes.Add("http://127.0.0.1:18188/");
                server.Start();
                string asked = null;
                Task.Run(async () =>
                {
                    HttpListenerContext c = await server.GetContextAsync();
                    asked = c.Request.Url.PathAndQuery;
                    byte[] body = Encoding.UTF8.GetBytes("{\"amount\":1.0,\"base\":\"USD\",\"date\":\"2024-05-02\",\"rates\":{\"CAD\":1.37,\"GBP\":0.79}}");
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                });
                PreferencesControl p = w.Preferences("button1");
                Find<ComboBox>(p, "comboBoxConversionListP").Text = "USD";
                Find<ComboBox>(p, "comboBoxConversionList").Text = "GBP";
                Find<ComboBox>(p, "comboBoxConversionList1").Text = "CAD";
                Find<ComboBox>(p, "comboBoxOffset").Text = "02";
                Answering(() => { Click(p, "buttonFetchExchangeRates"); Pump(() => Find<TextBox>(p, "textBoxEXRate1").Text != ""); });

                // The comma between the two target currencies is URL-encoded as %2C.
                Assert.Equal("/latest?from=USD&to=GBP%2CCAD", asked);
                // Offset "02" takes 0.02 off each fetched rate: 0.79 becomes 0.77 and 1.37 becomes
                // 1.35.
                Assert.Equal(new[] { "0.79", "0.77", "1.37", "1.35" }, new[] { "textBoxEXRate", "textBoxOffset", "textBoxEXRate1", "textBoxOffset1" }.Select(b => Find<TextBox>(p, b).Text));
                Assert.Equal("0.77", w.Mdi.exchangeRateDialog.textBoxOffset.Text);

                Find<CheckBox>(p, "checkBoxConversion").Checked = true;
                Find<CheckBox>(p, "checkBoxShowConv1").Checked = true;
                Find<ComboBox>(p, "ComboBoxCurrency").Text = "USD, cents";
                Answering(() => Click(p, "btnSaveAll"));
                w.Mdi.TextBoxPrice.Text = "100";
                w.Mdi.ButtonTakeItem.PerformClick();
                // The price of 100 at the GBP offset rate of 0.77 gives 77.00 GBP, shown after the
                // dollar price.
                Assert.Equal("$100.00 / 77.00 GBP", w.Mdi.IVal_Main.Price);
            }
        }
    }
}
