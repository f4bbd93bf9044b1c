/*
 * Listens for UDP datagrams on one port and raises MessageReceived once for each non-empty
 * datagram, as an ASCII string. Start binds the socket and queues the first asynchronous receive.
 * Each ReceiveCallback completes that receive, passes '$'-prefixed packets through Fillc, raises
 * the event and queues the next receive. The loop runs until Stop clears _isRunning and closes the
 * socket. Dispose only calls Stop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace VelleRia.Networking
{
    public class RemoteEntryListener : IDisposable
    {
        private UdpClient _udpClient;
        private int _port;
        
        /// <summary>
        /// Handlers run on whichever thread completes the receive, not on the thread that called
        /// Start.
        /// </summary>
        public event EventHandler<string> MessageReceived;
        private bool _isRunning = false;

        public RemoteEntryListener(int port)
        {
            _port = port;
        }

        public void Start()
        {
            // A second Start while running is ignored. After Stop, Start builds a fresh UdpClient.
            if (_isRunning) return;

            try
            {
                _udpClient = new UdpClient();
                // ReuseAddress must be set before Bind to take effect; it lets other sockets bind
                // the same port.
                _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                _udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, _port));
                _isRunning = true;
                
                _udpClient.BeginReceive(ReceiveCallback, null);
            }
            catch (Exception ex)
            {
                throw new Exception($"Failed to start RemoteEntryListener on port {_port}: {ex.Message}", ex);
            }
        }

        public void Stop()
        {
            // Cleared before Close so that a callback for the closed socket returns instead of
            // queuing another receive.
            _isRunning = false;
            _udpClient?.Close();
            _udpClient = null;
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            if (!_isRunning || _udpClient == null) return;

            try
            {
                IPEndPoint remoteIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
                // After Stop has closed the socket, this throws ObjectDisposedException, which the
                // handler below swallows.
                byte[] receiveBytes = _udpClient.EndReceive(ar, ref remoteIpEndPoint);
                
                if (receiveBytes != null && receiveBytes.Length > 0)
				{
                    // Apply the fillc transformation when the packet starts with '$'
                    if (receiveBytes[0] == '$')
                    {
                        N_B_array.Fillc nb = new N_B_array.Fillc();
                        // The fillc output replaces the buffer, and the text is decoded from that
                        // output.
                        receiveBytes = nb.fillc(receiveBytes, 1);
                    }

                    // ASCII decoding turns any byte above 127 into '?'.
                    string receivedString = Encoding.ASCII.GetString(receiveBytes);
					MessageReceived?.Invoke(this, receivedString);
                }

                // The next receive is queued only after this one completes, so at most one receive
                // is pending at a time.
                if (_isRunning)
                {
                    _udpClient.BeginReceive(ReceiveCallback, null);
                }
            }
            catch (ObjectDisposedException)
            {
                // Socket was closed, ignore
            }
            catch (Exception ex)
            {
                // After any other error the next receive is still queued while the listener runs.
                System.Diagnostics.Debug.WriteLine("Error in RemoteEntryListener: " + ex.Message);
                // Copied to a local because Stop can null the field from another thread between
                // the check and the call.
                UdpClient client = _udpClient;
                if (_isRunning && client != null)
                {
                    try
                    {
                        client.BeginReceive(ReceiveCallback, null);
                    }
                    catch (Exception restartEx)
                    {
                        System.Diagnostics.Debug.WriteLine("Error in RemoteEntryListener: " + restartEx.Message);
                    }
                }
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
