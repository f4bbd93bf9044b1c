/*
 * Holds the address of one remote UDP peer, with per-peer flags for debug and error messages and
 * optional machine and user names. Every constructor marks the endpoint active, and the shorter
 * overloads fill in the missing values with zero, false or the empty string. All state is exposed
 * through plain get/set properties that do no validation.
 */
using System.Net;

namespace WelteVan
{
    public class RemoteEndpoint
    {
        // Instance variables

        bool        active;
        IPAddress   ip;
        /// <summary>
        /// ushort limits the port to 0 through 65535, the range of a UDP port number; 0 is what the
        /// shorter constructors leave here.
        /// </summary>
        ushort      udp_port;

        bool        dmsg;           // Debug messages
        bool        emsg;           // Error messages

        /// <summary>
        /// No constructor sets these names; they start empty and change only through MachineName
        /// and UserName.
        /// </summary>
        string      machineName = "";    // Optional
        string      userName = "";       // Optional

        // Constructors

        public RemoteEndpoint()
        {
            active = true;
            ip = new IPAddress(0);
            udp_port = 0;
            dmsg = false;
        }

        /// <summary>
        /// This constructor and the default one do not assign emsg, so it keeps the field default
        /// of false, the same value the three-argument overload sets explicitly.
        /// </summary>
        public RemoteEndpoint(IPAddress address)
        {
            active = true;
            ip = address;
            udp_port = 0;
            dmsg = false;
        }

        public RemoteEndpoint(IPAddress address, ushort port)
        {
            active = true;
            ip = address;
            udp_port = port;
            dmsg = false;
            emsg = false;
        }

        public RemoteEndpoint(IPAddress address, ushort port,
            bool d)
        {
            active = true;
            ip = address;
            udp_port = port;
            dmsg = d;
            emsg = false;
        }

        public RemoteEndpoint(IPAddress address, ushort port,
            bool d, bool e)
        {
            active = true;
            ip = address;
            udp_port = port;
            dmsg = d;
            emsg = e;
        }

        // Getters and setters

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public IPAddress IP
        {
            get { return ip; }
            set { ip = value; }
        }

        public ushort UDP_Port
        {
            get { return udp_port; }
            set { udp_port = value; }
        }

        public bool Dmsg
        {
            get { return dmsg; }
            set { dmsg = value; }
        }

        public bool Emsg
        {
            get { return emsg; }
            set { emsg = value; }
        }

        public string MachineName
        {
            get { return machineName; }
            set { machineName = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
    }
}
