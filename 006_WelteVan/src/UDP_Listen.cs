using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using N_B_array;

namespace WelteVan {
    public class UDP_Listen {
        Label labelMessage = new Label();
        UdpClient uc;
        string message = "";
        //
        public UDP_Listen(UdpClient UC, Label lm) {
            uc = UC;
            labelMessage = lm;
        }
        public void Start_Listen() {
            Receive();
        }
        //
        void Receive() {
            while (true) {
                // Any exception in an iteration is caught below and the loop carries on, so only a
                // ':' datagram ends it.
                try {
                    IPEndPoint RemoteIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
                    Byte[] receiveBytes = uc.Receive(ref RemoteIpEndPoint);
                    IPAddress remote_ip = RemoteIpEndPoint.Address;
                    int remote_port = RemoteIpEndPoint.Port;
                    //
                    if (receiveBytes.Length > 0) {
                        //
                        if (receiveBytes[0] == 36) { //$ code
                            Fillc fc = new Fillc();
                            receiveBytes = fc.fillc(receiveBytes, 1);
                        }
                        //
                        if (receiveBytes[0] == 58) {
                            break;  // exit the thread loop
                        }
                        //
                        string returnData = Encoding.ASCII.GetString(receiveBytes);
                        // convert remote_ip and remote_port to string. Concatenate with return data seperated by ':'
                        message = remote_ip.ToString() + '-' + remote_port.ToString() + ':' + returnData;
                        SetMessage(message);
                    }
                } catch { }
            }
        }
        void SetMessage(string message) {
            // Receive runs on a worker thread, so the text is set through BeginInvoke on the
            // label's UI thread, where the call re-enters and takes the direct path.
            if (labelMessage.InvokeRequired) {
                labelMessage.BeginInvoke(new MethodInvoker(delegate {
                    SetMessage(message);
                }));
                return;
            }
            labelMessage.Text = message;
        }
    }
}
