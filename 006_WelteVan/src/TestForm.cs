/*
 * Test window that feeds text to Named_Field_String and Config_File and exchanges messages over
 * UDP. On load it fills the text box with sample input and creates the UDP client list, the
 * send/receive object and the send parameters, all on port 13140. The listen and send buttons
 * depend on those objects, so they work only after the Load event has run. Parsed results come
 * back as ArrayLists of Named_Field, which the handlers show in message boxes or text boxes.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace WelteVan
{
    public partial class TestForm : Form
    {
        UDP_Send_Receive        usr;                        // UDP Send/Receive
        UDPClientList           uc;                         // UDP Client List
        UDP_Params              up = null;                 // UDPParams if used later

        private Named_Field_String      NFS = new Named_Field_String();
        private Config_File             CF = new Config_File("aaa", "bbb", "ccc");   // Dummy constructor

        private ArrayList IPEndpoints = new ArrayList();    // List of Endpoints

        public TestForm()
        {
            InitializeComponent();                          // Standard initialization

            // The designer declares labelListen but never creates or adds it, so it is built here,
            // and Listen receives this label along with the callback.
            labelListen = new Label();                      // Needed to call Listen()
            Controls.Add(labelListen);
        }

        private void TestForm_Load(object sender, EventArgs e)
        {
            Load_Test_Data();                               // Initialize test data

            uc = new UDPClientList();
            usr = new UDP_Send_Receive(uc, 13140);
            // IPEndpoints is still empty here, and nothing in this form adds to it.
            up = new UDP_Params(true, 13140, IPEndpoints);
        }

        /// <summary>
        /// The sample covers pairs on one row, pairs split across CRLF rows, a nested brace block,
        /// a quoted value and a row holding only a semicolon.
        /// </summary>
        private void Load_Test_Data()                       // Make sample test data
        {
            string text = "Name1=Data1;Name2=Data2;\r\n";
            text += "Name3=Data3;";
            text += "\r\nName4={Name5=Data5;Name6=Data6;};";
            text += "\r\nName7=\"Data7\";";
            text += "\r\n;";

            richTextBoxTestData.Text = text;
        }

        private void buttonProcessConfig_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            if (DialogResult.OK == ofd.ShowDialog())
            {
                CF.ConfigFile = new FileInfo(ofd.FileName);     // Setup to read config file
                CF.Check_Error = false;

                // Process_Config is passed in as the callback that receives the parsed list.
                CF.Read_Config(new Config_File.Process_Config(Process_Config));
            }
        }

        private void Process_Config(ArrayList al)
        {
            foreach (object O in al)
            {
                // Each element is cast to Named_Field, so a list holding any other type would
                // throw InvalidCastException here.
                MessageBox.Show(((Named_Field)O).Name);
            }

            MessageBox.Show("End of Config");
        }

        private void buttonMakeNamedFields_Click(object sender, EventArgs e)
        {
            NFS.Process_Field_String(richTextBoxTestData.Text);
        }

        private void buttonProcessFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;

            if (DialogResult.OK == ofd.ShowDialog())
            {
                StreamReader sr = new StreamReader(ofd.FileName);
                string text = sr.ReadToEnd();
                NFS.Process_Field_String(text);
            }
        }

        private void buttonStartListen_Click(object sender, EventArgs e)
        {
            usr.Listen(Receive_Remote, labelListen);
        }

        private void Receive_Remote(string type, string msg, RemoteEndpoint re)
        {
            textBoxRmtIP.Text = re.IP.ToString();
            textBoxRmtPort.Text = re.UDP_Port.ToString();

            // Each pass overwrites the text box, so only the last Named_Field's Field stays shown,
            // and an empty list leaves the previous text in place.
            ArrayList l = NFS.Process_Field_String(msg);

            foreach(Named_Field nf in l)
            {
                textBoxReceiveTest.Text = nf.Field;
            }
        }

        private void buttonSendMessage_Click(object sender, EventArgs e)
        {
            string type = "xxxx";
            string message = textBoxTestMessage.Text;

            // The up used here is the form field created in TestForm_Load, not the local one built
            // in buttonUDPConfig_Click.
            usr.Send_Message(type, message, up);
        }

        private void buttonUDPConfig_Click(object sender, EventArgs e)
        {
            // This local up hides the form's up field, so settings made in the dialog never reach
            // buttonSendMessage_Click.
            UDP_Params up = new UDP_Params();

            UDPSetupForm usf = new UDPSetupForm();
            usf.udp_Params = new UDP_Params(up);

            // If we did something with the returned UDP params here, it would
            // go here.  Instead we let it be garbage collected.

            usf.ShowDialog();
        }
    }
}
