// Stand-in for the QUARILIX licence server: activate.php and status.php, which 008's
// SuiteLicenseManager posts to (constants at licensing.example, or the appSettings
// TVGINDI_ActivationEndpoint / TVGINDI_LicenseStatusEndpoint that 005 reads too).
// It listens on 127.0.0.1 only and refuses every request, as the real server does for an unknown
// serial key: HTTP 403 with {"success": false, "message": ...}. It grants nothing, ever.
//   mono stubs/LicenseServer/bin/Debug/net48/LicenseServer.exe [port]   (default 18780)
// Tests can instead start it in-process: using var server = new LicenseServer.RefusingLicenseServer(); server.Start();
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace LicenseServer
{
    public sealed class RefusingLicenseServer : IDisposable
    {
        public const int DefaultPort = 18780;

        private readonly HttpListener _listener = new HttpListener();

        public RefusingLicenseServer(int port = DefaultPort)
        {
            Port = port;
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/license/");
        }

        public int Port { get; }

        public string ActivationUrl => $"http://127.0.0.1:{Port}/license/activate.php";

        public string StatusUrl => $"http://127.0.0.1:{Port}/license/status.php";

        public void Start()
        {
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }

                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("licence stand-in: " + ex.Message);
                }
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            int status;
            string message;
            if (!string.Equals(context.Request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase))
            {
                status = 405;
                message = "Only POST is accepted.";
            }
            else if (path.EndsWith("/activate.php", StringComparison.OrdinalIgnoreCase))
            {
                status = 403;
                var serial = ReadField(body, "MaskedSerialKey");
                message = string.IsNullOrEmpty(serial)
                    ? "Activation refused: no serial key was sent."
                    : $"Activation refused: serial key {serial} is not recognised.";
            }
            else if (path.EndsWith("/status.php", StringComparison.OrdinalIgnoreCase))
            {
                status = 403;
                var machine = ReadField(body, "MachineId");
                message = $"Licence not valid: no active licence for device {(string.IsNullOrEmpty(machine) ? "(none)" : machine)}.";
            }
            else
            {
                status = 404;
                message = "Unknown licence endpoint " + path + ".";
            }

            Console.WriteLine($"{context.Request.HttpMethod} {path} -> {status} {message}");
            var reply = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { success = false, message }));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        private static string ReadField(string body, string name)
        {
            try
            {
                using (var document = JsonDocument.Parse(body))
                {
                    foreach (var property in document.RootElement.EnumerateObject())
                    {
                        if (string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase) && property.Value.ValueKind == JsonValueKind.String)
                        {
                            return property.Value.GetString();
                        }
                    }
                }
            }
            catch (JsonException)
            {
            }

            return string.Empty;
        }

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            using (var server = new RefusingLicenseServer(port))
            {
                server.Start();
                Console.WriteLine($"Licence server stand-in (refuses everything): {server.ActivationUrl} and {server.StatusUrl}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
