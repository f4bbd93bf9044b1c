/*
 * Shows the latest text datagram from each of four UDP clients owned by MDIParent1 in its own
 * label. Each Start_Listen method arms one asynchronous receive. Its callback then loops forever
 * on blocking Receive calls for that client and hands every non-empty datagram to a setter. The
 * setter moves the label update onto the UI thread. The four channels repeat the same code,
 * differing only in client, label and setter.
 */
using WelteVan;
using System;
using System.Data;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace BrineTra
{
    public class RemoteEntryListener
    {
        private MDIParent1 MDP;
        private Label labelMessage_II = new Label();
        private Label labelMessage_IW = new Label();
        private Label labelMessage_Bid = new Label();
        private Label labelMessage_Chat = new Label();
        /// <summary>
        /// Written by all four receive loops from their own threads, so it holds whichever datagram
        /// was decoded last.
        /// </summary>
        private string message = "";

        public RemoteEntryListener(MDIParent1 mdp, Label lm_II, Label lm_IW, Label lm_Bid, Label lm_Chat)
        {
            MDP = mdp;
            labelMessage_II = lm_II;
            labelMessage_IW = lm_IW;
            labelMessage_Bid = lm_Bid;
            labelMessage_Chat = lm_Chat;
        }

        public void Start_Listen()
        {
            // The callback takes the datagram that completed BeginReceive, then makes blocking
            // Receive calls on the same client and never returns unless Receive throws, so each
            // Start_Listen call holds one thread pool thread for as long as it runs.
            MDP.udpClient_II.BeginReceive(Receive, new object());
        }

        /// <summary>
        /// EndReceive yields the datagram that triggered the callback; the loop then handles it
        /// before each further blocking read.
        /// </summary>
        private void Receive(IAsyncResult ar)
        {
            IPEndPoint source = new IPEndPoint(IPAddress.Any, 0);
            byte[] buf = MDP.udpClient_II.EndReceive(ar, ref source);
            while (true)
            {
                // Empty datagrams are skipped, but the loop still reads the next one.
                if (buf.Length > 0)
                {
                    if (buf[0] == '$')
                    {
                        N_B_array.Fillc fill = new N_B_array.Fillc();
                        // A leading '$' byte sends the buffer through fillc with argument 1 before
                        // decoding.
                        buf = fill.fillc(buf, 1);
                    }
                    // ASCII decoding turns every byte above 127 into '?'.
                    string returnData = Encoding.ASCII.GetString(buf);
                    message = returnData;
                    SetMessage(message);
                }
                buf = MDP.udpClient_II.Receive(ref source);
            }
        }

        /// <summary>
        /// BeginInvoke queues the update without blocking the receive loop. The queued call
        /// re-enters this method on the UI thread, where InvokeRequired is false and the text is
        /// set.
        /// </summary>
        private void SetMessage(string message)
        {
            if (labelMessage_II.InvokeRequired)
            {
                labelMessage_II.BeginInvoke((MethodInvoker)delegate ()
                {
                    SetMessage(message);
                });
            }
            else
            {
                labelMessage_II.Text = message;
            }
        }

        public void Start_Listen_IW()
        {
            MDP.udpClient_IW.BeginReceive(Receive_IW, new object());
        }

        /// <summary>
        /// Same scheme as Receive, for the IW client and label.
        /// </summary>
        private void Receive_IW(IAsyncResult ar)
        {
            IPEndPoint source = new IPEndPoint(IPAddress.Any, 0);
            byte[] buf = MDP.udpClient_IW.EndReceive(ar, ref source);
            while (true)
            {
                if (buf.Length > 0)
                {
                    if (buf[0] == '$')
                    {
                        N_B_array.Fillc fill = new N_B_array.Fillc();
                        buf = fill.fillc(buf, 1);
                    }
                    string returnData = Encoding.ASCII.GetString(buf);
                    message = returnData;
                    SetMessage2(message);
                }
                buf = MDP.udpClient_IW.Receive(ref source);
            }
        }

        private void SetMessage2(string message)
        {
            if (labelMessage_IW.InvokeRequired)
            {
                labelMessage_IW.BeginInvoke((MethodInvoker)delegate ()
                {
                    SetMessage2(message);
                });
            }
            else
            {
                labelMessage_IW.Text = message;
            }
        }

        public void Start_Listen_Bid()
        {
            MDP.udpClient_Bid.BeginReceive(Receive_Bid, new object());
        }

        /// <summary>
        /// Same scheme as Receive, for the Bid client and label.
        /// </summary>
        private void Receive_Bid(IAsyncResult ar)
        {
            IPEndPoint source = new IPEndPoint(IPAddress.Any, 0);
            byte[] buf = MDP.udpClient_Bid.EndReceive(ar, ref source);
            while (true)
            {
                if (buf.Length > 0)
                {
                    if (buf[0] == '$')
                    {
                        N_B_array.Fillc fill = new N_B_array.Fillc();
                        buf = fill.fillc(buf, 1);
                    }
                    string returnData = Encoding.ASCII.GetString(buf);
                    message = returnData;
                    SetMessage_Bid(message);
                }
                buf = MDP.udpClient_Bid.Receive(ref source);
            }
        }

        private void SetMessage_Bid(string message)
        {
            if (labelMessage_Bid.InvokeRequired)
            {
                labelMessage_Bid.BeginInvoke((MethodInvoker)delegate ()
                {
                    SetMessage_Bid(message);
                });
            }
            else
            {
                labelMessage_Bid.Text = message;
            }
        }

        public void Start_Listen_Chat()
        {
            MDP.udpClient_Chat.BeginReceive(Receive_Chat, new object());
        }

        /// <summary>
        /// Same scheme as Receive, for the Chat client and label.
        /// </summary>
        private void Receive_Chat(IAsyncResult ar)
        {
            IPEndPoint source = new IPEndPoint(IPAddress.Any, 0);
            byte[] buf = MDP.udpClient_Chat.EndReceive(ar, ref source);
            while (true)
            {
                if (buf.Length > 0)
                {
                    if (buf[0] == '$')
                    {
                        N_B_array.Fillc fill = new N_B_array.Fillc();
                        buf = fill.fillc(buf, 1);
                    }
                    string returnData = Encoding.ASCII.GetString(buf);
                    message = returnData;
                    SetMessage_Chat(message);
                }
                buf = MDP.udpClient_Chat.Receive(ref source);
            }
        }

        private void SetMessage_Chat(string message)
        {
            if (labelMessage_Chat.InvokeRequired)
            {
                labelMessage_Chat.BeginInvoke((MethodInvoker)delegate ()
                {
                    SetMessage_Chat(message);
                });
            }
            else
            {
                labelMessage_Chat.Text = message;
            }
        }
    }
}
