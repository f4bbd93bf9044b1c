/*
 * Sends item, time, clock, host-message and art-size updates to remote item viewers. Each public
 * method builds a payload with MDP.NFS.Create_Field_String in "network" mode. It then sends the
 * payload through MDP's item-view UDP helper under a short tag, and again straight to each active
 * endpoint in the configured endpoint list. Time and clock sends and direct endpoint sends are
 * also appended to a debug log in the application folder.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using WelteVan;

namespace BrineTra
{
    public class RemoteView
    {
        private readonly MDIParent1 MDP;

        public RemoteView(MDIParent1 mdp)
        {
            MDP = mdp;
        }

        /// <summary>
        /// Gated as a whole by Enable_Item_View: when it is off, nothing is built or sent.
        /// </summary>
        public void SendItemInfoToRemote()
        {
            if (!MDP.Enable_Item_View)
                return;

            string emsg = BuildEmsgMain();
            MDP.udp_Send_Receive_Item_View.Send_Message("ivm1", emsg, MDP.udp_Params_Item_View);
            SendDirectToConfiguredEndpoints(emsg);
        }

        /// <summary>
        /// Unlike the item send, only the tagged send depends on Enable_Item_View; the direct
        /// endpoint send and the log line happen either way.
        /// </summary>
        public void SendTimeToRemote(string live, string time)
        {
            string emsg = BuildEmsgTime(live, time);
            LogRemoteSend("SendTimeToRemote", emsg);
            if (MDP.Enable_Item_View)
                MDP.udp_Send_Receive_Item_View.Send_Message("ivt1", emsg, MDP.udp_Params_Item_View);
            SendDirectToConfiguredEndpoints(emsg);
        }

        public void SendClock1ToRemote(string clk1, string time)
        {
            string emsg = BuildEmsgClock1(clk1, time);
            LogRemoteSend("SendClock1ToRemote", emsg);
            if (MDP.Enable_Item_View)
                MDP.udp_Send_Receive_Item_View.Send_Message("ivc1", emsg, MDP.udp_Params_Item_View);
            SendDirectToConfiguredEndpoints(emsg);
        }

        /// <summary>
        /// Uses the ivc1 tag, as SendClock1ToRemote does; the payload's clock2 field name is what
        /// sets it apart.
        /// </summary>
        public void SendClock2ToRemote(string clk2, string time)
        {
            string emsg = BuildEmsgClock2(clk2, time);
            LogRemoteSend("SendClock2ToRemote", emsg);
            if (MDP.Enable_Item_View)
                MDP.udp_Send_Receive_Item_View.Send_Message("ivc1", emsg, MDP.udp_Params_Item_View);
            SendDirectToConfiguredEndpoints(emsg);
        }

        /// <summary>
        /// The caller supplies the tag, so one method serves several host-message types.
        /// </summary>
        public void SendHostMessageToRemote(string type, string msg)
        {
            if (!MDP.Enable_Item_View)
                return;

            string emsg = BuildEmsgHostMessage(msg);
            MDP.udp_Send_Receive_Item_View.Send_Message(type, emsg, MDP.udp_Params_Item_View);
            SendDirectToConfiguredEndpoints(emsg);
        }

        public void SendArtSizeToRemote(string szx, string szy)
        {
            if (!MDP.Enable_Item_View)
                return;

            string emsg = BuildEmsgArtSize(szx, szy);
            MDP.udp_Send_Receive_Item_View.Send_Message("ivz1", emsg, MDP.udp_Params_Item_View);
            SendDirectToConfiguredEndpoints(emsg);
        }

        /// <summary>
        /// Any IO failure is swallowed so that logging never stops a send. Each call appends one
        /// line of timestamp, method, enable flag and payload.
        /// </summary>
        private void LogRemoteSend(string methodName, string payload)
        {
            try
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                string logPath = System.IO.Path.Combine(baseDirectory, "host_clock_udp_debug.log");
                System.IO.File.AppendAllText(
                    logPath,
                    string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} | {1} | enabled={2} | payload={3}{4}",
                        DateTime.Now,
                        methodName,
                        MDP.Enable_Item_View,
                        payload,
                        Environment.NewLine));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends nothing for a blank payload or a missing endpoint list. A new UdpClient is opened
        /// and disposed on every call.
        /// </summary>
        private void SendDirectToConfiguredEndpoints(string payload)
        {
            if (string.IsNullOrWhiteSpace(payload) || MDP?.udp_Params_Item_View?.IP_Endpoint_List == null)
                return;

            byte[] data = Encoding.UTF8.GetBytes(payload);
            using (UdpClient sender = new UdpClient())
            {
                // Allowed so that broadcast addresses in the endpoint list can be sent to.
                sender.EnableBroadcast = true;
                foreach (object item in MDP.udp_Params_Item_View.IP_Endpoint_List)
                {
                    RemoteEndpoint endpoint = item as RemoteEndpoint;
                    if (endpoint == null || !endpoint.Active || endpoint.IP == null)
                        continue;

                    // An endpoint port of 0 falls back to the shared Remote_UDP_Port, so with that
                    // set to 5000 the datagram goes to port 5000. The endpoint is skipped when
                    // both are 0 or below.
                    int port = endpoint.UDP_Port > 0 ? endpoint.UDP_Port : MDP.udp_Params_Item_View.Remote_UDP_Port;
                    if (port <= 0)
                        continue;

                    // A failing endpoint is logged and the loop moves on, so the other endpoints
                    // still receive the payload.
                    try
                    {
                        sender.Send(data, data.Length, new IPEndPoint(endpoint.IP, port));
                        LogRemoteSend("DirectEndpoint", string.Format("ip={0};port={1};payload={2}", endpoint.IP, port, payload));
                    }
                    catch (Exception ex)
                    {
                        LogRemoteSend("DirectEndpointError", string.Format("ip={0};port={1};error={2};payload={3}", endpoint.IP, port, ex.Message, payload));
                    }
                }
            }
        }

        /// <summary>
        /// Field keys here are the names the receiving side reads; the booleans travel as their
        /// ToString text, such as "True".
        /// </summary>
        private string BuildEmsgMain()
        {
            ArrayList NP_emsg = new ArrayList();
            NP_emsg.Add(new Named_Field("ms", MDP.MC_Main_Show.ToString()));
            NP_emsg.Add(new Named_Field("item", MDP.IVal_Main.Item));
            NP_emsg.Add(new Named_Field("vsku", MDP.IVal_Main.VSKU));
            NP_emsg.Add(new Named_Field("desc", MDP.IVal_Main.Description));
            NP_emsg.Add(new Named_Field("hdlp", MDP.IVal_Main.ListHeader));
            NP_emsg.Add(new Named_Field("list", MDP.IVal_Main.ListPrice));
            NP_emsg.Add(new Named_Field("hdpr", MDP.IVal_Main.Header));
            NP_emsg.Add(new Named_Field("prce", MDP.IVal_Main.Price));
            NP_emsg.Add(new Named_Field("hdsp", MDP.IVal_Main.SpecialHeader));
            NP_emsg.Add(new Named_Field("sppr", MDP.IVal_Main.SpecialPrice));
            NP_emsg.Add(new Named_Field("spa", MDP.IVal_Main.SpecialPriceActive.ToString()));
            return MDP.NFS.Create_Field_String(NP_emsg, "network");
        }

        private string BuildEmsgTime(string live, string time)
        {
            ArrayList NP_emsg = new ArrayList();
            NP_emsg.Add(new Named_Field("live", live));
            NP_emsg.Add(new Named_Field("tm", time));
            return MDP.NFS.Create_Field_String(NP_emsg, "network");
        }

        private string BuildEmsgClock1(string clk1, string time)
        {
            ArrayList NP_emsg = new ArrayList();
            NP_emsg.Add(new Named_Field("clock1", clk1));
            NP_emsg.Add(new Named_Field("tm", time));
            return MDP.NFS.Create_Field_String(NP_emsg, "network");
        }

        private string BuildEmsgClock2(string clk2, string time)
        {
            ArrayList NP_emsg = new ArrayList();
            NP_emsg.Add(new Named_Field("clock2", clk2));
            NP_emsg.Add(new Named_Field("tm", time));
            return MDP.NFS.Create_Field_String(NP_emsg, "network");
        }

        private string BuildEmsgHostMessage(string msg)
        {
            ArrayList NP_emsg = new ArrayList();
            NP_emsg.Add(new Named_Field("hostmsg", msg));
            return MDP.NFS.Create_Field_String(NP_emsg, "network");
        }

        private string BuildEmsgArtSize(string szx, string szy)
        {
            ArrayList NP_emsg = new ArrayList();
            NP_emsg.Add(new Named_Field("asx", szx));
            NP_emsg.Add(new Named_Field("asy", szy));
            return MDP.NFS.Create_Field_String(NP_emsg, "network");
        }

        /// <summary>
        /// Replaces each CRLF with a space, then merges spaces until none are doubled, and finally
        /// trims the result. For example "a\r\n\r\nb " becomes "a  b ", then "a b". A lone \r or \n
        /// is left as it is.
        /// </summary>
        private string RemoveBreaks(string s)
        {
            bool fill = true;
            while (fill)
            {
                int pos = s.IndexOf("\r\n");
                if (pos >= 0)
                {
                    s = s.Substring(0, pos) + " " + s.Substring(pos + 2, s.Length - pos - 2);
                }
                else
                {
                    fill = false;
                }
            }

            fill = true;
            while (fill)
            {
                // Every pass turns two spaces into one, so a run of four spaces needs three passes
                // to end as a single space.
                int pos = s.IndexOf("  ");
                if (pos >= 0)
                {
                    s = s.Substring(0, pos) + " " + s.Substring(pos + 2, s.Length - pos - 2);
                }
                else
                {
                    fill = false;
                }
            }
            s = s.Trim();
            return s;
        }
    }
}
