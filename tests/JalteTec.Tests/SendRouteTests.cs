/*
 * Runs routes through RouterEngine without a window and checks what ffmpeg produced with ffprobe,
 * decoded frames or volumedetect. Each test starts TestNdiSource senders, builds routes that read
 * from their full names, and starts them with StartRoute or Start. It then waits on route.Status
 * or on /proc for ffmpeg processes. NDI senders and receivers find each other through .ndi files
 * in the per-test folder named by NDI_STANDIN_DIR. Dispose stops every route before the folder is
 * deleted.
 */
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
        /// <summary>
        /// A new folder for each test instance holds the recordings and the NDI files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "jaltetec-" + Guid.NewGuid().ToString("N"));
        private readonly RouterEngine _engine = new RouterEngine();
        /// <summary>
        /// Log lines may arrive from other threads, so appends and reads both lock the builder.
        /// Failing asserts append the log to their message.
        /// </summary>
        private readonly System.Text.StringBuilder _log = new System.Text.StringBuilder();

        public SendRouteTests()
        {
            // Subscribed before any route starts, so no line is missed.
            _engine.LogReceived += (_, line) => { lock (_log) _log.AppendLine(line); };
            Directory.CreateDirectory(Path.Combine(_dir, "ndi"));
            Environment.SetEnvironmentVariable("NDI_STANDIN_DIR", Path.Combine(_dir, "ndi"));
        }

        private string Log
        {
            get { lock (_log) return _log.ToString(); }
        }

        public void Dispose()
        {
            // Routes are stopped before the folder is deleted, so no ffmpeg is still writing into
            // it.
            _engine.StopAll();
            try { Directory.Delete(_dir, true); } catch { }
        }

        [Fact]
        public void SendRouteStreamsSrtToACallerListener()
        {
            using var source = new TestNdiSource("Camera SRT", 640, 360, 25);
            int port = FreeUdpPort();
            string received = Path.Combine(_dir, "srt.ts");
            // The receiving ffmpeg listens first and the route calls it. -t 4 makes it exit after
            // 4 s of stream, so WaitForExit returning true shows a stream arrived.
            using var listener = StartFfmpeg($"-y -i \"srt://127.0.0.1:{port}?mode=listener&transtype=live\" -map 0 -c copy -t 4 \"{received}\"");
            var route = SendRoute(OutputKind.Srt, source.FullName);
            route.Mode = SrtConnectionMode.Caller;
            route.Address = "127.0.0.1";
            route.Port = port;

            // An empty master source name leaves the route to use its own InputSourceName.
            _engine.StartRoute("", route);

            Assert.True(listener.WaitForExit(40000), "the SRT listener got no stream\n" + Log);
            // The 720p50 route gives 1280x720 video at 50/1. ffprobe's csv leaves out the empty
            // width and height fields, so the audio line holds only its 0/0 rate.
            Assert.Equal(new[] { "video,1280,720,50/1", "audio,0/0" }, Probe(received));
        }

        [Fact]
        public void SendRouteStreamsUdp()
        {
            using var source = new TestNdiSource("Camera UDP", 640, 360, 25);
            int port = FreeUdpPort();
            string received = Path.Combine(_dir, "udp.ts");
            // A plain UDP reader takes the place of the SRT listener, with the same 4 s cut-off.
            using var reader = StartFfmpeg($"-y -i \"udp://127.0.0.1:{port}\" -map 0 -c copy -t 4 \"{received}\"");
            var route = SendRoute(OutputKind.Udp, source.FullName);
            route.Address = "127.0.0.1";
            route.Port = port;

            _engine.StartRoute("", route);

            Assert.True(reader.WaitForExit(40000), "the UDP reader got no stream\n" + Log);
            Assert.Equal(new[] { "video,1280,720,50/1", "audio,0/0" }, Probe(received));
        }

        [Fact]
        public void SendRouteRecordsAFileThatStopFinishes()
        {
            using var source = new TestNdiSource("Camera File", 640, 360, 25);
            var route = SendRoute(OutputKind.File, source.FullName);
            route.FilePath = Path.Combine(_dir, "record.mp4");

            _engine.StartRoute("", route);
            // Records for 2 s after Running and then stops. Probing the mp4 afterwards shows the
            // stop let ffmpeg finish the file, since an mp4 cut off before its index is written
            // cannot be read.
            Assert.True(SpinWait.SpinUntil(() => route.Status == "Running", 30000), route.Status + "\n" + Log);
            Thread.Sleep(2000);
            _engine.StopRoute(route);

            Assert.Equal(new[] { "video,1280,720,50/1", "audio,0/0" }, Probe(route.FilePath));
        }

        [Fact]
        public void ReceiveRouteTurnsSrtIntoAnNdiSenderOfTheSetSize()
        {
            int port = FreeUdpPort();
            // ffmpeg is the SRT listener here, sending a 30 s test pattern, while the receive
            // route calls in to it.
            using var sender = StartFfmpeg($"-re -f lavfi -i testsrc=size=640x360:rate=25 -t 30 -c:v libx264 -preset ultrafast -f mpegts \"srt://127.0.0.1:{port}?mode=listener&transtype=live\"");
            var route = new EncoderRoute
            {
                Name = "Receive",
                Direction = RouteDirection.Receive,
                Kind = OutputKind.Srt,
                Mode = SrtConnectionMode.Caller,
                Address = "127.0.0.1",
                Port = port,
                ReceiveOutputName = "Studio Return",
                OutputSizeLabel = "576i50"
            };

            _engine.StartRoute("", route);

            // Initializes NDIlib in the test before it creates its own receiver.
            NDIlib.initialize();
            string dir = Environment.GetEnvironmentVariable("NDI_STANDIN_DIR");
            // The route's NDI sender shows up as a file ending in "(Studio Return).ndi". The file
            // name without its extension is the full sender name to connect to.
            Assert.True(SpinWait.SpinUntil(() => Directory.GetFiles(dir, "*(Studio Return).ndi").Length == 1, 20000), Log);
            IntPtr name = NDIlib.StringToNative(Path.GetFileNameWithoutExtension(Directory.GetFiles(dir, "*(Studio Return).ndi")[0]));
            var settings = new NDIlib.recv_create_v3_t { source_to_connect_to = new NDIlib.source_t { p_ndi_name = name }, color_format = NDIlib.recv_color_format_e.recv_color_format_BGRX_BGRA };
            IntPtr receiver = NDIlib.recv_create_v3(ref settings);
            NDIlib.FreeNativeString(name);
            var video = new NDIlib.video_frame_v2_t();
            var audio = new NDIlib.audio_frame_v2_t();
            var metadata = new NDIlib.metadata_frame_t();
            NDIlib.frame_type_e type = NDIlib.frame_type_e.frame_type_none;
            // Up to 100 captures of 200 ms each, about 20 s, until a video frame arrives.
            for (int attempt = 0; attempt < 100 && type != NDIlib.frame_type_e.frame_type_video; attempt++)
            {
                type = NDIlib.recv_capture_v2(receiver, ref video, ref audio, ref metadata, 200);
            }

            NDIlib.recv_free_video_v2(receiver, ref video);
            NDIlib.recv_destroy(receiver);
            Assert.Equal(NDIlib.frame_type_e.frame_type_video, type);
            Assert.Equal((720, 576), (video.xres, video.yres));
            // The sender had up to 30 s of pattern left, so it is killed once the frame is
            // checked.
            sender.Kill();
        }

        [Fact]
        public void RouteReconnectsAfterItsFfmpegExits()
        {
            using var source = new TestNdiSource("Camera Reconnect", 640, 360, 25);
            var route = SendRoute(OutputKind.File, source.FullName);
            route.FilePath = Path.Combine(_dir, "reconnect.ts");
            _engine.StartRoute("", route);
            Assert.True(SpinWait.SpinUntil(() => route.Status == "Running", 30000), route.Status + "\n" + Log);
            // Exactly one ffmpeg must be writing the file before the kill, and its pid is kept for
            // comparison.
            int first = FfmpegWriting(route.FilePath).Single();

            // Killing ffmpeg from outside makes it exit. Status must go through "Reconnecting" and
            // back to "Running", with a new pid writing the same file.
            Process.GetProcessById(first).Kill();

            Assert.True(SpinWait.SpinUntil(() => route.Status == "Reconnecting", 10000), route.Status + "\n" + Log);
            Assert.True(SpinWait.SpinUntil(() => route.Status == "Running" && FfmpegWriting(route.FilePath).Any(pid => pid != first), 30000), route.Status + "\n" + Log);
        }

        [Fact]
        public void StopAllEndsEveryRouteFfmpeg()
        {
            using var source = new TestNdiSource("Camera Stop", 640, 360, 25);
            var first = SendRoute(OutputKind.File, source.FullName);
            first.FilePath = Path.Combine(_dir, "first.ts");
            var second = SendRoute(OutputKind.File, source.FullName);
            second.FilePath = Path.Combine(_dir, "second.ts");
            // Start takes the master source name and both routes together.
            _engine.Start(source.FullName, new[] { first, second });
            Assert.True(SpinWait.SpinUntil(() => FfmpegWriting(first.FilePath).Length + FfmpegWriting(second.FilePath).Length == 2, 30000), Log);

            _engine.StopAll();

            // Checked right after StopAll returns with no wait, so StopAll must have ended both
            // processes before returning.
            Assert.Empty(FfmpegWriting(first.FilePath).Concat(FfmpegWriting(second.FilePath)));
            Assert.False(_engine.IsRunning);
        }

        [Fact]
        public void PhoneOverlayIsBurntIntoTheSentPicture()
        {
            using var source = new TestNdiSource("Camera Overlay", 640, 360, 25);
            string image = Path.Combine(_dir, "phone.png");
            // A 64x16 all-red PNG as the overlay image.
            using (var red = new System.Drawing.Bitmap(64, 16))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(red)) graphics.Clear(System.Drawing.Color.Red);
                red.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            }

            var route = SendRoute(OutputKind.File, source.FullName);
            route.FilePath = Path.Combine(_dir, "overlay.ts");
            route.PhoneOverlayEnabled = true;
            route.PhoneNumber = "0800 123 456";
            route.PhoneOverlayImagePath = image;
            _engine.StartRoute("", route);
            Assert.True(SpinWait.SpinUntil(() => route.Status == "Running", 30000), route.Status + "\n" + Log);
            Thread.Sleep(2000);
            _engine.StopRoute(route);

            // The 16:9 box (110, 945, 278x45 on 1920x1080) is at (73, 630, 185x30) on 1280x720: its
            // corner is the red image; above the box the picture is the source's left colour.
            byte[] frame = DecodeFrame(route.FilePath, 1280, 720);
            // (78, 634) lies 5 px right of and 4 px below the box corner at (73, 630), so it falls
            // inside the red image.
            Assert.Equal((255, 0, 0), Pixel(frame, 1280, 78, 634), new ColourComparer());
            // Row 600 is above the box and x 78 is in the left half, so the pixel is the source's
            // left colour.
            Assert.Equal((0x20, 0x60, 0xC0), Pixel(frame, 1280, 78, 600), new ColourComparer());
        }

        [Fact]
        public void SourceAudioIsSentWithTheRouteGainAndMetered()
        {
            using var source = new TestNdiSource("Camera Audio", 640, 360, 25, amplitude: 0.5f);
            float peak = 0;
            // Keeps the larger channel of the most recent level event, not a running maximum.
            _engine.AudioLevelReceived += (_, e) => peak = Math.Max(e.Left, e.Right);
            var route = SendRoute(OutputKind.File, source.FullName);
            route.FilePath = Path.Combine(_dir, "audio.ts");
            route.AudioGainDb = -6;
            _engine.StartRoute("", route);
            Assert.True(SpinWait.SpinUntil(() => route.Status == "Running", 30000), route.Status + "\n" + Log);
            Thread.Sleep(2000);
            // Read before stopping, while the route still reports live audio.
            string progress = route.AudioProgress;
            _engine.StopRoute(route);

            // 0.5 at -6 dB is 0.25, -12 dBFS.
            Assert.Equal("audio=live 48kHz 2ch -12.0dB", progress);
            Assert.InRange(peak, 0.24f, 0.26f);
            // volumedetect reads the recorded audio from 0.5 s in and writes its report to stderr.
            using var detect = Start("ffmpeg", $"-hide_banner -ss 0.5 -i \"{route.FilePath}\" -map 0:a -af volumedetect -f null -");
            string report = detect.StandardError.ReadToEnd();
            detect.WaitForExit();
            string max = report.Split('\n').Single(line => line.Contains("max_volume:"));
            // Takes the text after the 11-character "max_volume:", drops "dB" and parses it with
            // invariant culture. -12 dB is accepted within ±1.
            Assert.InRange(double.Parse(max.Substring(max.IndexOf("max_volume:") + 11).Replace("dB", "").Trim(), System.Globalization.CultureInfo.InvariantCulture), -13.0, -11.0);
        }

        [Fact]
        public void FramingFitsOrCutsTheSourceToAnSdOutput()
        {
            using var source = new TestNdiSource("Camera Framing", 640, 360, 25);
            var letterbox = SendRoute(OutputKind.File, source.FullName);
            letterbox.FilePath = Path.Combine(_dir, "letterbox.ts");
            // This route keeps the default framing, which the asserts expect to letterbox.
            letterbox.OutputSizeLabel = "576i50";
            var leftCut = SendRoute(OutputKind.File, source.FullName);
            leftCut.FilePath = Path.Combine(_dir, "leftcut.ts");
            leftCut.OutputSizeLabel = "576i50";
            leftCut.VideoFraming = VideoFramingMode.LeftCut;
            _engine.Start("", new[] { letterbox, leftCut });
            Assert.True(SpinWait.SpinUntil(() => letterbox.Status == "Running" && leftCut.Status == "Running", 30000), Log);
            Thread.Sleep(2000);
            _engine.StopAll();

            // 16:9 on the 4:3 SD picture: Letterbox is 720x432 between black bars, its halves
            // split at x=360; Left Cut is 960 wide from the left edge, its halves split at x=480.
            var blue = (0x20, 0x60, 0xC0);
            // Row 288 is the middle of 576. Letterbox leaves (576 − 432) / 2 = 72 rows of bar
            // above the picture, so row 30 is bar.
            var green = (0x20, 0xC0, 0x60);
            byte[] fitted = DecodeFrame(letterbox.FilePath, 720, 576);
            // 16,16,16 is the dark bar level the decoded frame is expected to show.
            Assert.Equal((16, 16, 16), Pixel(fitted, 720, 200, 30), new ColourComparer());
            // x 340 and 380 lie on either side of the letterbox split at 360.
            Assert.Equal(blue, Pixel(fitted, 720, 340, 288), new ColourComparer());
            Assert.Equal(green, Pixel(fitted, 720, 380, 288), new ColourComparer());
            byte[] cut = DecodeFrame(leftCut.FilePath, 720, 576);
            // Left Cut fills the full height, so row 30 is picture. x 460 and 500 lie on either
            // side of its split at 480.
            Assert.Equal(blue, Pixel(cut, 720, 460, 30), new ColourComparer());
            Assert.Equal(green, Pixel(cut, 720, 500, 30), new ColourComparer());
        }

        private static (int, int, int) Pixel(byte[] rgb, int width, int x, int y)
        {
            // rgb24 rows are packed at width*3 bytes. For example, (78, 634) at width 1280 starts
            // at ((634*1280)+78)*3 = 2434794.
            int index = ((y * width) + x) * 3;
            return (rgb[index], rgb[index + 1], rgb[index + 2]);
        }

        private static byte[] DecodeFrame(string file, int width, int height)
        {
            // Decodes one frame from 1 s in as raw rgb24 on stdout. stdout is read to the end
            // before WaitForExit, and the length check rejects a frame of any other size.
            using var decoder = Start("ffmpeg", $"-v error -ss 1 -i \"{file}\" -frames:v 1 -f rawvideo -pix_fmt rgb24 -");
            var buffer = new MemoryStream();
            decoder.StandardOutput.BaseStream.CopyTo(buffer);
            decoder.WaitForExit();
            Assert.Equal(width * height * 3, buffer.Length);
            return buffer.ToArray();
        }

        /// <summary>
        /// Colours through H.264 4:2:0 come back within a few steps.
        /// </summary>
        private sealed class ColourComparer : System.Collections.Generic.IEqualityComparer<(int, int, int)>
        {
            /// <summary>
            /// Each channel must differ by less than 24.
            /// </summary>
            public bool Equals((int, int, int) a, (int, int, int) b) =>
                Math.Abs(a.Item1 - b.Item1) < 24 && Math.Abs(a.Item2 - b.Item2) < 24 && Math.Abs(a.Item3 - b.Item3) < 24;

            /// <summary>
            /// A constant hash, so values that the tolerant Equals accepts never have different
            /// hashes.
            /// </summary>
            public int GetHashCode((int, int, int) value) => 0;
        }

        /// <summary>
        /// Process ids of the ffmpeg processes whose command line names the output file.
        /// </summary>
        internal static int[] FfmpegWriting(string file) => Directory.GetDirectories("/proc")
            .Select(path => int.TryParse(Path.GetFileName(path), out int pid) ? pid : 0)
            .Where(pid => pid > 0 && ReadCommandLine(pid).Contains(file) && ReadCommandLine(pid).Split(' ')[0].EndsWith("ffmpeg"))
            .ToArray();

        /// <summary>
        /// Used by FfmpegWriting for every numeric /proc entry. Names that are not numbers map to 0
        /// and are dropped, and the first word of the command line must end in ffmpeg, so ffprobe
        /// or other processes naming the file are not counted. cmdline separates arguments with
        /// NUL, and they are joined with spaces here. A process that ends between the listing and
        /// the read gives an empty string and is skipped.
        /// </summary>
        private static string ReadCommandLine(int pid)
        {
            try { return File.ReadAllText($"/proc/{pid}/cmdline").Replace('\0', ' '); } catch { return ""; }
        }

        /// <summary>
        /// Overrides the codec with libx264 at the ultrafast preset and a 720p50 output, so each
        /// route encodes in software.
        /// </summary>
        internal static EncoderRoute SendRoute(OutputKind kind, string ndiSource) => new EncoderRoute
        {
            Name = kind + " send",
            Kind = kind,
            InputSourceName = ndiSource,
            VideoCodec = "libx264",
            Preset = "ultrafast",
            OutputSizeLabel = "720p50"
        };

        /// <summary>
        /// One line per stream: codec type, width, height, frame rate.
        /// </summary>
        private static string[] Probe(string file)
        {
            // csv=p=0 leaves out section names. Distinct then collapses identical lines, so the
            // result holds one line for each distinct stream description.
            using var probe = Start("ffprobe", $"-v error -show_entries stream=codec_type,width,height,r_frame_rate -of csv=p=0 \"{file}\"");
            string output = probe.StandardOutput.ReadToEnd();
            probe.WaitForExit();
            return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Trim()).Distinct().ToArray();
        }

        private static Process StartFfmpeg(string arguments) => Start("ffmpeg", "-hide_banner -loglevel error " + arguments);

        /// <summary>
        /// UseShellExecute must be false for stdout and stderr to be redirected.
        /// </summary>
        private static Process Start(string program, string arguments) => Process.Start(new ProcessStartInfo(program, arguments)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        });

        private static int FreeUdpPort()
        {
            // Binding port 0 on loopback lets the system pick a free port. The port is read back
            // and released when the socket is disposed, before ffmpeg takes it.
            using var socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            return ((IPEndPoint)socket.Client.LocalEndPoint).Port;
        }
    }

    /// <summary>
    /// An NDI sender of the stand-in that sends a BGRA picture at a fixed rate until disposed; the
    /// left half is Left, the right half Right. With an amplitude, each frame also carries a 1 kHz
    /// stereo tone at 48 kHz of that peak.
    /// </summary>
    internal sealed class TestNdiSource : IDisposable
    {
        /// <summary>
        /// The sender is created in the constructor and destroyed in Dispose after the send thread
        /// has been joined.
        /// </summary>
        private readonly IntPtr _sender;
        private readonly Thread _thread;
        private volatile bool _stop;
        /// <summary>
        /// ARGB ints stored in little-endian memory as B, G, R, A bytes, so Left 0xFF2060C0 is R
        /// 0x20, G 0x60, B 0xC0. Volatile so a change from another thread reaches the next frame.
        /// </summary>
        public volatile int Left = unchecked((int)0xFF2060C0);
        public volatile int Right = unchecked((int)0xFF20C060);

        private readonly float _amplitude;

        public TestNdiSource(string name, int width, int height, int fps, float amplitude = 0)
        {
            _amplitude = amplitude;
            NDIlib.initialize();
            IntPtr nativeName = NDIlib.StringToNative(name);
            var settings = new NDIlib.send_create_t { p_ndi_name = nativeName };
            _sender = NDIlib.send_create_v3(ref settings);
            NDIlib.FreeNativeString(nativeName);
            // The stand-in names the sender "HOST (name)" and keeps it in the file "HOST (name).ndi".
            string dir = Environment.GetEnvironmentVariable("NDI_STANDIN_DIR");
            // Looked up right after send_create_v3 returns, and Single throws unless exactly one
            // file matches the name.
            FullName = Path.GetFileNameWithoutExtension(Directory.GetFiles(dir, "*(" + name + ").ndi").Single());
            _thread = new Thread(() => Send(width, height, fps)) { IsBackground = true };
            _thread.Start();
        }

        public string FullName { get; }

        private void Send(int width, int height, int fps)
        {
            // One int per BGRA pixel, pinned for the thread's whole life so p_data stays valid
            // across every send.
            int[] pixels = new int[width * height];
            GCHandle pinned = GCHandle.Alloc(pixels, GCHandleType.Pinned);
            try
            {
                while (!_stop)
                {
                    for (int index = 0; index < pixels.Length; index++)
                    {
                        // Rebuilt every frame so a change to Left or Right shows up. index % width
                        // is the column: at width 640, columns 0-319 are Left and 320-639 are
                        // Right.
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
                    if (_amplitude > 0)
                    {
                        // 48000 / fps samples go with each video frame, 1920 at 25 fps.
                        SendTone(48000 / fps);
                    }

                    // Sleeps 1000 / fps ms, which is 40 at 25 fps; the division rounds down for
                    // rates that do not divide 1000.
                    Thread.Sleep(1000 / fps);
                }
            }
            finally
            {
                pinned.Free();
            }
        }

        /// <summary>
        /// Planar floats: all left samples first and then all right ones, each plane samples*4
        /// bytes long, which is the channel stride. The phase restarts at 0 each call. At 1920
        /// samples and 1000 Hz that is 1920*1000/48000 = 40 whole cycles, so the frames join
        /// without a jump.
        /// </summary>
        private void SendTone(int samples)
        {
            float[] planes = new float[samples * 2];
            for (int index = 0; index < samples; index++)
            {
                planes[index] = planes[samples + index] = _amplitude * (float)Math.Sin(2 * Math.PI * 1000 * index / 48000.0);
            }

            GCHandle pinned = GCHandle.Alloc(planes, GCHandleType.Pinned);
            var audio = new NDIlib.audio_frame_v2_t
            {
                sample_rate = 48000,
                no_channels = 2,
                no_samples = samples,
                p_data = pinned.AddrOfPinnedObject(),
                channel_stride_in_bytes = samples * 4
            };
            NDIlib.send_send_audio_v2(_sender, ref audio);
            // The buffer is unpinned as soon as send_send_audio_v2 returns.
            pinned.Free();
        }

        public void Dispose()
        {
            _stop = true;
            // Waits at most 2 s for the send loop before the sender is destroyed.
            _thread.Join(2000);
            NDIlib.send_destroy(_sender);
        }
    }
}
