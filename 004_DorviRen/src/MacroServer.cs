/*
 * Listens on a TCP port for one-line text commands and turns each recognised command into an event
 * that carries the sender's IP address. A command can arrive as a raw line or as the path of an
 * HTTP GET request. Start binds the listener and launches ListenLoop in the background, and
 * ListenLoop hands each accepted connection to HandleClient on its own task. HandleClient reads
 * one line, normalises it, sends the reply built by ResolveCommandResult, and only then raises the
 * matching event before closing the connection. The command words are checked in two separate
 * chains, so they must be kept in step. Progress and failures are appended to macro_debug.log in
 * the application's base directory.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.IO;

namespace DorviRen
{
    public class MacroServer
    {
        /// <summary>
        /// Created anew by each successful Start and stopped by Stop. ListenLoop awaits its
        /// accepts.
        /// </summary>
        private TcpListener _listener;
        private int _port;
        /// <summary>
        /// Start and Stop change this under _stateLock, while ListenLoop and its catch read it
        /// without the lock. Stop clears it before stopping the listener, so the accept that then
        /// throws ends the loop quietly.
        /// </summary>
        private bool _isRunning;

        /// <summary>
        /// Every event receives the remote IP address of the client that sent the command. Handlers
        /// run on the client-handling task, not on the thread that called Start.
        /// </summary>
        public event Action<string> OnPlay;
        public event Action<string> OnPause;
        public event Action<string> OnStop;
        public event Action<string> OnNext;
        public event Action<string> OnPrevious;
        public event Action<string> OnMuteAll;
        public event Action<string> OnUnmuteAll;
        /// <summary>
        /// These are raised by the CmdMuteMonitor and CmdUnmuteMonitor words.
        /// </summary>
        public event Action<string> OnMuteLocal;
        public event Action<string> OnUnmuteLocal;
        public event Action<string> OnMuteNDI;
        public event Action<string> OnUnmuteNDI;
        /// <summary>
        /// This is raised by the CmdToggleAudio word.
        /// </summary>
        public event Action<string> OnToggleAll;
        public event Action<string> OnLoopFile;
        public event Action<string> OnLoopList;
        public event Action<string> OnLoopAll;
        public event Action<string> OnLoopToggle;
        public event Action<string> OnShuffle;
        public event Action<string> OnAddNext;
        public event Action<string> OnDuplicate;
        public event Action<string> OnRemove;
        public event Action<string> OnSetIn;
        public event Action<string> OnSetOut;
        private readonly object _stateLock = new object();
        /// <summary>
        /// Incoming commands are trimmed and lowercased, and comparisons ignore case, so the casing
        /// of these values does not matter. An HTTP path stops at its first space, so a word
        /// containing a space can only match over raw TCP. If two properties share a word, the
        /// first match in HandleClient's dispatch order wins.
        /// </summary>
        public string CmdPlay { get; set; } = "play";
        public string CmdPause { get; set; } = "pause";
        public string CmdStop { get; set; } = "stop";
        public string CmdNext { get; set; } = "next";
        public string CmdPrev { get; set; } = "prev";
        /// <summary>
        /// Both CmdPrev and CmdPrevious raise OnPrevious.
        /// </summary>
        public string CmdPrevious { get; set; } = "previous";
        public string CmdLoopFile { get; set; } = "loop_file";
        public string CmdLoopList { get; set; } = "loop_list";
        public string CmdLoopAll { get; set; } = "loop_all";
        public string CmdLoopToggle { get; set; } = "toggle_loop";
        public string CmdShuffle { get; set; } = "shuffle";
        public string CmdAddNext { get; set; } = "add_next";
        public string CmdDuplicate { get; set; } = "duplicate";
        public string CmdRemove { get; set; } = "remove";
        public string CmdMuteNdi { get; set; } = "mute_ndi";
        public string CmdUnmuteNdi { get; set; } = "unmute_ndi";
        public string CmdMuteMonitor { get; set; } = "mute_monitor";
        public string CmdUnmuteMonitor { get; set; } = "unmute_monitor";
        public string CmdToggleAudio { get; set; } = "toggle_audio";
        public string CmdSetIn { get; set; } = "set_in";
        public string CmdSetOut { get; set; } = "set_out";
        public int Port => _port;
        public bool IsRunning => _isRunning;
        /// <summary>
        /// Holds the message of the latest failure from start, accept, client handling or stop.
        /// Start clears it only when the listener binds successfully.
        /// </summary>
        public string LastError { get; private set; }
        /// <summary>
        /// Supplies the reply text for "status". If no delegate is set, or it returns null, the
        /// reply is "IDLE".
        /// </summary>
        public Func<string> OnStatusRequest; 

        /// <summary>
        /// The default port is 3683, and Start binds it on all interfaces.
        /// </summary>
        public MacroServer(int port = 3683) { _port = port; }

        /// <summary>
        /// Returns true without rebinding if the server is already running. Returns false and sets
        /// LastError if binding fails, for example when the port is in use.
        /// </summary>
        public bool Start()
        {
            lock (_stateLock)
            {
                if (_isRunning)
                {
                    return true;
                }
            }

            string debugPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "macro_debug.log");
            try {
                // This log write is inside the try, so an unwritable log file also makes Start
                // return false.
                File.AppendAllText(debugPath, $"\n[LOG] --- Starting TCP Macro Server on Port {_port} ---\n");
                _listener = new TcpListener(IPAddress.Any, _port);
                _listener.Start();
                lock (_stateLock) {
                    _isRunning = true;
                    LastError = null;
                }
                File.AppendAllText(debugPath, $"[LOG] Success: TCP Listener active on all interfaces, port {_port}.\n");
                // The loop is started without being awaited, so Start returns as soon as the
                // listener is bound.
                _ = Task.Run(() => ListenLoop());
                return true;
            } catch (Exception ex) {
                lock (_stateLock) {
                    _isRunning = false;
                    LastError = ex.Message;
                }
                // The nested try stops a logging failure from replacing the original exception,
                // which has already been recorded in LastError.
                try { File.AppendAllText(debugPath, $"[ERROR] Critical Failure: Macro Server could not start on port {_port}: {ex}\n"); } catch { }
                Console.WriteLine("Failed to start Macro Server: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Keeps accepting connections until _isRunning is false. An accept error is recorded and
        /// the loop continues.
        /// </summary>
        private async Task ListenLoop()
        {
            while (_isRunning)
            {
                try
                {
                    TcpClient client = await _listener.AcceptTcpClientAsync();
                    // Each client gets its own task, so a slow or silent client does not block new
                    // accepts.
                    _ = Task.Run(() => HandleClient(client));
                }
                catch (Exception ex) 
                {
                    // After Stop, the stopped listener makes the pending accept throw. This check
                    // keeps that expected exception out of LastError and the log.
                    if (_isRunning) 
                    {
                        LastError = ex.Message;
                        try { File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "macro_debug.log"), $"[ERROR] Accept failed on port {_port}: {ex}\n"); } catch { }
                        Console.WriteLine("Macro Server Accept Error: " + ex.Message); 
                    }
                }
            }
        }

        /// <summary>
        /// Handles one command per connection. The using blocks close the writer, reader, stream
        /// and socket on every exit, including the early returns.
        /// </summary>
        private async Task HandleClient(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            using (StreamReader reader = new StreamReader(stream))
            using (StreamWriter writer = new StreamWriter(stream) { AutoFlush = true })
            {
                try
                {
                    string commandLine = await reader.ReadLineAsync();
                    // A connection that closes without sending data, or sends an empty line, gets
                    // no reply and raises no event.
                    if (string.IsNullOrEmpty(commandLine)) return;

                    string command = commandLine.Trim();
                    bool isHttp = false;

                    // Example: "GET /play HTTP/1.1" gives start 5 and end 9 (the space), so the
                    // command is "play". Only the request line is read, and the remaining headers
                    // are ignored. A query string stays in the command, so "GET /play?x=1
                    // HTTP/1.1" becomes "play?x=1", which is unknown.
                    if (command.StartsWith("GET /")) {
                        isHttp = true;
                        int start = 5;
                        int end = command.IndexOf(" ", start);
                        // If there is no space, as in a raw "GET /stop", the command runs to the
                        // end of the line.
                        if (end == -1) end = command.Length;
                        command = command.Substring(start, end - start);
                    }

                    command = command.ToLower();
                    string remoteIp = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                    string triggerSource = remoteIp;
                    
                    // The reply is built and sent before any event is raised, so a handler that
                    // throws does not change what the client received.
                    string result = ResolveCommandResult(command);

                    if (isHttp)
                    {
                        await writer.WriteLineAsync("HTTP/1.1 200 OK");
                        await writer.WriteLineAsync("Content-Type: text/plain");
                        // The header lines end in Environment.NewLine, and the body is written
                        // without a trailing newline.
                        await writer.WriteLineAsync($"Content-Length: {result.Length}");
                        await writer.WriteLineAsync("Connection: close");
                        await writer.WriteLineAsync();
                        await writer.WriteAsync(result);
                    }
                    else
                    {
                        await writer.WriteLineAsync(result);
                    }

                    // "status" is answered with the status text but raises no event.
                    if (string.Equals(command, "status", StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }

                    // This chain must match the words accepted in ResolveCommandResult. A word
                    // accepted there but missing here would reply "OK" and do nothing.
                    if (string.Equals(command, CmdPlay, StringComparison.OrdinalIgnoreCase)) OnPlay?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdPause, StringComparison.OrdinalIgnoreCase)) OnPause?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdStop, StringComparison.OrdinalIgnoreCase)) OnStop?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdNext, StringComparison.OrdinalIgnoreCase)) OnNext?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdPrev, StringComparison.OrdinalIgnoreCase) ||
                             string.Equals(command, CmdPrevious, StringComparison.OrdinalIgnoreCase)) OnPrevious?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdLoopFile, StringComparison.OrdinalIgnoreCase)) OnLoopFile?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdLoopList, StringComparison.OrdinalIgnoreCase)) OnLoopList?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdLoopAll, StringComparison.OrdinalIgnoreCase)) OnLoopAll?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdLoopToggle, StringComparison.OrdinalIgnoreCase)) OnLoopToggle?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdShuffle, StringComparison.OrdinalIgnoreCase)) OnShuffle?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdAddNext, StringComparison.OrdinalIgnoreCase)) OnAddNext?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdDuplicate, StringComparison.OrdinalIgnoreCase)) OnDuplicate?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdRemove, StringComparison.OrdinalIgnoreCase)) OnRemove?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdSetIn, StringComparison.OrdinalIgnoreCase)) OnSetIn?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdSetOut, StringComparison.OrdinalIgnoreCase)) OnSetOut?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdMuteNdi, StringComparison.OrdinalIgnoreCase)) OnMuteNDI?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdUnmuteNdi, StringComparison.OrdinalIgnoreCase)) OnUnmuteNDI?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdMuteMonitor, StringComparison.OrdinalIgnoreCase)) OnMuteLocal?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdUnmuteMonitor, StringComparison.OrdinalIgnoreCase)) OnUnmuteLocal?.Invoke(triggerSource);
                    else if (string.Equals(command, CmdToggleAudio, StringComparison.OrdinalIgnoreCase)) OnToggleAll?.Invoke(triggerSource);
                    else
                    {
                        // By this point the client has already received "Unknown command: ...";
                        // the command is only logged here.
                        string debugPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "macro_debug.log");
                        try { File.AppendAllText(debugPath, $"[WARN] Unknown command from {remoteIp} on port {_port}: {command}\n"); } catch { }
                    }
                }
                catch (Exception ex) 
                {
                    // This catches read and write failures as well as exceptions thrown by event
                    // handlers.
                    LastError = ex.Message;
                    string debugPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "macro_debug.log");
                    try { File.AppendAllText(debugPath, $"[ERROR] Client handling failed on port {_port}: {ex}\n"); } catch { }
                    Console.WriteLine("Macro Client Error: " + ex.Message); 
                }
            }
        }

        /// <summary>
        /// Returns the status text for "status", "OK" for any configured command word, and an echo
        /// of anything else.
        /// </summary>
        private string ResolveCommandResult(string command)
        {
            if (string.Equals(command, "status", StringComparison.OrdinalIgnoreCase))
            {
                return OnStatusRequest?.Invoke() ?? "IDLE";
            }

            if (string.Equals(command, CmdPlay, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdPause, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdStop, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdNext, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdPrev, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdPrevious, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdLoopFile, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdLoopList, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdLoopAll, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdLoopToggle, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdShuffle, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdAddNext, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdDuplicate, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdRemove, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdSetIn, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdSetOut, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdMuteNdi, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdUnmuteNdi, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdMuteMonitor, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdUnmuteMonitor, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(command, CmdToggleAudio, StringComparison.OrdinalIgnoreCase))
            {
                return "OK";
            }

            // Example: "jump" returns "Unknown command: jump", and an empty HTTP path returns
            // "Unknown command: ".
            return "Unknown command: " + command;
        }

        /// <summary>
        /// Calling this again, or before Start, does nothing. Stopping the listener does not close
        /// connections already handed to HandleClient.
        /// </summary>
        public void Stop() 
        { 
            lock (_stateLock) {
                if (!_isRunning) {
                    return;
                }
                _isRunning = false;
            }
            try 
            { 
                // A failure here, including in the log write, is recorded in LastError, but the
                // server still stays marked as stopped.
                _listener?.Stop(); 
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "macro_debug.log"), $"[LOG] Macro server stopped on port {_port}.\n");
            } 
            catch (Exception ex)
            {
                LastError = ex.Message;
                try { File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "macro_debug.log"), $"[ERROR] Stop failed on port {_port}: {ex}\n"); } catch { }
            }
        }
    }
}
