/*
 * Keeps one bound UdpClient per UDP port. Ports are first collected without duplicates, then
 * CreateClients binds a client for each, and ScanUDPClientList hands out the client bound to a
 * given port, binding a new one if none is found.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Collections;

namespace WelteVan {
    public class UDPClientList {
        //
        ArrayList portList;
        ArrayList clientList;
        //
        public UDPClientList() {
            portList = new ArrayList();
            clientList = new ArrayList();
        }
        //
        public void AddPort(UDP_Params up) {
            AddPort(up.Local_UDP_Port);
            AddPort(up.Remote_UDP_Port);
            foreach (RemoteEndpoint re in up.IP_Endpoint_List) {
                if (re.Active) {
                    AddPort(re.UDP_Port);
                }
            }
        }
        //
        public void AddPort(UInt16 newPort) {
            foreach (UInt16 p in portList) {
                if (p == newPort) return;
            }
            portList.Add(newPort);
        }
        //
        public void CreateClients() {
            foreach (UInt16 p in portList) {
                UdpClient newUDPclient = new UdpClient((int)p);
                clientList.Add(newUDPclient);
            }
        }
        //
        public UdpClient ScanUDPClientList(UInt16 port) {
            foreach (UdpClient uc in clientList) {
                // Port 0 binds to a port chosen by the system, so a lookup for 0 never matches
                // here and each such call binds another client.
                if (((IPEndPoint)uc.Client.LocalEndPoint).Port == port) {
                    return uc;
                }
            }
            UdpClient newUDPclient = new UdpClient((int)port);
            clientList.Add(newUDPclient);
            return newUDPclient;
        }
    }
}
