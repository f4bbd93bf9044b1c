/*
 * Holds one named network peer: a display name, its lowercased form, an IP string, a port, a
 * machine name, an active flag and a last-active time. The name is stored twice, as given in uname
 * and lowercased in name, and each constructor that takes a name and both name setters write both
 * fields together so they stay in step.
 */
using System;

namespace WelteVan {
    public class IP_Name_Entry {
        /// <summary>
        /// New entries count as active unless a constructor says otherwise; ToString shows "Active"
        /// or "Idle" from this flag.
        /// </summary>
        private Boolean active = true;
        //
        string name = "";
        string uname = "";// unconverted name
        string ip = "";
        int port = 0;
        string machineName = "";
        DateTime timeLastActive;
        //
        public IP_Name_Entry() { }
        public IP_Name_Entry(string Name, string IP, int Port) {
            this.uname = Name;
            this.name = Name.ToLower();
            this.ip = IP;
            this.port = Port;
        }
        public IP_Name_Entry(string Name, string IP, int Port, bool Active) {
            this.uname = Name;
            this.name = Name.ToLower();
            this.ip = IP;
            this.port = Port;
            this.active = Active;
        }
        public IP_Name_Entry(string Name, string IP, int Port, string MachineName, bool Active) {
            this.uname = Name;
            this.name = Name.ToLower();
            this.ip = IP;
            this.port = Port;
            this.machineName = MachineName;
            this.active = Active;
        }
        /// <summary>
        /// properties
        /// </summary>
        public Boolean Active { get { return active; } set { this.active = value; } }
        /// <summary>
        /// Setting either Name or Uname stores the value as given and lowercased with the current
        /// culture; a null value throws when ToLower is called.
        /// </summary>
        public string Name { get { return name; } set { this.uname = value; this.name = value.ToLower(); } }
        public string Uname { get { return uname; } set { this.uname = value; this.name = value.ToLower(); } }
        public string IP { get { return ip; } set { this.ip = value; } }
        public int Port { get { return port; } set { this.port = value; } }
        public string MachineName { get { return machineName; } set { this.machineName = value; } }
        public DateTime TimeLastActive { get { return timeLastActive; } set { this.timeLastActive = value; } }
        //
        public override string ToString() {
            if (active) return "Active " + uname + ": " + ip; else return "Idle " + uname + ": " + ip;
        }
    }
}
