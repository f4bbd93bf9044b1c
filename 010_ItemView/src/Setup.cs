using System;
using System.Windows.Forms;

namespace ItemView
{
    /// <summary>
    /// Edits Item View's three UDP ports: the main QUARILIX NDI port, the playout port and the
    /// Host Companion port. The caller sets the ports before ShowDialog and reads them after OK.
    /// </summary>
    public partial class Setup : Form
    {
        public ushort UDP_Port;
        public ushort UDP_Playout_Port;
        public ushort UDP_HostCompanion_Port;

        public Setup()
        {
            InitializeComponent();
        }

        private void Setup_Load(object sender, EventArgs e)
        {
            numericUpDownPort.Value = UDP_Port;
            numericUpDownPlayoutPort.Value = UDP_Playout_Port;
            numericUpDownHostCompanionPort.Value = UDP_HostCompanion_Port;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            UDP_Port = (ushort)numericUpDownPort.Value;
            UDP_Playout_Port = (ushort)numericUpDownPlayoutPort.Value;
            UDP_HostCompanion_Port = (ushort)numericUpDownHostCompanionPort.Value;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
