using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using BrineTra;
using JalteTec.Models;
using JalteTec.Services;
using Xunit;

namespace JalteTec.Tests
{
    /// <summary>
    /// Routes end to end through RouterEngine with Debian's ffmpeg (libx264) and the NDI stand-in,
    /// whose senders and receivers meet in a temporary NDI_STANDIN_DIR.
    /// </summary>
    [Collection("NDI routes")]
    public sealed class SendRouteTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "jaltetec-" + Guid.NewGuid().ToString("N"));
        private readonly RouterEngine _engine = new RouterEngine();
        private readonly System.Text.StringBuilder _log = new System.Text.StringBuilder();

        public SendRouteTests()
        {
            _engine.LogReceived += (_, line) => { lock (_log) _log.AppendLine(line); };
            Directory.CreateDirectory(_dir);
            Environment.SetEnvironmentVariable("NDI_STANDIN_DIR", Path.Combine(_dir, "ndi"));
        }

        public void Dispose()
        {
            _engine.StopAll();
            try { Directory.Delete(_dir, true); } catch { }
        }

        [Fact]
        public void SendRouteStreamsSrtToACallerListener()
        {
            using var source = new TestNdiSource("Camera SRT", 640, 360, 25);
            int port = FreeUdpPort();
            string received = Path.Combine(_dir, "srt.ts");
            using var listener = StartFfmpeg($"-y -i \"srt://127.0.0.1:{port}?mode=listener&transtype=live\" -map 0 -c copy -t 4 \"{received}\"");
            var route = SendRoute(OutputKind.Srt, source.FullName);
            route.Mode = SrtConnectionMode.Caller;
            route.Address = "127.0.0.1";
            route.Port = port;

            _engine.StartRoute("", route);

            Assert.True(listener.WaitForExit(40000), "the SRT listener got no stream\n" + _log);
            Assert.Equal(new[] { "video,1280,720,50/1", "audio,0/0" }, Probe(received));
        }

        [Fact]
        public void SendRouteStreamsUdp()
        {
            using var source = new TestNdiSource("Camera UDP", 640, 360, 25);
            int port = FreeUdpPort();
            string received = Path.Combine(_dir, "udp.ts");
            using var reader = StartFfmpeg($"-y -i \"udp://127.0.0.1:{port}\" -map 0 -c copy -t 4 \"{received}\"");
            var route = SendRoute(OutputKind.Udp, source.FullName);
            route.Address = "127.0.0.1";
            route.Port = port;

            _engine.StartRoute("", route);

            Assert.True(reader.WaitForExit(40000), "the UDP reader got no stream\n" + _log);
            Assert.Equal(new[] { "video,1280,720,50/1", "audio,0/0" }, Probe(received));
        }

        [Fact]
        public void SendRouteRecordsAFileThatStopFinishes()
        {
            using var source = new TestNdiSource("Camera File", 640, 360, 25);
            var route = SendRoute(OutputKind.File, source.FullName);
            route.FilePath = Path.Combine(_dir, "record.mp4");

            _engine.StartRoute("", route);
            Assert.True(SpinWait.SpinUntil(() => route.Status == "Running", 30000), route.Status + "\n" + _log);
            Thread.Sleep(2000);
            _engine.StopRoute(route);

            Assert.Equal(new[] { "video,1280,720,50/1", "audio,0/0" }, Probe(route.FilePath));
        }

        private static EncoderRoute SendRoute(OutputKind kind, string ndiSource) => new EncoderRoute
        {
            Name = kind + " send",
            Kind = kind,
            InputSourceName = ndiSource,
            VideoCodec = "libx264",
            OutputSizeLabel = "720p50"
        };

        /// <summary>
        /// One line per stream: codec type, width, height, frame rate.
        /// </summary>
        private static string[] Probe(string file)
        {
            using var probe = Start("ffprobe", $"-v error -show_entries stream=codec_type,width,height,r_frame_rate -of csv=p=0 \"{file}\"");
            string output = probe.StandardOutput.ReadToEnd();
            probe.WaitForExit();
            return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Trim()).Distinct().ToArray();
        }

        private static Process StartFfmpeg(string arguments) => Start("ffmpeg", "-hide_banner -loglevel error " + arguments);

        private static Process Start(string program, string arguments) => Process.Start(new ProcessStartInfo(program, arguments)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        });

        private static int FreeUdpPort()
        {
            using var socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            return ((IPEndPoint)socket.Client.LocalEndPoint).Port;
        }
    }

    /// <summary>
    /// An NDI sender of the stand-in that sends a BGRA picture at a fixed rate until disposed; the
    /// left half is Left, the right half Right.
    /// </summary>
    internal sealed class TestNdiSource : IDisposable
    {
        private readonly IntPtr _sender;
        private readonly Thread _thread;
        private volatile bool _stop;
        public volatile int Left = unchecked((int)0xFF2060C0);
        public volatile int Right = unchecked((int)0xFF20C060);

        public TestNdiSource(string name, int width, int height, int fps)
        {
            NDIlib.initialize();
            IntPtr nativeName = NDIlib.StringToNative(name);
            var settings = new NDIlib.send_create_t { p_ndi_name = nativeName };
            _sender = NDIlib.send_create_v3(ref settings);
            NDIlib.FreeNativeString(nativeName);
            // The stand-in names the sender "HOST (name)" and keeps it in the file "HOST (name).ndi".
            string dir = Environment.GetEnvironmentVariable("NDI_STANDIN_DIR");
            FullName = Path.GetFileNameWithoutExtension(Directory.GetFiles(dir, "*(" + name + ").ndi").Single());
            _thread = new Thread(() => Send(width, height, fps)) { IsBackground = true };
            _thread.Start();
        }

        public string FullName { get; }

        private void Send(int width, int height, int fps)
        {
            int[] pixels = new int[width * height];
            GCHandle pinned = GCHandle.Alloc(pixels, GCHandleType.Pinned);
            try
            {
                while (!_stop)
                {
                    for (int index = 0; index < pixels.Length; index++)
                    {
                        pixels[index] = index % width < width / 2 ? Left : Right;
                    }

                    var frame = new NDIlib.video_frame_v2_t
                    {
                        xres = width,
                        yres = height,
                        FourCC = NDIlib.FourCC_type_e.FourCC_type_BGRA,
                        frame_rate_N = fps,
                        frame_rate_D = 1,
                        picture_aspect_ratio = width / (float)height,
                        frame_format_type = NDIlib.frame_format_type_e.frame_format_type_progressive,
                        p_data = pinned.AddrOfPinnedObject(),
                        line_stride_in_bytes = width * 4
                    };
                    NDIlib.send_send_video_v2(_sender, ref frame);
                    Thread.Sleep(1000 / fps);
                }
            }
            finally
            {
                pinned.Free();
            }
        }

        public void Dispose()
        {
            _stop = true;
            _thread.Join(2000);
            NDIlib.send_destroy(_sender);
        }
    }
}
