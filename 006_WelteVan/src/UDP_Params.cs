/*
 * Holds the UDP settings shared by the sender, the client list and the setup dialog: whether
 * networking and broadcast are on, the local and remote ports with their defaults, and a list of
 * remote endpoints. Constructors differ in which fields they set. Any port or default not passed
 * stays 0, networking starts enabled unless copied, and broadcast starts enabled unless given.
 */
using System;
using System.Collections;

namespace WelteVan {
    public class UDP_Params {
        /// <summary>
        /// Send_Message and Send_Message_Local send nothing while this is false.
        /// </summary>
        private bool network_Enable = true;
        private bool iP_Broadcast_Enable = true;
        /// <summary>
        /// Only the five-port constructor and the copy constructor set the defaults; with any other
        /// constructor the setup dialog's Reset puts both ports back to 0.
        /// </summary>
        private UInt16 local_UDP_Port_Default;
        private UInt16 remote_UDP_Port_Default;
        private UInt16 local_UDP_Port;
        private UInt16 remote_UDP_Port;
        private ArrayList iP_Endpoint_List;
        //
        public UDP_Params() {
            iP_Endpoint_List = new ArrayList();
        }
        public UDP_Params(Boolean IP_Broadcast_Enable, UInt16 Remote_UDP_Port) {
            this.iP_Broadcast_Enable = IP_Broadcast_Enable;
            this.local_UDP_Port = 0;
            this.remote_UDP_Port = Remote_UDP_Port;
            this.iP_Endpoint_List = new ArrayList();
        }
        /// <summary>
        /// Stores the caller's list itself, so later changes made through either reference are seen
        /// by both; the four-argument list overload below does the same.
        /// </summary>
        public UDP_Params(Boolean IP_Broadcast_Enable, UInt16 Remote_UDP_Port, ArrayList IP_Endpoint_List) {
            this.iP_Broadcast_Enable = IP_Broadcast_Enable;
            this.local_UDP_Port = 0;
            this.remote_UDP_Port = Remote_UDP_Port;
            this.iP_Endpoint_List = IP_Endpoint_List;
        }
        public UDP_Params(Boolean IP_Broadcast_Enable, UInt16 Local_UDP_Port, UInt16 Remote_UDP_Port) {
            this.iP_Broadcast_Enable = IP_Broadcast_Enable;
            this.local_UDP_Port = Local_UDP_Port;
            this.remote_UDP_Port = Remote_UDP_Port;
            this.iP_Endpoint_List = new ArrayList();
        }
        public UDP_Params(Boolean IP_Broadcast_Enable, UInt16 Local_UDP_Port, UInt16 Remote_UDP_Port, UInt16 Local_UDP_Port_Default, UInt16 Remote_UDP_Port_Default) {
            this.iP_Broadcast_Enable = IP_Broadcast_Enable;
            this.local_UDP_Port = Local_UDP_Port;
            this.remote_UDP_Port = Remote_UDP_Port;
            this.local_UDP_Port_Default = Local_UDP_Port_Default;
            this.remote_UDP_Port_Default = Remote_UDP_Port_Default;
            this.iP_Endpoint_List = new ArrayList();
        }
        public UDP_Params(bool IP_Broadcast_Enable, UInt16 Local_UDP_Port, UInt16 Remote_UDP_Port, ArrayList IP_Endpoint_List) {
            this.iP_Broadcast_Enable = IP_Broadcast_Enable;
            this.local_UDP_Port = Local_UDP_Port;
            this.remote_UDP_Port = Remote_UDP_Port;
            this.iP_Endpoint_List = IP_Endpoint_List;
        }
        public UDP_Params(UDP_Params up) {
            // copy constructor
            this.network_Enable = up.network_Enable;
            this.iP_Broadcast_Enable = up.iP_Broadcast_Enable;
            this.local_UDP_Port_Default = up.local_UDP_Port_Default;
            this.remote_UDP_Port_Default = up.remote_UDP_Port_Default;
            this.local_UDP_Port = up.local_UDP_Port;
            this.remote_UDP_Port = up.remote_UDP_Port;
            this.iP_Endpoint_List = new ArrayList();
            // The entries go into a new ArrayList, so clearing or adding to the copy's list, as
            // the setup dialog does, leaves the source list as it was; the elements themselves are
            // added as they are, not cloned.
            foreach (object o in up.iP_Endpoint_List) {
                this.iP_Endpoint_List.Add(o);
            }
        }
        //
        public bool Network_Enable {
            get { return network_Enable; }
            set { network_Enable = value; }
        }
        public bool IP_Broadcast_Enable {
            get { return iP_Broadcast_Enable; }
            set { iP_Broadcast_Enable = value; }
        }
        public UInt16 Local_UDP_Port_Default {
            get { return local_UDP_Port_Default; }
            set { local_UDP_Port_Default = value; }
        }
        public UInt16 Remote_UDP_Port_Default {
            get { return remote_UDP_Port_Default; }
            set { remote_UDP_Port_Default = value; }
        }
        public UInt16 Local_UDP_Port {
            get { return local_UDP_Port; }
            set { local_UDP_Port = value; }
        }
        public UInt16 Remote_UDP_Port {
            get { return remote_UDP_Port; }
            set { remote_UDP_Port = value; }
        }
        /// <summary>
        /// The setter replaces the list reference rather than copying entries.
        /// </summary>
        public ArrayList IP_Endpoint_List {
            get { return iP_Endpoint_List; }
            set { iP_Endpoint_List = value; }
        }
    }
}
