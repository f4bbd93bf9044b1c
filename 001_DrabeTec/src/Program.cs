using WelteVan;
using System;
using System.Windows.Forms;

namespace DrabeTec
{
    /// <summary>
    /// Builds the main form and blocks in the message loop until that form closes.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles and the text rendering default must be set before any form is created,
            // so both calls come before the main form is built.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MDIParent());
            return;
        }
    }
}
