/*
 * Sends text messages over UDP and turns received ones into calls of a Remote_Receive delegate.
 * Outgoing text becomes "$type msg", which is passed through Fillc.fillc and sent by broadcast and
 * to each active endpoint. Listen starts a UDP_Listen thread on the local port whose messages
 * arrive through the label's TextChanged event; the handler takes the text, clears the label and
 * parses it in ProcessMessage. CancelListen stops that thread by sending ':' to the broadcast
 * address on a port.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using N_B_array;

namespace WelteVan {
    public class UDP_Send_Receive {
        private Remote_Receive rr;
        private Label labelListen;
        private Named_Field_String NFS;
        /// <summary>
        /// Guards the label handler while it clears the label, because that assignment raises
        /// TextChanged again.
        /// </summary>
        bool labelLock = false;
        UDPClientList ucl;
        ushort localPort;
        //
        public UDP_Send_Receive(UDPClientList UCL, ushort LocalPort) {
            NFS = new Named_Field_String();
            ucl = UCL;
            localPort = LocalPort;
        }
        //
        public void Send_Message(string type, string msg, UDP_Params up) {
            if (up.Network_Enable) {
                msg = type + ' ' + msg;
                //
                Byte[] s = Encoding.ASCII.GetBytes("$" + msg);
                Fillc c = new Fillc();
                Byte[] f = c.fillc(s, 1);
                //
                if (up.IP_Broadcast_Enable) {
                    IPEndPoint endPoint = new IPEndPoint(IPAddress.Broadcast, up.Remote_UDP_Port);
                    UdpClient hsUDP_Sender = ucl.ScanUDPClientList(up.Remote_UDP_Port);
                    hsUDP_Sender.Send(f, f.Length, endPoint);
                }
                //
                foreach (RemoteEndpoint re in up.IP_Endpoint_List) {
                    if (re.Active) {
                        IPEndPoint endPoint = new IPEndPoint(re.IP, re.UDP_Port);
                        // Endpoint sends also use the client bound to Remote_UDP_Port as their
                        // source, while the destination uses the endpoint's own UDP_Port.
                        UdpClient hsUDP_Sender = ucl.ScanUDPClientList(up.Remote_UDP_Port);
                        hsUDP_Sender.Send(f, f.Length, endPoint);
                    }
                }
            }
        }
        //
        public void Send_Message_Local(string type, string msg, UDP_Params up) {
            // network enable received message without IP address
            if (up.Network_Enable) {
                msg = type + ' ' + msg;
                //
                Byte[] s = Encoding.ASCII.GetBytes("$" + msg);
                Fillc c = new Fillc();
                Byte[] f = c.fillc(s, 1);
                //
                if (up.IP_Broadcast_Enable) {
                    IPEndPoint endPoint = new IPEndPoint(IPAddress.Broadcast, up.Remote_UDP_Port);
                    UdpClient hsUDP_Sender = ucl.ScanUDPClientList(up.Remote_UDP_Port);
                    hsUDP_Sender.Send(f, f.Length, endPoint);
                }
            }
        }
        //
        public void Listen(Remote_Receive RR, Label ll) {
            rr = RR;
            labelListen = ll;
            labelListen.TextChanged += LabelListen_TextChanged;
            //
            UDP_Listen UL = new UDP_Listen(ucl.ScanUDPClientList(localPort), labelListen);
            Thread hsUDP_Receiver = new Thread(new ThreadStart(UL.Start_Listen));
            // The receive thread is a background thread, so it does not keep the process alive
            // while it blocks in Receive.
            hsUDP_Receiver.IsBackground = true;
            hsUDP_Receiver.Start();
            //
            UdpClient uc = ucl.ScanUDPClientList(localPort);
            //
            UDP_Params up = new UDP_Params(true, localPort);
            up.Remote_UDP_Port = localPort;
            // Announces this instance with an "init" broadcast to the listen port; ProcessMessage
            // drops every "init" message, so this instance's own copy never reaches rr.
            Send_Message("init", "Initialize", up);
            return;
        }
        //
        private void LabelListen_TextChanged(Object sender, EventArgs e) {
            if (!labelLock) { // prevent re-entrancy
                labelLock = true; // set the label semaphore variable
                string s = labelListen.Text;
                // Clearing means the next message differs from the label text even if it repeats
                // the last one, so TextChanged fires for it too.
                labelListen.Text = "";
                labelLock = false; // clear the label semaphhore variable
                ProcessMessage(s);
            }
        }
        //
        void ProcessMessage(string msg) {
            IPAddress rip = IPAddress.Parse("0.0.0.0");
            UInt16 rp = 0;
            int pos = msg.IndexOf("-");
            if (pos > 0) {
                try { rip = IPAddress.Parse(msg.Substring(0, pos)); } catch { rip = IPAddress.Parse("0.0.0.0"); }
                msg = msg.Substring(pos + 1);
            }
            pos = msg.IndexOf(":");
            if (pos > 0) {
                try { rp = UInt16.Parse(msg.Substring(0, pos)); } catch { rp = 0; }
                msg = msg.Substring(pos + 1);
            }
            // The type is the four characters after '$' and the payload starts after one
            // separator; text shorter than six characters cannot hold these and is dropped, while
            // exactly six gives an empty payload.
            string t = "";
            //
            if (msg.Length < 6) {
                return;
            }
            if (msg.Substring(0, 1) != "$") {
                return;
            }
            //
            t = msg.Substring(1, 4);
            if (t == "init") {
                return;
            }
            msg = msg.Substring(6);
            rr(t, msg, new RemoteEndpoint(rip, rp));
        }
        //
        public void CancelListen(UDP_Params up) {
            // Sends ":" by broadcast to the local port, unscrambled; the listener loop stops on a
            // first byte of 58.
            IPEndPoint RemoteIpEndPoint = new IPEndPoint(IPAddress.Broadcast, up.Local_UDP_Port);
            Byte[] X_send_buffer = Encoding.ASCII.GetBytes(":");
            UdpClient uc = ucl.ScanUDPClientList(up.Remote_UDP_Port);
            uc.Send(X_send_buffer, X_send_buffer.Length, RemoteIpEndPoint);
        }
        //
        /// delegates required for remote receive
        public delegate void Remote_Receive(string type, string msg, RemoteEndpoint re);
    }
}
