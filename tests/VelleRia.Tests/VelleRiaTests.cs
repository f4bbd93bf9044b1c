/*
 * Tests VelleRia's MessageParser on messages encoded by WelteVan's Named_Field_String in network
 * mode, and tests RemoteEntryListener over a loopback UDP socket. Each parse test builds a field
 * string from name and value pairs with Msg, passes it to one Parse method and checks the mapped
 * properties. The listener test sends one plain datagram and one passed through Fillc, and waits
 * up to three seconds for each MessageReceived event.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using N_B_array;
using VelleRia.Networking;
using VelleRia.Services;
using WelteVan;
using Xunit;

namespace VelleRia.Tests
{
    public class VelleRiaTests
    {
        // Messages are built the way the senders build them: WelteVan's network mode.
        private static string Msg(params string[] pairs)
        {
            // Arguments are read as name then value, so an odd count makes pairs[i + 1] out of
            // range.
            var list = new ArrayList();
            for (int i = 0; i < pairs.Length; i += 2) list.Add(new Named_Field(pairs[i], pairs[i + 1]));
            return new Named_Field_String().Create_Field_String(list, "network");
        }

        [Fact]
        public void ParseItemData_maps_fields_and_formats_prices_in_the_current_culture()
        {
            // The culture is restored in finally so that en-US formatting does not carry over to
            // later code on this thread.
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                // List "1,299.00" comes back as "$1,299", price "$12.50" is kept, and the
                // non-numeric special price "abc" passes through unchanged.
                var item = new MessageParser().ParseItemData(Msg("item", "A123", "vsku", "V-9", "desc", "Ruby ring",
                    "hdlp", "Retail", "list", "1,299.00", "hdpr", "Our Price", "prce", "$12.50",
                    "hdsp", "Today", "sppr", "abc", "spa", "True"));
                Assert.Equal("A123", item.ItemNumber);
                Assert.Equal("V-9", item.VSKU);
                Assert.Equal("Ruby ring", item.Description);
                Assert.Equal("$1,299", item.ListPrice);
                Assert.Equal("$12.50", item.Price);
                Assert.Equal("abc", item.SpecialPrice);
                Assert.Equal("Today", item.HeaderSpecialPrice);
                Assert.True(item.SpecialPriceActive);
                // "yes" is not read as an active special price, while "True" above is.
                Assert.False(new MessageParser().ParseItemData(Msg("spa", "yes")).SpecialPriceActive);
            }
            finally { Thread.CurrentThread.CurrentCulture = saved; }
        }

        [Fact]
        public void ParseArtSize_and_ParseAVData_map_their_fields()
        {
            var size = new MessageParser().ParseArtSize(Msg("asx", "40", "asy", "25"));
            Assert.Equal(("40", "25"), (size.Width, size.Height));
            var av = new MessageParser().ParseAVData(Msg("avln", "L7", "ava", "on", "avv", "off"));
            Assert.Equal(("L7", "on", "off"), (av.LotNumber, av.Audio, av.Video));
        }

        [Theory]
        [InlineData("live", "HC")]
        [InlineData("ivc1", "SC")]
        [InlineData("clock2", "TOI")]
        [InlineData("ivp1", "PC")]
        public void ParseClockData_takes_the_type_from_the_message_field(string source, string type)
        {
            // The field named by source carries the message text, and its name selects the type:
            // live gives HC, ivc1 gives SC, clock2 gives TOI and ivp1 gives PC.
            var clock = Assert.Single(new MessageParser().ParseClockData("$" + Msg(source, "Next up", "tm", "4:30")));
            Assert.Equal(type, clock.ClockType);
            Assert.Equal("Next up", clock.Message);
            Assert.Equal("4:30", clock.Time);
        }

        [Fact]
        public void ParseClockData_title_clear_and_nothing()
        {
            var parser = new MessageParser();
            // Without the "$" prefix, clock1 still maps to PC, and tl fills Title.
            var titled = Assert.Single(parser.ParseClockData(Msg("clock1", "x", "tl", "Segment")));
            Assert.Equal(("PC", "Segment"), (titled.ClockType, titled.Title));
            Assert.True(Assert.Single(parser.ParseClockData(Msg("clr", "1"))).IsClear);
            Assert.Empty(parser.ParseClockData(""));
        }

        [Fact]
        public void RemoteEntryListener_raises_MessageReceived_for_plain_and_scrambled_datagrams()
        {
            int port;
            // Binding to port 0 lets the system choose a free port, which is then released for the
            // listener.
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            using (var listener = new RemoteEntryListener(port))
            using (var sender = new UdpClient())
            {
                var got = new System.Collections.Concurrent.BlockingCollection<string>();
                // The handler is attached before Start, and the blocking collection lets the test
                // thread wait for each message with a timeout.
                listener.MessageReceived += (s, m) => got.Add(m);
                listener.Start();
                var to = new IPEndPoint(IPAddress.Loopback, port);

                byte[] plain = Encoding.ASCII.GetBytes("tm=\"1:00\";");
                sender.Send(plain, plain.Length, to);
                Assert.True(got.TryTake(out string first, 3000));
                Assert.Equal("tm=\"1:00\";", first);

                // The listener has to hand back the original text for a datagram that passed
                // through fillc with argument 1.
                byte[] scrambled = new Fillc().fillc(Encoding.ASCII.GetBytes("$ivp1 tl=\"Show\";"), 1);
                sender.Send(scrambled, scrambled.Length, to);
                Assert.True(got.TryTake(out string second, 3000));
                Assert.Equal("$ivp1 tl=\"Show\";", second);
            }
        }
    }
}
